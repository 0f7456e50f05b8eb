/*
 * Holds AI profile data read from the "Data" key: a list of categories, each with a name, a target
 * index and a list of app strings.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;

// NuGet Packages
using Newtonsoft.Json;

namespace CS_CommonAPI
{
    [DataContract]
    public class AI_ProfileData_V1
    {
        /// <summary>
        /// Stays null when the "Data" key is absent from the input.
        /// </summary>
        [DataMember(Name = "Data")] public List<CategoryData> ArrCategoryData { get; set; }

        [DataContract]
        public class CategoryData
        {
            [DataMember(Name = "Name")]            public string Name { get; set; }
            [DataMember(Name = "TargetIndex")]     public int    TargetIndex { get; set; }
            [DataMember(Name = "App")]             public List<string> ArrApp { get; set; }
        }
    }
}
