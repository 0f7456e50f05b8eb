/*
 * Top-level package document: an update date, a mode, two instruction URLs, and lists of
 * update-dat entries, dependent zips and package definitions, each list element read into its own
 * contract type.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

// NuGet Packages
using Newtonsoft.Json;

namespace CS_CommonAPI
{
    [DataContract]
    public class PackageDataV1
    {
        [DataMember(Name = "UpdateDate")]                   public string  UpdateDate        { get; set; }
        [DataMember(Name = "Mode")]                         public string  Mode              { get; set; }
        [DataMember(Name = "InstructionURL")]               public string  InstructionURL    { get; set; }
        [DataMember(Name = "InstructionURL_2")]             public string  InstructionURL_2  { get; set; }
        /// <summary>
        /// The "UpdateDat" key is distinct from "UpdateDate", and each fills only its own property.
        /// </summary>
        [DataMember(Name = "UpdateDat")]                    public List<Define_UpdateDat>   List_UpdateDat   { get; set; }
        /// <summary>
        /// Each element is read as a Define_DependZip, using that type's own key names.
        /// </summary>
        [DataMember(Name = "DependZip")]                    public List<Define_DependZip>   ArrDependZip     { get; set; }
        [DataMember(Name = "DefinePackage")]                public List<PackageDetailV1>    DefinePackage   { get; set; }
    }
}
