/*
 * Models a three-level contract of platforms, each with a group name and categories, and each
 * category with a name, a display string and component strings.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;

// NuGet Packages
using Newtonsoft.Json;

namespace CS_CommonAPI
{
    [DataContract]
    public class CategoryDataV1
    {
        [DataMember(Name = "Platform")] public List<PlatformData> List_PlatformData { get; set; }

        [DataContract]
        public class PlatformData
        {
            [DataMember(Name = "Group")]        public string Group { get; set; }
            [DataMember(Name = "Category")]     public List<CategoryData> List_CategoryData { get; set; }

            [DataContract]
            public class CategoryData
            {
                /// <summary>
                /// Name and Display are separate keys, so a category may carry one without the
                /// other, leaving the missing one null.
                /// </summary>
                [DataMember(Name = "Name")]         public string Name  { get; set; }
                [DataMember(Name = "Display")]      public string Display  { get; set; }
                [DataMember(Name = "Component")]    public List<string> List_Component { get; set; }
            }
        }    
    }
}
