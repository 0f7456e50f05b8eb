/*
 * Plain data shapes shared across modules: records for hardware, drivers, platform and support
 * items, plus enums and layouts that mirror Windows API values. Several structs carry MarshalAs
 * attributes so they can cross into native code, with strings passed as BSTR pointers and arrays
 * inlined at fixed sizes. Several also carry DataContract names for serialization.
 * Struct_KernelInfo is a fixed-size, marshal-friendly snapshot, while Struct_PlatformInfo holds
 * the same kind of data in growable lists alongside CPU, monitor and graphics settings. The TCP
 * row layout pairs with TCP_TABLE_CLASS for reading the Windows TCP connection table by owning
 * process.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Principal;

namespace CS_CommonAPI
{
    /// <summary>
    /// Has no named members, so the Type field of Struct_SupportItem holds only raw integer values,
    /// marshalled as a 4-byte int.
    /// </summary>
    public enum Enum_ScanType
    {
    }

    public struct Struct_SupportList
    {
        /// <summary>
        /// Marshalled as an inline block of exactly 50 items, so the managed array must have 50
        /// elements when the struct is written to native memory, or marshalling fails.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public Struct_SupportItem[] info;
        [MarshalAs(UnmanagedType.I4)] public int Counts;
    }

    public struct Struct_SupportItem
    {
        [MarshalAs(UnmanagedType.I4)] public Enum_ScanType Type;
        [MarshalAs(UnmanagedType.I4)] public int iType; // see [CS_CommonAPI.IntegratedDefinition.SCM_ItemType]
        /// <summary>
        /// Each string field crosses to native code as a BSTR pointer, so the unmanaged struct
        /// holds pointers rather than inline text; a null string becomes a null pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)] public string Name; // 名稱
        [MarshalAs(UnmanagedType.BStr)] public string LocalVersion; // 本地端版
        [MarshalAs(UnmanagedType.BStr)] public string OnlineVersion; // 線上版本
        [MarshalAs(UnmanagedType.BStr)] public string Size; // 檔案大小
        [MarshalAs(UnmanagedType.BStr)] public string Description; // 說明
        [MarshalAs(UnmanagedType.BStr)] public string HardwareId; // 相關HardwareId
        [MarshalAs(UnmanagedType.BStr)] public string URL_FileName; // 可使用網路下載時所在的路預存檔名
        [MarshalAs(UnmanagedType.BStr)] public string URL_FilePath; // 可使用網路下載時所在的路預存路徑
        [MarshalAs(UnmanagedType.BStr)] public string InstallPath; // 安裝路徑
        /// <summary>
        /// Holds eInstallStatus values as a plain int; 0 matches no named status.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)] public int Installed; // 已安裝 值為eInstallStatus
        [MarshalAs(UnmanagedType.I4)] public int InstallReboot; // 是否需要重新開機
        [MarshalAs(UnmanagedType.I4)] public int ShowUI; // 是否來自UI來源
    }

    /// <summary>
    /// Windows locally unique identifier split into halves: the full 64-bit value is HighPart
    /// shifted left 32 bits plus LowPart, e.g. HighPart 1 and LowPart 5 give 0x100000005.
    /// </summary>
    [DataContract(Name="LUID")]
    public struct LUID
    {
        // 32位整數，低32位
        public uint LowPart;
        // 32位整數，高32位
        public int HighPart;
    }

    /// <summary>
    /// Pair of signed 32-bit coordinates in the Windows POINTL layout.
    /// </summary>
    [DataContract(Name="POINTL")]
    public struct POINTL
    {
        public int x;
        public int y;
    }

    /// <summary>
    /// 系統資訊Struct
    /// </summary>
    public struct Struct_KernelInfo
    {
        [MarshalAs(UnmanagedType.U4)] public uint dwMajorVersion;
        [MarshalAs(UnmanagedType.U4)] public uint dwMinorVersion;
        [MarshalAs(UnmanagedType.U4)] public uint dwBuildNumber;
        [MarshalAs(UnmanagedType.I4)] public int PlatformType;
        [MarshalAs(UnmanagedType.BStr)] public string Manufacturer;
        [MarshalAs(UnmanagedType.BStr)] public string Model;
        [MarshalAs(UnmanagedType.BStr)] public string MKT;
        [MarshalAs(UnmanagedType.BStr)] public string PCB_Ver;
        [MarshalAs(UnmanagedType.BStr)] public string SN;
        [MarshalAs(UnmanagedType.BStr)] public string BIOS_Ver;
        [MarshalAs(UnmanagedType.BStr)] public string BIOS_BuildDate;
        [MarshalAs(UnmanagedType.BStr)] public string BIOS_Brand;
        /// <summary>
        /// Each _Len count comes just before its inline array, and the arrays are fixed at 8 VGA, 8
        /// audio, 16 LAN, 32 HID and 32 disk slots, so a managed array of any other length fails to
        /// marshal into native memory.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)] public int VGAInfo_Len;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)] public Struct_VGAInfo[] VGAInfo;
        [MarshalAs(UnmanagedType.I4)] public int AudioInfo_Len;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)] public Struct_DriverInfo[] AudioInfo;
        [MarshalAs(UnmanagedType.I4)] public int LANInfo_Len;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public Struct_DriverInfo[] LANInfo;
        [MarshalAs(UnmanagedType.I4)] public int HIDInfo_Len;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)] public Struct_DriverInfo[] HIDInfo;
        [MarshalAs(UnmanagedType.I4)] public int DISKInfo_Len;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)] public Struct_DriverInfo[] DISKInfo;
    }

    /// <summary>
    /// CPU規格集合
    /// </summary>
    [DataContract(Name="CPUInfo")]
    public struct Struct_CPUInfo
    {
        /// <summary>
        /// Serialized under the explicit DataMember names; Cores and LogicalProcessors are the only
        /// numeric specs and IsIntel the only flag, while everything else is kept as text.
        /// </summary>
        [DataMember (Name="Name")] public string Name;
        [DataMember(Name="Processor")] public string Processor;
        [DataMember(Name="Socket")] public string Socket;
        [DataMember(Name="Technology")] public string Technology;
        [DataMember(Name="Cores")] public int Cores;
        [DataMember(Name="LogicalProcessors")] public int LogicalProcessors;
        [DataMember(Name="CPUID")] public string CPUID;
        [DataMember(Name="ExtFamily")] public string ExtFamily;
        [DataMember(Name="ExtModel")] public string ExtModel;
        [DataMember(Name="TDP")] public string TDP;
        [DataMember(Name="Instructions")] public string Instructions;
        [DataMember(Name="Specification")] public string Specification;
        [DataMember(Name="Revisions")] public string Revisions;
        [DataMember(Name="L1_Data")] public string L1_Data;
        [DataMember(Name="L1_Inst")] public string L1_Inst;
        [DataMember(Name="Level2")] public string Level2;
        [DataMember(Name="Level3")] public string Level3;
        [DataMember(Name="IsIntel")] public Boolean IsIntel;
    }

    /// <summary>
    /// 顯示卡規格集合
    /// </summary>
    [DataContract(Name="VGAInfo")]
    public struct Struct_VGAInfo
    {
        /// <summary>
        /// MarshalAs fixes the native BSTR and int layout in field order, while the explicit
        /// DataMember names keep the serialized output the same even if fields are renamed.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)][DataMember(Name="HardwareID")] public string HardwareID;
        [MarshalAs(UnmanagedType.BStr)][DataMember(Name="Chipset")] public string Chipset;
        [MarshalAs(UnmanagedType.BStr)][DataMember(Name="DriverVer")] public string DriverVer;
        [MarshalAs(UnmanagedType.I4)][DataMember(Name="VRAM")] public int VRAM;
        [MarshalAs(UnmanagedType.BStr)][DataMember(Name="VBIOSVer")] public string VBIOSVer;
        [MarshalAs(UnmanagedType.BStr)][DataMember(Name="Manufacturer")] public string Manufacturer;
        [MarshalAs(UnmanagedType.BStr)][DataMember(Name="Provider")] public string Provider;
    }

    /// <summary>
    /// 驅動程式規格集合
    /// </summary>
    [DataContract(Name="DriverInfo")]
    public struct Struct_DriverInfo
    {
        /// <summary>
        /// Same shape as Struct_VGAInfo without VRAM and VBIOSVer but with DisplayName; one type
        /// serves the audio, LAN, HID and disk entries alike.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)][DataMember(Name="HardwareID")] public string HardwareID;
        [MarshalAs(UnmanagedType.BStr)][DataMember(Name="Chipset")] public string Chipset;
        [MarshalAs(UnmanagedType.BStr)][DataMember(Name="DriverVer")] public string DriverVer;
        [MarshalAs(UnmanagedType.BStr)][DataMember(Name="Manufacturer")] public string Manufacturer;
        [MarshalAs(UnmanagedType.BStr)][DataMember(Name="Provider")] public string Provider;
        [MarshalAs(UnmanagedType.BStr)][DataMember(Name="DisplayName")] public string DisplayName;
    }

    /// <summary>
    /// 平台類型 (與Package定義的Platform代碼一致)
    /// </summary>
    public enum Enum_Platform
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0, for example PlatformType on a freshly
        /// built Struct_PlatformInfo, matches no member.
        /// </summary>
        NB = 1,
        SPB = 2,
        MB = 3,
        NotSupportNB = 4
    }

    /// <summary>
    /// 平台資訊集合
    /// </summary>
    public class Struct_PlatformInfo
    {
        /// <summary>
        /// A reference type, unlike the structs around it, so copying a variable shares one
        /// instance and its lists.
        /// </summary>
        public string Manufacturer;
        public string MKT;
        public string Model;
        public string PCB_Ver;
        public string DISKModels;
        public Enum_Platform PlatformType;
        public uint OS_MajorVersion;
        public uint OS_MinorVersion;
        public uint OS_BuildNumber;
        public uint DisplayLCID;
        public bool IsNB_SupportAIEngine;
        /// <summary>
        /// CPUInfo is a struct, so it starts with null strings and zero counts rather than being
        /// null itself.
        /// </summary>
        public Struct_CPUInfo CPUInfo;
        /// <summary>
        /// The lists start empty rather than null, so entries can be added right after
        /// construction, and unlike Struct_KernelInfo they have no slot limit.
        /// </summary>
        public List<Struct_VGAInfo> VGAInfo = new List<Struct_VGAInfo>();
        public List<Struct_DriverInfo> AudioInfo = new List<Struct_DriverInfo>();
        public List<Struct_DriverInfo> LANInfo = new List<Struct_DriverInfo>();
        public List<Struct_DriverInfo> HIDInfo = new List<Struct_DriverInfo>();
        public List<Struct_Ext_HIDInfo_V1> HIDInfo_Ext = new List<Struct_Ext_HIDInfo_V1>();
        public List<Struct_MonitorInfo> MonitorInfo = new List<Struct_MonitorInfo>();
        public List<Class_CardSettings> Graphics_CardSettings = new List<Class_CardSettings>();
        public PackageDataV1 PackageData;
    }

    /// <summary>
    /// Firmware version split into a high and a low byte, each marshalled as one unsigned byte.
    /// </summary>
    [DataContract(Name="HIDInfo_Ext_V1")]
    public struct Struct_Ext_HIDInfo_V1
    {
        [MarshalAs(UnmanagedType.BStr)] [DataMember (Name="DevicePath")] public string DevicePath;
        [MarshalAs(UnmanagedType.U1)] [DataMember(Name = "FW_HighVersion")] public byte FW_HighVersion;
        [MarshalAs(UnmanagedType.U1)] [DataMember(Name = "FW_LowVersion")] public byte FW_LowVersion;
        [MarshalAs(UnmanagedType.U1)] [DataMember(Name = "ModelIndex")] public byte ModelIndex;
    }

    public struct Struct_ProcessData
    {
        public string Name;
        public Int32 ProcessID;
    }

    /// <summary>
    /// Values match the Windows session-change codes sent with WM_WTSSESSION_CHANGE; Unknown = 0 is
    /// not one of them and is what default(WTSSESSION_CHANGE) yields.
    /// </summary>
    public enum WTSSESSION_CHANGE
    {
        Unknown = 0,
        WTS_CONSOLE_CONNECT = 0x1,          //A session was connected to the console terminal.
        WTS_CONSOLE_DISCONNECT = 0x2,       //A session was disconnected from the console terminal.
        WTS_REMOTE_CONNECT = 0x3,           //A session was connected to the remote terminal.
        WTS_REMOTE_DISCONNECT = 0x4,        //A session was disconnected from the remote terminal.
        WTS_SESSION_LOGON = 0x5,            //A user has logged on to the session.
        WTS_SESSION_LOGOFF = 0x6,           //A user has logged off the session.
        WTS_SESSION_LOCK = 0x7,             //A session has been locked.
        WTS_SESSION_UNLOCK = 0x8,           //A session has been unlocked.
        WTS_SESSION_REMOTE_CONTROL = 0x9,    //A session has changed its remote controlled status.
        WTS_SESSION_CREATE = 0xa, //Reserved for future use. Terminal Server will not send this notification. You can send this event yourself, but Windows will not respond to it.
        WTS_SESSION_TERMINATE = 0xb //Reserved for future use. Windows will not send this notification.
    }

    /// <summary>
    /// There is no 0 member, so default(eInstallStatus) names nothing; Not_Support = -1 sits below
    /// the real states 1 to 4.
    /// </summary>
    public enum eInstallStatus
    {
        Not_Support = -1,
        Not_Install = 1,
        Installed = 2,
        Incompleted = 3,
        Updatable = 4,
    }

    /// <summary>
    /// Flags for the Windows QueryDisplayConfig call, backed by uint to match its UINT32 parameter;
    /// each value is a distinct bit.
    /// </summary>
    public enum QUERY_DEVICE_CONFIG_FLAGS : uint
    {
        QDC_ALL_PATHS = 0x00000001,
        QDC_ONLY_ACTIVE_PATHS = 0x00000002,
        QDC_DATABASE_CURRENT = 0x00000004,
    }

    /// <summary>
    /// Implicitly numbered 0 to 8 in this order, which must match the Windows TCP_TABLE_CLASS
    /// passed to GetExtendedTcpTable; for example TCP_TABLE_OWNER_PID_ALL is 5.
    /// </summary>
    public enum TCP_TABLE_CLASS:int
    {
        TCP_TABLE_BASIC_LISTENER,
        TCP_TABLE_BASIC_CONNECTIONS,
        TCP_TABLE_BASIC_ALL,
        TCP_TABLE_OWNER_PID_LISTENER,
        TCP_TABLE_OWNER_PID_CONNECTIONS,
        TCP_TABLE_OWNER_PID_ALL,
        TCP_TABLE_OWNER_MODULE_LISTENER,
        TCP_TABLE_OWNER_MODULE_CONNECTIONS,
        TCP_TABLE_OWNER_MODULE_ALL
    };

    /// <summary>
    /// Head of the buffer GetExtendedTcpTable fills for the OWNER_PID classes: an entry count,
    /// followed in native memory by rows laid out back to back.
    /// </summary>
    public struct MIB_TCPTABLE_OWNER_PID
    {
        public uint dwNumEntries;
        MIB_TCPROW_OWNER_PID table;
    }

    /// <summary>
    /// Six 4-byte fields in sequence, 24 bytes per row, matching the native row; addresses and
    /// ports are stored in network byte order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MIB_TCPROW_OWNER_PID
    {
        public uint state;
        public uint localAddr;
        public uint localPort;
        public uint remoteAddr;
        public uint remotePort;
        /// <summary>
        /// Process ID owning the connection, which is what the OWNER_PID table classes add over the
        /// basic rows.
        /// </summary>
        public int owningPid;

        /// <summary>
        /// 本地端Port (host order)
        /// </summary>
        public int LocalPort
        {
            // Truncates to the low 16 bits, swaps the bytes on a little-endian host, then reads
            // the result as unsigned: stored 0x50C3 becomes short 0xC350, which is -15536, and the
            // ushort cast turns it into port 50000 instead of a negative number.
            get { return (ushort)IPAddress.NetworkToHostOrder((short)localPort); }
        }
    }
}
