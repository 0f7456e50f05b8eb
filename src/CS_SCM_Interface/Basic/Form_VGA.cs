/*
 * Graphics-card readings laid out both for native interop and for serialization: every struct is
 * sequential, with 4-byte ints and fixed inline arrays, and carries DataContract names plus
 * Serializable. Struct_VGA_Engine is the top record, holding a count and room for two adapters.
 * Each Struct_VGA_Info holds the vendor, identity bytes, sensor readings, two fan slots and two
 * clock records.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace CS_CommonAPI
{
    /// <summary> VGA廠牌列舉 </summary>
    public enum VGA_Vender:int // 4 byte
    { 
        UnKnown = 0x0,
        /// <summary>
        /// Alias of UnKnown; both names map to 0.
        /// </summary>
        UnKnow = UnKnown,
        NVIDIA = 0x1,
        AMD = 0x2,
        IGP = 0x3
    }

    /// <summary> Struct of VGA Clock </summary>
    [DataContract(Name = "Struct_VGA_Clock_Info")]
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct Struct_VGA_Clock_Info
    {
        /// <summary>
        /// Offset and Set sit beside Cur, Default, Min and Max as plain ints, making the struct 24
        /// bytes in native memory.
        /// </summary>
        [DataMember(Name = "Cur")][MarshalAs(UnmanagedType.I4)] public int Cur;
        [DataMember(Name = "Default")][MarshalAs(UnmanagedType.I4)] public int Default;
        [DataMember(Name = "Min")][MarshalAs(UnmanagedType.I4)] public int Min;
        [DataMember(Name = "Max")][MarshalAs(UnmanagedType.I4)] public int Max;
        [DataMember(Name = "Offset")][MarshalAs(UnmanagedType.I4)] public int Offset;
        [DataMember(Name = "Set")][MarshalAs(UnmanagedType.I4)] public int Set;
    }

    /// <summary> Struct of VGA Information </summary>
    [DataContract(Name = "Struct_VGA_Info")]
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct Struct_VGA_Info
    {
        [DataMember(Name = "Vender")][MarshalAs(UnmanagedType.I4)]  public VGA_Vender Vender;
        /// <summary>
        /// AdapterName and HWID are raw byte buffers of exactly 64 and 16 bytes. Reading from
        /// native memory allocates arrays of those sizes, and writing an array of any other length
        /// fails to marshal.
        /// </summary>
        [DataMember(Name = "AdapterName")][MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)] public byte[] AdapterName;
        [DataMember(Name = "AdapterName_Lenth")] [MarshalAs(UnmanagedType.I4)] public int AdapterName_Lenth;
        [DataMember(Name = "HWID")] [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public byte[] HWID;
        [DataMember(Name = "TargetArrayIndex")][MarshalAs(UnmanagedType.I4)]  public int TargetArrayIndex;
        [DataMember(Name = "VRAMSize")][MarshalAs(UnmanagedType.I4)]  public int VRAMSize;
        [DataMember(Name = "Temperature_C")][MarshalAs(UnmanagedType.I4)]  public int Temperature_C;
        [DataMember(Name = "Temperature_F")][MarshalAs(UnmanagedType.I4)]  public int Temperature_F;
        [DataMember(Name = "FAN_Counts")][MarshalAs(UnmanagedType.I4)]  public int FAN_Counts;
        [DataMember(Name = "FAN_RPM")][MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public int[] FAN_RPM;
        [DataMember(Name = "FAN_Duty")][MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public int[] FAN_Duty;
        [DataMember(Name = "Usage")][MarshalAs(UnmanagedType.I4)] public int Usage;
        [DataMember(Name = "Clock_Info")][MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public Struct_VGA_Clock_Info[] Clock_Info;
    }

    [DataContract(Name = "Struct_VGA_Engine")]
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct Struct_VGA_Engine
    {
        [DataMember(Name = "AdapterCounts")][MarshalAs(UnmanagedType.I4)] public int AdapterCounts;
        /// <summary>
        /// Exactly two inline adapter slots, so this layout cannot hold data for an AdapterCounts
        /// above 2.
        /// </summary>
        [DataMember(Name = "VGA_Info")][MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public Struct_VGA_Info[] VGA_Info;
    }
}
