/*
 * Declares the data-contract types this program serializes: monitor item flags, module info,
 * downloadable package records, per-card graphics settings and a mode ID/status pair. Each member
 * is tied to a fixed key through DataMember, so a property can be renamed freely, but changing a
 * Name string changes the serialized format. The only logic is in the package type. Setting
 * OnlineVer or LocalVer also rebuilds a four-slot integer array parsed from the dotted version
 * string, so callers can compare versions numerically without parsing them again. Those arrays
 * have no DataMember; they are rebuilt whenever the serializer assigns the version strings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace CS_CommonAPI
{
    [DataContract(Name = "HW_MonitorItem")]
    public class HW_MonitorItem
    {        
        /// <summary>
        /// 监控项名称
        /// </summary>
        [DataMember(Name = "ItemName")]
        public string ItemName { get; set; }

        /// <summary>
        /// true=被监控在capturedata中
        /// </summary>
        [DataMember(Name = "Status")]
        public bool Status { get; set; }
    }

    /// <summary>
    /// A value type, so assigning it or reading it out of a collection gives a copy, and changes
    /// made to that copy do not reach the stored element.
    /// </summary>
    [DataContract(Name = "ModuleInfo")]
    public struct Struct_ModuleInfo
    {
        /// <summary>
        /// Public fields and auto-properties are mixed here; DataMember serializes both kinds the
        /// same way.
        /// </summary>
        [DataMember(Name = "Component")]
        public string Component;

        [DataMember(Name = "ID")]
        public Int32 ID;

        [DataMember(Name = "DisplayStr")]
        public string DisplayStr;

        [DataMember(Name = "Description")]
        public string Description;

        [DataMember(Name = "Version")]
        public string Version;

        /// <summary>
        /// 权限：Value： [0,1,2,3] 
        /// 0=Normal_User：普通PC用户
        /// 1=Normal_User_Exp：普通用户体验版
        /// 2=Pro_User： 超级用户
        /// 3=Pro_User_Exp： 超级用户体验版
        /// </summary>
        [DataMember(Name = "Permission")]
        public Int32 Permission { get; set; }

        /// <summary>
        /// true会隐藏某些与QA测试相关的功能
        /// </summary>
        [DataMember(Name = "HiddenFeatures")]
        public bool HiddenFeatures { get; set; }
    }

    /// <summary>
    /// Has no contract Name, so the class name itself is used as the contract name.
    /// </summary>
    [DataContract]
    public class Define_Package_NB
    {
        [DataMember(Name = "Component")]
        public string Component { get; set; }

        [DataMember(Name = "DisplayStr")]
        public string DisplayStr { get; set; }

        [DataMember(Name = "File")]
        public string File { get; set; }

        [DataMember(Name = "CRC")]
        public string CRC { get; set; }

        [DataMember(Name = "Parameter")]
        public string Parameter { get; set; }

        /// <summary>
        /// Holds the raw version text exactly as assigned, even when parsing it fails.
        /// </summary>
        private string _OnlineVer = "";
        /// <summary>
        /// Filled only by the OnlineVer setter and not serialized, so it holds values only after
        /// OnlineVer has been assigned.
        /// </summary>
        public int[] Array_OnlineVer { get; set; }
        /// <summary>
        /// Value["1.1.1.110"]
        /// </summary>
        [DataMember(Name = "OnlineVer")]
        public string OnlineVer
        {
            get { return _OnlineVer; }
            set
            {
                _OnlineVer = value;
                // Replaced with a new zeroed array on every assignment, so no digits from an
                // earlier version remain; null or empty input leaves all four slots at zero.
                Array_OnlineVer = new int[4];
                if (!string.IsNullOrEmpty(value))
                {
                    try
                    {
                        string[] Origin = value.Split('.');
                        for (int iV = 0; iV < Origin.Length; iV++)
                        {
                            // Convert.ToInt32 throws on a non-numeric segment such as "1.a", and a
                            // fifth segment indexes past the four slots; both cases fall to the
                            // catch below.
                            Array_OnlineVer[iV] = Convert.ToInt32(Origin[iV]);
                        }
                    }
                    catch
                    {
                        // On any parse failure the result is all zeros rather than a partly filled
                        // array, while the raw string is still kept.
                        Array_OnlineVer = new int[4];
                    }
                }
            }
        }

        /// <summary>
        /// LocalVer follows exactly the same parsing rules as OnlineVer and fills Array_LocalVer.
        /// </summary>
        private string _LocalVer = "";
        public int[] Array_LocalVer { get; set; }
        /// <summary>
        /// Value["1.1.1.110"]
        /// </summary>
        [DataMember(Name = "LocalVer")]
        public string LocalVer
        {
            get { return _LocalVer; }
            set
            {
                _LocalVer = value;
                Array_LocalVer = new int[4];
                if (!string.IsNullOrEmpty(value))
                {
                    try
                    {
                        string[] Origin = value.Split('.');
                        for (int iV = 0; iV < Origin.Length; iV++)
                        {
                            Array_LocalVer[iV] = Convert.ToInt32(Origin[iV]);
                        }
                    }
                    catch
                    {
                        Array_LocalVer = new int[4];
                    }
                }
            }
        }

        [DataMember(Name = "Size")]
        public long Size { get; set; }

        /// <summary>
        /// The -1 comes from a property initializer. The DataContract serializers do not run
        /// initializers when they create an object, so if this key is missing from the input the
        /// value becomes 0, not -1.
        /// </summary>
        [DataMember(Name = "InstallStatus")]
        public int InstallStatus { get; set; } = -1;

        [DataMember(Name = "WebPath")]
        public string WebPath { get; set; }

        [DataMember(Name = "Description")]
        public string Description { get; set; }

        /// <summary>
        /// [0, 1] 0=需要重启，1=无须重启
        /// </summary>
        [DataMember(Name = "InstallReboot")]
        public int InstallReboot { get; set; }
    }

    [DataContract(Name = "Class_CardSettings")]
    public class Class_CardSettings
    {
        /// <summary>
        /// 0-51
        /// </summary>
        [DataMember(Name = "HWIndex")]
        public int HWIndex { get; set; }

        /// <summary>
        /// Unlike HWIndex, no range is given for this index.
        /// </summary>
        [DataMember(Name = "TargetIndex")]
        public int TargetIndex { get; set; }

        [DataMember(Name = "HWID")]
        public string HWID { get; set; }

        [DataMember(Name = "MKT")]
        public string MKT { get; set; }

        /// <summary>
        /// -1，5~1000
        /// </summary>
        [DataMember(Name = "Rule")]
        public int iRule { get; set; }

        /// <summary>
        /// 0~8
        /// </summary>
        [DataMember(Name = "Manufacturer")]
        public Enum_Manufacturer Manufacturer { get; set; }

        [DataMember(Name = "BIOSVer")]
        public string BIOSVer { get; set; }

        /// <summary>
        /// Stored as a float, unlike the Int32 clock values below, so it can hold fractional
        /// values.
        /// </summary>
        [DataMember(Name = "iPowerLimit")]
        public float iPowerLimit { get; set; }

        /// <summary>
        /// Each clock value is a separate Int32 member serialized under its own key; the code sets
        /// no link between them.
        /// </summary>
        [DataMember(Name = "GPUClock_Usage")]
        public Int32 GPUClock_Usage { get; set; }

        [DataMember(Name = "GPUClock_Default")]
        public Int32 GPUClock_Default { get; set; }

        [DataMember(Name = "GPUClock_Performance")]
        public Int32 GPUClock_Performance { get; set; }

        [DataMember(Name = "GPUClock_Balance")]
        public Int32 GPUClock_Balance { get; set; }

        [DataMember(Name = "GPUClock_Silent")]
        public Int32 GPUClock_Silent { get; set; }

        [DataMember(Name = "MemClock_Usage")]
        public Int32 MemClock_Usage { get; set; }

        [DataMember(Name = "MemClock_Default")]
        public Int32 MemClock_Default { get; set; }

        [DataMember(Name = "MemClock_Performance")]
        public Int32 MemClock_Performance { get; set; }

        [DataMember(Name = "MemClock_Balance")]
        public Int32 MemClock_Balance { get; set; }

        [DataMember(Name = "MemClock_Silent")]
        public Int32 MemClock_Silent { get; set; }

        /// <summary>
        /// 各风扇组的温度边界索引列表, 元素值：[2,3,4,5,6]
        /// </summary>
        [DataMember(Name = "List_FanGroupCounts")]
        public List<Int32> List_FanGroupCounts { get; set; }

        /// <summary>
        /// A nested list with no initializer, so it stays null unless it is assigned or present in
        /// the input; callers should check it before indexing.
        /// </summary>
        [DataMember(Name = "ArrFanTable")]
        public List<List<Int32>> ArrFanTable { get; set; }

        /// <summary>
        /// 传感器监测，0,1,2=0/1/2风扇，3=外部散热器，4=WaterCooler
        /// </summary>
        [DataMember(Name = "iFanMonitor")]
        public Int32 iFanMonitor { get; set; }

        /// <summary>
        /// 调节风扇0/1/2，3=外部散热器，4=Watercooler
        /// </summary>
        [DataMember(Name = "iFanCooler")]
        public Int32 iFanCooler { get; set; }

        /// <summary>
        /// An int, unlike the bool flags around it, so it is serialized as a number rather than
        /// true or false.
        /// </summary>
        [DataMember(Name = "IsSupportSyncFAN")]
        public int IsSupportSyncFAN { get; set; }

        /// <summary>
        /// 支持零风扇
        /// </summary>
        [DataMember(Name = "bSupportZero")]
        public bool bSupportZero { get; set; }

        /// <summary>
        /// 零風扇默认打开
        /// </summary>
        [DataMember(Name = "bZeroFrozrDefaultOn")]
        public bool bZeroFrozrDefaultOn { get; set; }

        /// <summary>
        /// 支持风扇设置工具
        /// </summary>
        [DataMember(Name = "bSupportFANTool")]
        public bool bSupportFANTool { get; set; }

        [DataMember(Name = "IsNavi_TruningControl")]
        public bool IsNavi_TruningControl { get; set; }

        /// <summary>
        /// Setting false explicitly only repeats the default for bool; it has no effect on
        /// deserialization.
        /// </summary>
        [DataMember(Name = "IsNavi_BoostControl")]
        public bool IsNavi_BoostControl { get; set; } = false;

        /// <summary>
        /// Key[NVIDIA_Tensor_Cores], 0R ; 默认隐藏
        /// </summary>
        [DataMember(Name = "NVIDIA_Tensor_Cores")]
        public int NVIDIA_Tensor_Cores { get; set; }

        /// <summary>
        /// Key[NVIDIA_CUDA_Cores], 0R ; 默认隐藏
        /// </summary>
        [DataMember(Name = "NVIDIA_CUDA_Cores")]
        public int NVIDIA_CUDA_Cores { get; set; }

        /// <summary>
        /// Key[NVIDIA_AI_TOPS], 0R ; 默认隐藏
        /// </summary>
        [DataMember(Name = "NVIDIA_AI_TOPS")]
        public int NVIDIA_AI_TOPS { get; set; }

        /// <summary>
        /// Key[HM_TYPE] 风扇类型
        /// </summary>
        [DataMember(Name = "HM_TYPE")]
        public int HM_TYPE { get; set; }
    }

    [DataContract]
    public class cls_ZF_Mode
    {
        /// <summary>
        /// Kept as a string, so any numeric meaning must be parsed by the caller.
        /// </summary>
        [DataMember(Name = "ID")]
        public string ID { get; set; }

        /// <summary>
        /// The property is named Status, but it is written and read under the key "STAS"; the input
        /// must use that key for the value to be filled.
        /// </summary>
        [DataMember(Name = "STAS")]
        public string Status { get; set; }
    }
}
