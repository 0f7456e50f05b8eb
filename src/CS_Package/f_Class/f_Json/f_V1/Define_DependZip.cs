/*
 * Describes one dependent zip entry: the platforms, graphics devices and device IDs it applies to,
 * its file name, a verify date, a CRC string and web and local paths.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

// NuGet Packages
using Newtonsoft.Json;

namespace CS_CommonAPI
{
    [DataContract]
    public class Define_DependZip
    {
        /// <summary>
        /// Each of the three lists comes from its own key, and a missing key leaves that list null
        /// rather than empty.
        /// </summary>
        [DataMember(Name = "PlatformNames")]    public List<string> ArrPlatformName { get; set; }
        [DataMember(Name = "VGADevices")]       public List<string> ArrVGADevice    { get; set; }
        [DataMember(Name = "DeviceIDs")]        public List<string> ArrDeviceID     { get; set; }
        [DataMember(Name = "ZipName")]          public string  ZipName       { get; set; }
        [DataMember(Name = "VerifyDate")]       public long    VerifyDate    { get; set; }
        [DataMember(Name = "CRC")]              public string  CRC           { get; set; }
        [DataMember(Name = "WebPath")]          public string WebPath        { get; set; }
        [DataMember(Name = "LocalPath")]        public string LocalPath      { get; set; }
    }
}
