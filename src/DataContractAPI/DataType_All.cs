/*
 * Declares data-contract classes that map named wire members onto plain properties. They cover
 * monitor information, package catalog entries with their dependencies and support rules, event
 * status, and update data files. Each DataMember Name fixes the serialized key, so a property can
 * be renamed freely, but changing a Name string breaks existing data. Members without DataMember,
 * such as IsSupport and the parsed version arrays, are left out of serialized output. Each version
 * string property stores its text and, in the same setter, refreshes a cached integer array from
 * ToIntVer.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using CommonExtensions;
namespace CS_CommonAPI
{
    /// <summary>
    /// Holds two integer identifiers and a jagged array of string rows; each row of Content can
    /// have its own length, so it must be checked on its own for null.
    /// </summary>
    [DataContract(Name = "EventStatus")]
    public class EventStatus
    {
        [DataMember(Name = "ID_1")] public int ID_1 { get; set; }
        [DataMember(Name = "ID_2")] public int ID_2 { get; set; }
        [DataMember(Name = "Content")] public string[][] Content { get; set; }
    }

    /// <summary>
    /// Describes one monitor output, with identification fields first and then the mode and path
    /// settings; all members are plain auto-properties, so nothing here keeps them consistent with
    /// each other.
    /// </summary>
    [DataContract(Name = "Struct_MonitorInfo")]
    public class Struct_MonitorInfo
    {
        /*
		* Identifier of the monitor in the display configuration.
		*/
        [DataMember(Name = "DisplayID")] public string DisplayID { get; set; }

        /*
		* Monitor device path that identifies the physical output.
		*/
        [DataMember(Name = "DeviceID")] public string DeviceID { get; set; }

        /*
		* Monitor Model
		*/
        [DataMember(Name = "Model")] public string Model { get; set; }

        /*
		* Manufacture identifier parsed from the EDID.
		*/
        [DataMember(Name = "EDID_ManufactureId")] public UInt16 EDID_ManufactureId { get; set; }

        /*
		* Product identifier parsed from the EDID.
		*/
        [DataMember(Name = "EDID_ProductCodeId")] public UInt16 EDID_ProductCodeId { get; set; }

        /*
		* Used to choose among identical monitor outputs and adapters.
		*/
        [DataMember(Name = "ConnectorInstance")] public UInt32 ConnectorInstance { get; set; }

        [DataMember(Name = "Position")] public POINTL Position { get; set; }
        /// <summary>
        /// Resolution text and the two numeric sizes are set independently; for a 1920 by 1080
        /// mode, a writer must fill Resolution as "1920x1080" and set both doubles itself, because
        /// no setter derives one from the other.
        /// </summary>
        [DataMember(Name = "Resolution")] public string Resolution { get; set; }      // WIDTHxHEIGHT
        [DataMember(Name = "ResolutionWidth")] public double ResolutionWidth { get; set; }
        [DataMember(Name = "ResolutionHeight")] public double ResolutionHeight { get; set; }
        [DataMember(Name = "Rate")] public double Rate { get; set; }             // Refresh rate

        [DataMember(Name = "PixelFormat")] public DISPLAYCONFIG_PIXELFORMAT PixelFormat { get; set; }
        [DataMember(Name = "Rotation")] public DISPLAYCONFIG_ROTATION Rotation { get; set; }
        [DataMember(Name = "Scaling")] public DISPLAYCONFIG_SCALING Scaling { get; set; }
        [DataMember(Name = "ScanLineOrdering")] public DISPLAYCONFIG_SCANLINE_ORDERING ScanLineOrdering { get; set; }     // Progressive or Interlace
        [DataMember(Name = "OutputTechnology")] public DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY OutputTechnology { get; set; }    // HDMI/DVI/DP etc
    }

    /// <summary>
    /// Holds a package's install eligibility rules as paired Allow and Deny lists by OEM platform,
    /// notebook family, language ID, device and MIA; only the data is kept here, so whatever reads
    /// it decides which list takes precedence.
    /// </summary>
    [DataContract]
    public class SupportContent
    {
        [DataMember(Name = "EndOSVersion")] public string EndOSVersion { get; set; }       // Final Windows OS version
        /// <summary>
        /// OnlyIntel and DenyNB are uint values rather than bool, so readers test them numerically.
        /// </summary>
        [DataMember(Name = "OnlyIntel")] public uint OnlyIntel { get; set; }          // Only install on Intel platform
        [DataMember(Name = "DenyNB")] public uint DenyNB { get; set; }
        [DataMember(Name = "Platform")] public string Platform { get; set; }
        [DataMember(Name = "Allow")] public string[] Allow { get; set; }            // Target OEM Platform
        [DataMember(Name = "Deny")] public string[] Deny { get; set; }             // Deny to Install OEM Platform
        [DataMember(Name = "Allow_NBFamily")] public string[] Allow_NBFamily { get; set; }
        [DataMember(Name = "Deny_NBFamily")] public string[] Deny_NBFamily { get; set; }
        [DataMember(Name = "AllowLangID")] public uint[] AllowLangID { get; set; }
        [DataMember(Name = "DenyLangID")] public uint[] DenyLangID { get; set; }
        [DataMember(Name = "DeviceType")] public string[] DeviceType { get; set; }
        /// <summary>
        /// DeviceID and DenyDeviceID are jagged, giving groups of IDs beside the flat DeviceType
        /// and DenyDeviceType lists.
        /// </summary>
        [DataMember(Name = "DeviceID")] public string[][] DeviceID { get; set; }
        [DataMember(Name = "DenyDeviceType")] public string[] DenyDeviceType { get; set; }
        [DataMember(Name = "DenyDeviceID")] public string[][] DenyDeviceID { get; set; }
        [DataMember(Name = "AllowMIA")] public string[] AllowMIA { get; set; }        // MIA Allow List
        [DataMember(Name = "DenyMIA")] public string[] DenyMIA { get; set; }       // MIA Deny List
        [DataMember(Name = "ComboSet")] public uint ComboSet { get; set; }
    }

    /// <summary>
    /// Describes one dependent package file with its UI, SDK and online version strings, plus its
    /// file name, size and CRC text.
    /// </summary>
    [DataContract]
    public class PackageDependentV1
    {
        /// <summary>
        /// _UIVer_Arr has no DataMember and is never written out; after reading, it is rebuilt only
        /// because the serializer assigns UIVer through its setter.
        /// </summary>
        public int[] _UIVer_Arr { get; set; }
        /// <summary>
        /// Setting UIVer stores the text and parses it with ToIntVer at once; assigning _UIVer_Arr
        /// directly afterwards leaves the string and the array out of step.
        /// </summary>
        [DataMember(Name = "UIVer")] public string UIVer { get { return _UIVer; } set { _UIVer = value; _UIVer_Arr = _UIVer.ToIntVer(); } }

        public int[] _SDKVer_Arr { get; set; }
        [DataMember(Name = "SDKVer")] public string SDKVer { get { return _SDKVer; } set { _SDKVer = value; _SDKVer_Arr = _SDKVer.ToIntVer(); } }

        public int[] _OnlineVer_Arr { get; set; }
        [DataMember(Name = "OnlineVer")] public string OnlineVer { get { return _OnlineVer; } set { _OnlineVer = value; _OnlineVer_Arr = _OnlineVer.ToIntVer(); } }

        [DataMember(Name = "File")] public string File { get; set; }
        [DataMember(Name = "Size")] public Int64 Size { get; set; }
        [DataMember(Name = "CRC")] public string CRC { get; set; }

        /// <summary>
        /// These empty-string initializers run on normal construction, but data-contract
        /// deserialization runs no constructors or initializers; if the data lacks UIVer, SDKVer or
        /// OnlineVer, the backing field stays null and its getter returns null.
        /// </summary>
        string _UIVer = "";
        string _SDKVer = "";
        string _OnlineVer = "";
    }

    /// <summary>
    /// Represents one catalog entry for an installable component, carrying its display, install and
    /// uninstall settings, dependency lists, support rules and current install progress.
    /// </summary>
    [DataContract]
    public class PackageDetailV1
    {
        /// <summary>
        /// Describes a module that must reach MinVer, with the URL, file, CRC and timings used to
        /// fetch and install it; IsDownloaded is serialized as well, so download state travels with
        /// the data.
        /// </summary>
        [DataContract]
        public class DependentModule
        {
            [DataMember(Name = "Component")] public string Component { get; set; }
            [DataMember(Name = "MinVer")] public string MinVer { get; set; }
            [DataMember(Name = "TargetURL")] public string TargetURL { get; set; }
            [DataMember(Name = "TargetFile")] public string TargetFile { get; set; }
            [DataMember(Name = "TargetCRC")] public string TargetCRC { get; set; }
            [DataMember(Name = "TargetInstallTime")] public Double TargetInstallTime { get; set; }
            [DataMember(Name = "TargetUnInstallTime")] public Double TargetUnInstallTime { get; set; }
            [DataMember(Name = "IsDownloaded")] public Boolean IsDownloaded { get; set; }
        }

        [DataMember(Name = "Modify")] public string Modify { get; set; }                    // Last modify time
        [DataMember(Name = "Component")] public string Component { get; set; }                 // Model internal name
        [DataMember(Name = "DisplayStr")] public string DisplayStr { get; set; }                // Model public name
        [DataMember(Name = "HiddenSet")] public int HiddenSet { get; set; }
        [DataMember(Name = "HiddenUninstall")] public int HiddenUninstall { get; set; }
        [DataMember(Name = "ShowMode")] public int ShowMode { get; set; }                    // Model show mode
        [DataMember(Name = "TypeID")] public Enum_DefineTypeID TypeID { get; set; }                   // Model display type
        [DataMember(Name = "AppType")] public Enum_AppType AppType { get; set; }                  // Model application type
        [DataMember(Name = "StoreAppName")] public string StoreAppName { get; set; }             // Store package name

        [DataMember(Name = "Parameter")] public string Parameter { get; set; }                  // Application exe/msi silent parameter
        [DataMember(Name = "WebPath")] public string WebPath { get; set; }                     // Compinfo URL
        [DataMember(Name = "Description")] public string Description { get; set; }                // Advance message
        [DataMember(Name = "InstallReboot")] public int InstallReboot { get; set; }                // Reboot in install success
        [DataMember(Name = "InstructionURL")] public string InstructionURL { get; set; }           // Support Document 1
        [DataMember(Name = "InstructionURL_2")] public string InstructionURL_2 { get; set; }         // Support Document 2
        [DataMember(Name = "InstallTime")] public Double InstallTime { get; set; }               // Install duration seconds
        [DataMember(Name = "UninstallTime")] public Double UninstallTime { get; set; }             // Uninstall duration seconds
        /// <summary>
        /// DependentIndex is stored beside Dependent as a plain int; nothing here keeps it within
        /// the list's range.
        /// </summary>
        [DataMember(Name = "Dependent")] public List<PackageDependentV1> Dependent { get; set; }
        [DataMember(Name = "DependentIndex")] public int DependentIndex { get; set; }
        [DataMember(Name = "Support")] public SupportContent Support { get; set; }
        [DataMember(Name = "InstallStatus")] public Enum_InstallStatus InstallStatus { get; set; }              // Install status
        [DataMember(Name = "ArrMainModule")] public List<string> ArrMainModule { get; set; }
        /// <summary>
        /// The property name ArrDependentModule differs from its wire key DependentModules, so
        /// searching serialized data for the property name finds nothing.
        /// </summary>
        [DataMember(Name = "DependentModules")] public List<DependentModule> ArrDependentModule { get; set; }      // Dependent Module
        /// <summary>
        /// Refreshed by the LocalVer setter in the same way as the dependent version arrays, and
        /// not serialized.
        /// </summary>
        public int[] _LocalVer_Arr { get; set; }

        [DataMember(Name = "LocalVer")] public string LocalVer { get { return _LocalVer; } set { _LocalVer = value; _LocalVer_Arr = _LocalVer.ToIntVer(); } }  // Local version 

        /// <summary>
        /// As with the dependent version fields, this initializer does not run during data-contract
        /// deserialization, so a missing LocalVer member leaves the field null.
        /// </summary>
        string _LocalVer = "";

        /// <summary>
        /// IsSupport has no DataMember, so it is never serialized; after deserialization it reads
        /// false until code sets it.
        /// </summary>
        public Boolean IsSupport { get; set; }

        [DataMember(Name = "ProcessURL")] public string ProcessURL { get; set; }				// Main assets info URL

        /// <summary>
        /// ProgressStatus, ProgressRate and ProcessTime are serialized as well, so a saved entry
        /// carries a snapshot of its last progress.
        /// </summary>
        [DataMember(Name = "ProgressStatus")] public Enum_ProgressStatus ProgressStatus { get; set; } // Current status
        [DataMember(Name = "ProgressRate")] public int ProgressRate { get; set; }                  // Current progress value
        [DataMember(Name = "ProcessTime")] public Double ProcessTime { get; set; }               // Seconds
    }


    /// <summary>
    /// Describes one data file to update, pairing its file name and CRC with a local path and a web
    /// path; DataType is a plain int whose meaning is left to the code that reads it.
    /// </summary>
    [DataContract]
    public class Define_UpdateDat
    {
        [DataMember(Name = "File")] public string File { get; set; }
        [DataMember(Name = "CRC")] public string CRC { get; set; }
        [DataMember(Name = "LocalPath")] public string LocalPath { get; set; }
        [DataMember(Name = "WebPath")] public string WebPath { get; set; }
        [DataMember(Name = "DataType")] public int DataType { get; set; }
    };

}
