/*
 * Describes one hardware device: two ID strings, an integer type, model indexes and "MKT" strings.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

// NuGet Packages
using Newtonsoft.Json;

namespace CS_CommonAPI
{
    [DataContract]
    public class HWDevice_Definition_V1
    {
        [DataMember(Name = "HWID")]                 public string HWID              { get; set; }
        [DataMember(Name = "HWID_LED")]             public string HWID_LED          { get; set; }
        /// <summary>
        /// Defaults to 0 when the "HWType" key is missing, so a stored 0 cannot be told apart from
        /// an absent value.
        /// </summary>
        [DataMember(Name = "HWType")]               public int HWType               { get; set; }
        [DataMember(Name = "ModelIndex")]           public List<int> ArrModelIndex  { get; set; }
        [DataMember(Name = "MKT")]                  public List<string> ArrMKT      { get; set; }
    }
}
