// Stand-in for WMI (Windows Management Instrumentation), which only Windows has.
// It declares, in namespace System.Management, only what EX_WMI calls, and answers
// queries from a JSON repository file named by the environment variable WMI_REPOSITORY:
//   { "<namespace>": { "<class>": [ { "<property>": <value>, "<method>()": [<return>, <out args>...] } ] } }
// A query is evaluated for real: SELECT * | a, b FROM Class [WHERE p = 'v' | p = n [AND ...]],
// names compared without case. An array of numbers comes back as byte[] (CimType.UInt8).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace System.Management
{
    public enum CimType
    {
        None = 0,
        Real64 = 5,
        String = 8,
        Boolean = 11,
        UInt8 = 17,
        SInt64 = 20
    }

    public class PropertyData
    {
        internal PropertyData(string name, JToken token)
        {
            Name = name;
            switch (token.Type)
            {
                case JTokenType.Null:
                    Type = CimType.None;
                    break;
                case JTokenType.Integer:
                    // Every JSON integer comes back as SInt64 holding a long in this stub, whereas
                    // WMI reports each property's declared CIM type, such as UInt32 holding a
                    // uint.
                    Value = token.Value<long>();
                    Type = CimType.SInt64;
                    break;
                case JTokenType.Float:
                    Value = token.Value<double>();
                    Type = CimType.Real64;
                    break;
                case JTokenType.Boolean:
                    Value = token.Value<bool>();
                    Type = CimType.Boolean;
                    break;
                case JTokenType.Array when token.All(x => x.Type == JTokenType.Integer):
                    Value = token.Select(x => x.Value<byte>()).ToArray();
                    Type = CimType.UInt8;
                    break;
                case JTokenType.Array:
                    Value = token.Select(x => x.ToString()).ToArray();
                    Type = CimType.String;
                    break;
                default:
                    Value = token.ToString();
                    Type = CimType.String;
                    break;
            }
        }

        public string Name { get; }
        public object Value { get; }
        public CimType Type { get; }
    }

    public class ManagementObjectCollection : List<ManagementObject>, IDisposable
    {
        internal ManagementObjectCollection(IEnumerable<ManagementObject> objects) : base(objects)
        {
        }

        /// <summary>
        /// Dispose does nothing in this stub, unlike the library's collection, which releases the
        /// COM objects it holds.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class ManagementObject : IDisposable
    {
        readonly JObject Instance;

        internal ManagementObject(JObject instance, Func<string, bool> selected)
        {
            Instance = instance;
            Properties = instance.Properties()
                .Where(x => !x.Name.EndsWith("()") && selected(x.Name))
                .Select(x => new PropertyData(x.Name, x.Value))
                .ToList();
        }

        public List<PropertyData> Properties { get; }

        /// <summary>The instance's "name()" entry: its return value, then the out arguments.</summary>
        public object InvokeMethod(string methodName, object[] args)
        {
            JArray results = ManagementObjectSearcher.Child(Instance, methodName + "()") as JArray
                ?? throw new InvalidOperationException("Method not found: " + methodName);
            for (int i = 1; i < results.Count && i <= args.Length; i++)
                args[i - 1] = results[i].ToObject<object>();
            return results[0].ToObject<object>();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        static readonly Regex Query = new Regex(@"^\s*SELECT\s+(?<select>.+?)\s+FROM\s+(?<class>\w+)(\s+WHERE\s+(?<where>.+?))?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex Condition = new Regex(@"^\s*(?<name>\w+)\s*=\s*('(?<text>[^']*)'|(?<number>-?\d+(\.\d+)?))\s*$");

        readonly string Scope;
        readonly string QueryText;

        public ManagementObjectSearcher(string scope, string queryString)
        {
            Scope = scope;
            QueryText = queryString;
        }

        public ManagementObjectCollection Get()
        {
            Match query = Query.Match(QueryText);
            // A malformed query throws ArgumentException in this stub, where the library throws
            // ManagementException.
            if (!query.Success)
                throw new ArgumentException("Invalid query: " + QueryText);

            string[] select = query.Groups["select"].Value.Split(',').Select(x => x.Trim()).ToArray();
            Func<string, bool> selected = name => select.Contains("*") || select.Contains(name, StringComparer.OrdinalIgnoreCase);

            List<Match> conditions = new List<Match>();
            if (query.Groups["where"].Success)
            {
                foreach (string part in Regex.Split(query.Groups["where"].Value, @"\s+AND\s+", RegexOptions.IgnoreCase))
                {
                    Match condition = Condition.Match(part);
                    if (!condition.Success)
                        throw new ArgumentException("Invalid query: " + QueryText);
                    conditions.Add(condition);
                }
            }

            return new ManagementObjectCollection(Instances(Scope, query.Groups["class"].Value)
                .Where(instance => conditions.All(condition => Matches(instance, condition)))
                .Select(instance => new ManagementObject(instance, selected)));
        }

        public void Dispose()
        {
        }

        internal static JToken Child(JObject parent, string name)
        {
            return parent?.Properties().FirstOrDefault(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase))?.Value;
        }

        static IEnumerable<JObject> Instances(string scope, string className)
        {
            // With no repository, or with a namespace or class the file lacks, this stub returns
            // no instances, whereas WMI throws ManagementException for an invalid namespace or
            // class.
            string path = Environment.GetEnvironmentVariable("WMI_REPOSITORY");
            if (string.IsNullOrEmpty(path))
                return [];

            JObject repository = JObject.Parse(File.ReadAllText(path));
            return Child(Child(repository, scope) as JObject, className)?.OfType<JObject>() ?? [];
        }

        static bool Matches(JObject instance, Match condition)
        {
            JToken value = Child(instance, condition.Groups["name"].Value);
            if (value == null || value.Type == JTokenType.Null)
                return false;
            if (condition.Groups["text"].Success)
                return string.Equals(value.ToString(), condition.Groups["text"].Value, StringComparison.OrdinalIgnoreCase);
            return (value.Type == JTokenType.Integer || value.Type == JTokenType.Float)
                && value.Value<decimal>() == decimal.Parse(condition.Groups["number"].Value, Globalization.CultureInfo.InvariantCulture);
        }
    }
}
