/*
 * Holds an AI definition document: an update date plus categories, each with a name, a target
 * index and allowlist, company-name and keyword string lists. Json.NET and DataContractSerializer
 * read each property from the key given in its DataMember Name, not from the property name.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

// NuGet Packages
using Newtonsoft.Json;

namespace CS_CommonAPI
{
    [DataContract]
    public class AI_Definition_V1
    {
        [DataMember(Name = "UpdateDate")]               public string  UpdateDate       { get; set; }
        [DataMember(Name = "Category")]                 public List<CategoryData>  ArrCategoryData  { get; set; }

        /// <summary>
        /// This nested type is distinct from AI_ProfileData_V1.CategoryData despite the shared
        /// name, so outside code must qualify it as AI_Definition_V1.CategoryData.
        /// </summary>
        [DataContract]
        public class CategoryData
        {
            [DataMember(Name = "Name")]                 public string Name        { get; set; }
            [DataMember(Name = "TargetIndex")]          public int    TargetIndex { get; set; }
            [DataMember(Name = "Allowlist")]            public List<string>   ArrAllowlist   { get; set; }
            
            [DataMember(Name = "CompanyName")]          public List<string>    ArrCompanyName   { get; set; }
            [DataMember(Name = "Keyword")]              public List<string>    ArrKeyword   { get; set; }
            
            
        }
    }
}
