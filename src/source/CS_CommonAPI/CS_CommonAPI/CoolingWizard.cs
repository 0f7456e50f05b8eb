/*
 * Declares shared data shapes: a callback signature and a panel record for the cooling wizard,
 * managed mirrors of the Win32 display-configuration structures and enums, and plain enums for
 * account, app, install and progress states. Nothing here runs. Field order, field types and enum
 * numbers are the contract, because the display types are laid out for marshaling and the other
 * enums are stored and compared as numbers. As in the Win32 API, a path names a source and a
 * target by adapter and id. Each of those points by index into a mode array whose entries hold a
 * union of source or target mode.
 */
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;


namespace CS_CommonAPI
{
    #region === CS_Object ###
    /// <summary>
    /// Signature for callbacks that take a component name, a handler name and untyped data and
    /// return an untyped result. Caller and handler must agree on the runtime types of HandlerData
    /// and of the return value, because the compiler cannot check them.
    /// </summary>
    public delegate object CoolingWizardHandler(string ComponentName, string HandlerName, object HandlerData);

    /// <summary>
    /// Plain value type: assigning or passing it copies every field. Data is an object reference,
    /// so all copies share whatever it points to.
    /// </summary>
    public struct CoolingWizard_PanelInfo
    {
        public string Component;
        public double dblWidth;
        public double dblHeight;
        public int LayoutSort;
        public bool IsSupport;
        public object Data;
    }

    /// <summary>
    /// cx is the width and cy the height of a region in pixels, matching the Win32
    /// DISPLAYCONFIG_2DREGION layout.
    /// </summary>
    [DataContract(Name = "DISPLAYCONFIG_2DREGION")]
    public struct DISPLAYCONFIG_2DREGION
    {
        public uint cx;
        public uint cy;
    }

    /// <summary>
    /// Starts every Win32 DisplayConfigGetDeviceInfo request: type picks the query, size must hold
    /// the byte size of the whole enclosing structure, and adapterId with id name the source or
    /// target being queried.
    /// </summary>
    [DataContract(Name = "DISPLAYCONFIG_DEVICE_INFO_HEADER")]
    public struct DISPLAYCONFIG_DEVICE_INFO_HEADER
    {
        public DISPLAYCONFIG_DEVICE_INFO_TYPE type;
        public uint size;
        public LUID adapterId;
        public uint id;
    }
    /// <summary>
    /// Values match the native enumeration and must not be renumbered. FORCE_UINT32 only pins the
    /// native enum to 32 bits and is not a real query.
    /// </summary>
    public enum DISPLAYCONFIG_DEVICE_INFO_TYPE : uint
    {
        DISPLAYCONFIG_DEVICE_INFO_GET_SOURCE_NAME = 1,
        DISPLAYCONFIG_DEVICE_INFO_GET_TARGET_NAME = 2,
        DISPLAYCONFIG_DEVICE_INFO_GET_TARGET_PREFERRED_MODE = 3,
        DISPLAYCONFIG_DEVICE_INFO_GET_ADAPTER_NAME = 4,
        DISPLAYCONFIG_DEVICE_INFO_SET_TARGET_PERSISTENCE = 5,
        DISPLAYCONFIG_DEVICE_INFO_GET_TARGET_BASE_TYPE = 6,
        DISPLAYCONFIG_DEVICE_INFO_FORCE_UINT32 = 0xFFFFFFFF,
    }

    [DataContract(Name = "DISPLAYCONFIG_MODE_INFO")]
    public struct DISPLAYCONFIG_MODE_INFO
    {
        /// <summary>
        /// infoType tells which member of modeInfo holds meaningful data: SOURCE means sourceMode,
        /// TARGET means targetMode. Reading the other member reinterprets the same bytes.
        /// </summary>
        public DISPLAYCONFIG_MODE_INFO_TYPE infoType;
        public uint id;
        public LUID adapterId;
        public DISPLAYCONFIG_MODE_INFO_UNION modeInfo;
    }
    public enum DISPLAYCONFIG_MODE_INFO_TYPE : uint
    {
        DISPLAYCONFIG_MODE_INFO_TYPE_SOURCE = 1,
        DISPLAYCONFIG_MODE_INFO_TYPE_TARGET = 2,
        DISPLAYCONFIG_MODE_INFO_TYPE_FORCE_UINT32 = 0xFFFFFFFF,
    }

    /// <summary>
    /// Explicit layout puts both members at offset 0, so they overlap like a C union and the struct
    /// is as large as the larger member.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    [DataContract(Name = "DISPLAYCONFIG_MODE_INFO_UNION")]
    public struct DISPLAYCONFIG_MODE_INFO_UNION
    {
        [FieldOffset(0)]
        public DISPLAYCONFIG_TARGET_MODE targetMode;
        [FieldOffset(0)]
        public DISPLAYCONFIG_SOURCE_MODE sourceMode;
    }

    [DataContract(Name = "DISPLAYCONFIG_PATH_INFO")]
    public struct DISPLAYCONFIG_PATH_INFO
    {
        public DISPLAYCONFIG_PATH_SOURCE_INFO sourceInfo;
        public DISPLAYCONFIG_PATH_TARGET_INFO targetInfo;
        public uint flags;
    }
    [DataContract(Name = "DISPLAYCONFIG_PATH_SOURCE_INFO")]
    public struct DISPLAYCONFIG_PATH_SOURCE_INFO
    {
        public LUID adapterId;
        public uint id;
        /// <summary>
        /// An index into the mode array returned with the paths, not an id.
        /// </summary>
        public uint modeInfoIdx;
        public uint statusFlags;
    }
    [DataContract(Name = "DISPLAYCONFIG_PATH_TARGET_INFO")]
    public struct DISPLAYCONFIG_PATH_TARGET_INFO
    {
        public LUID adapterId;
        public uint id;
        public uint modeInfoIdx;
        public DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY outputTechnology;
        public DISPLAYCONFIG_ROTATION rotation;
        public DISPLAYCONFIG_SCALING scaling;
        /// <summary>
        /// Refresh rate as a fraction; for example, Numerator 59940 over Denominator 1000 is 59.94
        /// Hz.
        /// </summary>
        public DISPLAYCONFIG_RATIONAL refreshRate;
        public DISPLAYCONFIG_SCANLINE_ORDERING scanLineOrdering;
        /// <summary>
        /// A C# bool field marshals as a 4-byte Win32 BOOL by default, which keeps statusFlags at
        /// its native offset.
        /// </summary>
        public bool targetAvailable;
        public uint statusFlags;
    }
    public enum DISPLAYCONFIG_PIXELFORMAT : uint
    {
        DISPLAYCONFIG_PIXELFORMAT_8BPP = 1,
        DISPLAYCONFIG_PIXELFORMAT_16BPP = 2,
        DISPLAYCONFIG_PIXELFORMAT_24BPP = 3,
        DISPLAYCONFIG_PIXELFORMAT_32BPP = 4,
        DISPLAYCONFIG_PIXELFORMAT_NONGDI = 5,
        DISPLAYCONFIG_PIXELFORMAT_FORCE_UINT32 = 0xffffffff,
    }

    [DataContract(Name = "DISPLAYCONFIG_RATIONAL")]
    public struct DISPLAYCONFIG_RATIONAL
    {
        public uint Numerator;
        public uint Denominator;
    }
    public enum DISPLAYCONFIG_ROTATION : uint
    {
        DISPLAYCONFIG_ROTATION_IDENTITY = 1,
        DISPLAYCONFIG_ROTATION_ROTATE90 = 2,
        DISPLAYCONFIG_ROTATION_ROTATE180 = 3,
        DISPLAYCONFIG_ROTATION_ROTATE270 = 4,
        DISPLAYCONFIG_ROTATION_FORCE_UINT32 = 0xFFFFFFFF,
    }

    public enum DISPLAYCONFIG_SCALING : uint
    {
        DISPLAYCONFIG_SCALING_IDENTITY = 1,
        DISPLAYCONFIG_SCALING_CENTERED = 2,
        DISPLAYCONFIG_SCALING_STRETCHED = 3,
        DISPLAYCONFIG_SCALING_ASPECTRATIOCENTEREDMAX = 4,
        DISPLAYCONFIG_SCALING_CUSTOM = 5,
        DISPLAYCONFIG_SCALING_PREFERRED = 128,
        DISPLAYCONFIG_SCALING_FORCE_UINT32 = 0xFFFFFFFF,
    }
    public enum DISPLAYCONFIG_SCANLINE_ORDERING : uint
    {
        DISPLAYCONFIG_SCANLINE_ORDERING_UNSPECIFIED = 0,
        DISPLAYCONFIG_SCANLINE_ORDERING_PROGRESSIVE = 1,
        DISPLAYCONFIG_SCANLINE_ORDERING_INTERLACED = 2,
        /// <summary>
        /// An alias of INTERLACED; both are 2, so turning the value 2 into a name can give either
        /// one.
        /// </summary>
        DISPLAYCONFIG_SCANLINE_ORDERING_INTERLACED_UPPERFIELDFIRST = DISPLAYCONFIG_SCANLINE_ORDERING_INTERLACED,
        DISPLAYCONFIG_SCANLINE_ORDERING_INTERLACED_LOWERFIELDFIRST = 3,
        DISPLAYCONFIG_SCANLINE_ORDERING_FORCE_UINT32 = 0xFFFFFFFF,
    }

    [DataContract(Name = "DISPLAYCONFIG_SOURCE_MODE")]
    public struct DISPLAYCONFIG_SOURCE_MODE
    {
        public uint width;
        public uint height;
        public DISPLAYCONFIG_PIXELFORMAT pixelFormat;
        public POINTL position;
    }
    /// <summary>
    /// The Unicode CharSet makes each ByValTStr string an inline WCHAR array of 64 and 128
    /// characters, terminator included, so the managed struct has the native fixed size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    [DataContract(Name = "DISPLAYCONFIG_TARGET_DEVICE_NAME")]
    public struct DISPLAYCONFIG_TARGET_DEVICE_NAME
    {
        public DISPLAYCONFIG_DEVICE_INFO_HEADER header;
        public DISPLAYCONFIG_TARGET_DEVICE_NAME_FLAGS flags;
        public DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY outputTechnology;
        public ushort edidManufactureId;
        public ushort edidProductCodeId;
        public uint connectorInstance;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string monitorFriendlyDeviceName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string monitorDevicePath;
    }
    /// <summary>
    /// Wraps the native flags word in a single uint so the containing struct keeps 4 bytes here.
    /// Individual bits are not named.
    /// </summary>
    [DataContract(Name = "DISPLAYCONFIG_TARGET_DEVICE_NAME_FLAGS")]
    public struct DISPLAYCONFIG_TARGET_DEVICE_NAME_FLAGS
    {
        public uint value;
    }
    [DataContract(Name = "DISPLAYCONFIG_TARGET_MODE")]
    public struct DISPLAYCONFIG_TARGET_MODE
    {
        public DISPLAYCONFIG_VIDEO_SIGNAL_INFO targetVideoSignalInfo;
    }
    public enum DISPLAYCONFIG_VIDEO_OUTPUT_TECHNOLOGY : uint
    {
        /// <summary>
        /// OTHER and FORCE_UINT32 share 0xFFFFFFFF, 7 is not defined, and INTERNAL sets only the
        /// high bit.
        /// </summary>
        DISPLAYCONFIG_OUTPUT_TECHNOLOGY_OTHER = 0xFFFFFFFF,
        DISPLAYCONFIG_OUTPUT_TECHNOLOGY_HD15 = 0,
        DISPLAYCONFIG_OUTPUT_TECHNOLOGY_SVIDEO = 1,
        DISPLAYCONFIG_OUTPUT_TECHNOLOGY_COMPOSITE_VIDEO = 2,
        DISPLAYCONFIG_OUTPUT_TECHNOLOGY_COMPONENT_VIDEO = 3,
        DISPLAYCONFIG_OUTPUT_TECHNOLOGY_DVI = 4,
        DISPLAYCONFIG_OUTPUT_TECHNOLOGY_HDMI = 5,
        DISPLAYCONFIG_OUTPUT_TECHNOLOGY_LVDS = 6,
        DISPLAYCONFIG_OUTPUT_TECHNOLOGY_D_JPN = 8,
        DISPLAYCONFIG_OUTPUT_TECHNOLOGY_SDI = 9,

        DISPLAYCONFIG_OUTPUT_TECHNOLOGY_DISPLAYPORT_EXTERNAL = 10,
        DISPLAYCONFIG_OUTPUT_TECHNOLOGY_DISPLAYPORT_EMBEDDED = 11,
        DISPLAYCONFIG_OUTPUT_TECHNOLOGY_UDI_EXTERNAL = 12,
        DISPLAYCONFIG_OUTPUT_TECHNOLOGY_UDI_EMBEDDED = 13,
        DISPLAYCONFIG_OUTPUT_TECHNOLOGY_SDTVDONGLE = 14,
        DISPLAYCONFIG_OUTPUT_TECHNOLOGY_MIRACAST = 15,
        DISPLAYCONFIG_OUTPUT_TECHNOLOGY_INTERNAL = 0x80000000,
        DISPLAYCONFIG_OUTPUT_TECHNOLOGY_FORCE_UINT32 = 0xFFFFFFFF,
    }

    [DataContract(Name = "DISPLAYCONFIG_VIDEO_SIGNAL_INFO")]
    public struct DISPLAYCONFIG_VIDEO_SIGNAL_INFO
    {
        public ulong pixelRate;
        public DISPLAYCONFIG_RATIONAL hSyncFreq;
        public DISPLAYCONFIG_RATIONAL vSyncFreq;
        public DISPLAYCONFIG_2DREGION activeSize;
        public DISPLAYCONFIG_2DREGION totalSize;
        public uint videoStandard;
        public DISPLAYCONFIG_SCANLINE_ORDERING scanLineOrdering;
    }


    /// <summary>
    /// This enum and the next four number their members from 0 in declaration order, so reordering
    /// or inserting a member changes every stored or compared value after it.
    /// </summary>
    public enum Enum_AccountType
    {
        Administrator, User, Other, NoExist
    }

    public enum Enum_AppType
    {
        None, Setup, Store, ByDependentInstallModule, ByDependentUninstallModule, FixPackage
    }

    public enum Enum_DefineTypeID
    {
        None, Package, Background, BuiltinAPI, ByAPI, ByUI, ByCoolingWizard_API, ByCoolingWizard_UI
    }
    public enum Enum_InstallStatus
    {
        None, NotSupport, Latest, CanUpdate, CanInstall, Installing, WaitReboot
    }

    public enum Enum_Manufacturer
    {
        Unknown, Intel, NVIDIA, AMD
    }

    /// <summary>
    /// Explicit starts group the phases by tens: download states run 11 to 15, install states 21 to
    /// 24, and uninstall states 31 to 34. For example, Installing is 22 and UninstallComplete is
    /// 34, while None, Canceling and NotSupport are 0, 1 and 2. Inserting a member inside a group
    /// shifts the rest of that group.
    /// </summary>
    public enum Enum_ProgressStatus
    {
        None,
        Canceling, 
        NotSupport, 
        WaitDownload = 11, 
        Downloading, 
        DownloadDataFail, 
        DownloadURLFail, 
        DownloadCRCFail, 
        DownloadComplete, 
        WaitInstall = 21, 
        Installing, 
        InstallFail, 
        InstallComplete, 
        WaitUninstall = 31, 
        Uninstalling, 
        UninstallFail, 
        UninstallComplete
    }
    #endregion === CS_Object ###
}
