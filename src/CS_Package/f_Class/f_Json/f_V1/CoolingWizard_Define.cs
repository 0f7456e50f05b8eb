/*
 * Holds three lists from the "Module", "Sort" and "IsSupport" keys; nothing here keeps their
 * lengths equal, so code pairing them by index must check counts.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;

// NuGet Packages
using Newtonsoft.Json;


namespace CS_CommonAPI
{
    [DataContract]
    public class CoolingWizard_Define
    {
        [DataMember(Name = "Module")] public List<string> Module { get; set; }
        [DataMember(Name = "Sort")] public List<int> Sort { get; set; }
        [DataMember(Name = "IsSupport")] public List<bool> IsSupport { get; set; }
    }
}
