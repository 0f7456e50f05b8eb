/*
 * Decides whether a named feature component is supported on this machine by matching rule sets of
 * type SupportContent against a hardware and platform snapshot. The constructors store that
 * snapshot in the shared DataCenter.PlatformInfo and compute per-instance comparison strings and
 * flags from it once. ParseIsSupport reads both those cached fields and the live shared snapshot.
 * The string overload of ParseIsSupport finds a component's rule set in the package definitions,
 * or first checks the registry for two names, and passes it to the SupportContent overload, which
 * applies allow rules, deny rules and combination checks and logs why. RefreshData replaces only
 * the shared snapshot, whereas RefreshBaseData also recomputes the cached fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CS_CommonAPI
{
    /// <summary>
    /// 特殊判斷
    /// </summary>
    public class EX_Support
    {
        /// <summary>
        /// 將版本號碼字串轉換為 int array，以方便進行判斷
        /// </summary>
        /// <param name="VersionStr"></param>
        /// <returns></returns>
        public int[] ToIntVer(string VersionStr)
        {
            // The result always has exactly four slots, and unfilled slots stay 0, so "10.0.19041"
            // becomes [10, 0, 19041, 0]; callers index [0] to [2] without length checks.
            int[] ComparisonVer = new int[4];
            // A null or empty input skips parsing and returns all zeros; ParseIsSupport treats a
            // leading 0 as "no version defined".
            if (!string.IsNullOrEmpty(VersionStr))
            {
                try
                {
                    // 解析字串
                    string[] ArrVer = VersionStr.Split('.');
                    // Each dot-separated part fills one slot in order; a string with more than
                    // four parts runs past index 3, and that exception is caught below.
                    for (int i = 0; i < ArrVer.Length; i++)
                    {
                        // Convert.ToInt32 throws on non-numeric parts such as "1.x", which also
                        // lands in the catch; negative parts such as "-1" parse without error.
                        ComparisonVer[i] = Convert.ToInt32(ArrVer[i]);
                    }
                }
                catch
                {
                    // Any failure discards the slots already filled and returns a fresh all-zero
                    // array, so "1.2.x" yields [0, 0, 0, 0], not [1, 2, 0, 0].
                    ComparisonVer = new int[4];
                }
            }
            // Returns the parsed array, or all zeros for null, empty or unparsable input.
            return ComparisonVer;
        }

        #region Global variable

        /// <summary>
        /// Package比對暫存用字串
        /// </summary>
        string Compare_MKT = "";
        /// <summary>
        /// Package比對暫存用字串
        /// </summary>
        string Compare_Model = "";
        /// <summary>
        /// Package比對暫存用字串
        /// </summary>
        string Compare_ModelPCB = "";
        /// <summary>
        /// Package比對暫存用字串
        /// </summary>
        string Compare_NBFamily = "";
        /// <summary>
        /// Package比對暫存用字串
        /// </summary>
        string Compare_NBModelFamily = "";
        /// <summary>
        /// 是否為MSI Base
        /// </summary>
        bool IsPELRAVELBase = false;
        /// <summary>
        /// 是否為MSI Graphics Card
        /// </summary>
        bool MSIVGACard = false;
        /// <summary>
        /// 是否為Graphics Card 支援Vendor
        /// </summary>
        bool IsVGASupport = false;
        /// <summary>
        /// 是否有支援定義的Graphics Card
        /// </summary>
        bool IsVGASupportTool = false;
        /// <summary>
        /// 是否為MIA平台
        /// </summary>
        bool IsMIA = false;
        /// <summary>
        /// 暫存用字串List
        /// </summary>
        List<string> List_Graphics_SupportData = new List<string>();

        #endregion

        /// <summary>
        /// 初始化
        /// </summary>
        public EX_Support()
        {
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="_PlatformInfo"></param>
        public EX_Support(Struct_PlatformInfo _PlatformInfo)
        {
            // 儲存data
            DataCenter.PlatformInfo = _PlatformInfo;

            // 設定MSI Base Flag
            IsPELRAVELBase = !string.IsNullOrWhiteSpace(DataCenter.PlatformInfo.Manufacturer);

            //設定MIA Flag
            IsMIA = C_Registry.GetKeyIntValue("BaseInfo", "IsMIA") == 1;

            // Package比對暫存用字串
            Compare_MKT = DataCenter.PlatformInfo.MKT;
            // These comparison strings are cached per instance at construction and are not
            // recomputed when DataCenter.PlatformInfo is later replaced through RefreshData; only
            // RefreshBaseData or a new instance updates them. The parameterless constructor leaves
            // every flag false and every string empty, so ParseIsSupport on such an instance takes
            // the non-base branch.
            Compare_Model = DataCenter.PlatformInfo.Model;
            // SystemFamily is read straight from the machine's BIOS registry key rather than from
            // the passed-in snapshot, so it reflects the local machine regardless of
            // _PlatformInfo.
            Compare_NBFamily = C_Registry.GetExternKeyValue(@"HARDWARE\DESCRIPTION\System\BIOS", "SystemFamily");
            // Builds the form that NB Allow entries beginning with "*" must equal exactly,
            // ignoring case; for Model "ABC" and family "Fam" the result is "*ABC_Fam".
            Compare_NBModelFamily = "*" + Compare_Model + "_" + Compare_NBFamily;
            // A missing or blank PCB version leaves Compare_ModelPCB equal to the bare model, so
            // substring rules against it behave like model rules.
            if (string.IsNullOrWhiteSpace(DataCenter.PlatformInfo.PCB_Ver))
            {
                // With no PCB version, the model alone is used for the Model PCB comparison.
                Compare_ModelPCB = DataCenter.PlatformInfo.Model;
            }
            else
            {
                // Only the first character of PCB_Ver is appended, so Model "ABC" with PCB_Ver
                // "2.1" gives "ABC_2"; later substring matching on "ABC_2" also matches Allow
                // entries such as "ABC".
                Compare_ModelPCB = DataCenter.PlatformInfo.Model + "_" + DataCenter.PlatformInfo.PCB_Ver.Substring(0, 1);
            }

            // 是否為MSI Graphics Card
            MSIVGACard = DataCenter.PlatformInfo.VGAInfo.FindIndex(x => x.HardwareID.EndsWith("1462")) > -1;

            // 是否為Graphics Card 支援Vendor
            IsVGASupport = DataCenter.PlatformInfo.Graphics_CardSettings.Count > 0;
            // IsVGASupport only needs at least one card-settings entry, while IsVGASupportTool
            // needs one with bSupportFANTool set; ParseIsSupport picks between them by its
            // CheckVGAFanTool argument for platform code "5".
            IsVGASupportTool = DataCenter.PlatformInfo.Graphics_CardSettings.FindIndex(x => x.bSupportFANTool) > -1;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="_PlatformInfo"></param>
        /// <param name="ComponentName"></param>
        public EX_Support(Struct_PlatformInfo _PlatformInfo, string ComponentName = "")
        {
            // 儲存data
            DataCenter.PlatformInfo = _PlatformInfo;

            // 設定MSI Base Flag
            IsPELRAVELBase = !string.IsNullOrWhiteSpace(DataCenter.PlatformInfo.Manufacturer);

            //設定MIA Flag
            IsMIA = C_Registry.GetKeyIntValue("BaseInfo", "IsMIA") == 1;

            // Package比對暫存用字串
            Compare_MKT = DataCenter.PlatformInfo.MKT;
            // Same derivation as the one-argument constructor. Note that a call with a single
            // argument binds to the one-parameter constructor, because C# prefers the overload
            // that needs no default arguments, so this overload runs only when ComponentName is
            // passed explicitly.
            Compare_Model = DataCenter.PlatformInfo.Model;
            // Registry lookup of the local BIOS family, shared by the NB family and "*"-prefixed
            // model rules.
            Compare_NBFamily = C_Registry.GetExternKeyValue(@"HARDWARE\DESCRIPTION\System\BIOS", "SystemFamily");
            // Same "*Model_Family" key as in the other constructor, compared exactly against Allow
            // entries starting with "*".
            Compare_NBModelFamily = "*" + Compare_Model + "_" + Compare_NBFamily;
            // Blank PCB version falls back to the bare model string.
            if (string.IsNullOrWhiteSpace(DataCenter.PlatformInfo.PCB_Ver))
            {
                // Model alone when there is no PCB version.
                Compare_ModelPCB = DataCenter.PlatformInfo.Model;
            }
            else
            {
                // Model plus "_" plus the first PCB_Ver character, e.g. "ABC_2" for PCB_Ver "2.1".
                Compare_ModelPCB = DataCenter.PlatformInfo.Model + "_" + DataCenter.PlatformInfo.PCB_Ver.Substring(0, 1);
            }

            // 是否為MSI Graphics Card
            MSIVGACard = DataCenter.PlatformInfo.VGAInfo.FindIndex(x => x.HardwareID.EndsWith("1462")) > -1;

            // 是否為Graphics Card 支援Vendor
            IsVGASupport = DataCenter.PlatformInfo.Graphics_CardSettings.Count > 0;
            // Fan-tool support is true only if any card-settings entry has bSupportFANTool set.
            IsVGASupportTool = DataCenter.PlatformInfo.Graphics_CardSettings.FindIndex(x => x.bSupportFANTool) > -1;

            // Utility畫面判斷使用
            if (ComponentName.Equals("Utility"))
                C_Log.Print("Init platformInfo for support.");
        }

        /// <summary>
        /// 刷新基礎資料
        /// </summary>
        /// <param name="_PlatformInfo"></param>
        public void RefreshBaseData(Struct_PlatformInfo _PlatformInfo)
        {
            // 儲存data並重新計算 (同初始化)
            EX_Support BaseData = new EX_Support(_PlatformInfo);

            // The temporary instance is built with the one-argument constructor, which also writes
            // _PlatformInfo into the shared DataCenter.PlatformInfo as a side effect; the
            // statements here then copy every derived flag and comparison string onto this
            // instance so later ParseIsSupport calls use the new machine identity.
            IsPELRAVELBase = BaseData.IsPELRAVELBase;
            IsMIA = BaseData.IsMIA;
            Compare_MKT = BaseData.Compare_MKT;
            Compare_Model = BaseData.Compare_Model;
            Compare_NBFamily = BaseData.Compare_NBFamily;
            Compare_NBModelFamily = BaseData.Compare_NBModelFamily;
            Compare_ModelPCB = BaseData.Compare_ModelPCB;
            MSIVGACard = BaseData.MSIVGACard;
            IsVGASupport = BaseData.IsVGASupport;
            IsVGASupportTool = BaseData.IsVGASupportTool;
        }

        /// <summary>
        /// 刷新資料
        /// </summary>
        /// <param name="_PlatformInfo"></param>
        public void RefreshData(Struct_PlatformInfo _PlatformInfo)
        {
            // 儲存data
            DataCenter.PlatformInfo = _PlatformInfo;
        }

        /// <summary>
        /// 刷新資料
        /// </summary>
        /// <param name="_PlatformInfo"></param>
        /// <param name="ComponentName"></param>
        public void RefreshData(Struct_PlatformInfo _PlatformInfo, string ComponentName = "")
        {
            // 儲存data
            DataCenter.PlatformInfo = _PlatformInfo;

            // Utility畫面使用
            if (ComponentName.Equals("Utility"))
            {
                // The log line and the device dump run only for the exact, case-sensitive name
                // "Utility"; any other name just stores the data. As with the constructors, a
                // one-argument call binds to the other RefreshData overload, which never logs.
                C_Log.Print("Refresh platformInfo for feature sets.");

                // 印出
                PrintCurPlatformInfo(false);
            }
        }

        /// <summary>
        /// 印出所有目前Platform Info設定值
        /// </summary>
        public void PrintCurPlatformInfo(bool bPrintBase)
        {
            // The base block prints the cached per-instance fields, which may be older than the
            // current shared snapshot if only RefreshData has run since construction.
            if (bPrintBase == true)
            {
                // Header for the cached machine-identity values printed below.
                C_Log.Print("Machine information :");
                // Prints the cached base flag, which is true only when the snapshot's Manufacturer
                // was non-blank at construction or the last RefreshBaseData.
                C_Log.Print(string.Format("  PELRAVEL Base : {0}", IsPELRAVELBase));
                C_Log.Print(string.Format("  MIA Platform : {0}", IsMIA));
                C_Log.Print(string.Format("  MKT : {0}", Compare_MKT));
                C_Log.Print(string.Format("  Model : {0}", Compare_Model));
                C_Log.Print(string.Format("  Model PCB : {0}", Compare_ModelPCB));
                // The NB family line appears only on NB platforms, because only there do the
                // family rules in ParseIsSupport apply.
                if (DataCenter.PlatformInfo.PlatformType == Enum_Platform.NB)
                    C_Log.Print(string.Format("  NB Family : {0}", Compare_NBFamily));
                // Prints the two cached graphics-card flags used by platform code "5".
                C_Log.Print(string.Format("  Graphics card support : {0}", IsVGASupport));
                C_Log.Print(string.Format("  Graphics tool support : {0}", IsVGASupportTool));
                // Lists the hardware IDs of the current shared snapshot, not a cached copy.
                C_Log.Print("Graphics card list :");
                foreach (Struct_VGAInfo x in DataCenter.PlatformInfo.VGAInfo)
                    C_Log.Print(string.Format("  Hardware ID : {0}", x.HardwareID));
            }


            // 印出Monitor List
            if (DataCenter.PlatformInfo.MonitorInfo.Count == 0)
            {
                // The device lists below are printed whether or not bPrintBase is true, each
                // reporting "Empty." when its collection has no entries.
                C_Log.Print("Monitor device list : Empty.");
            }
            else
            {
                // Monitor DeviceIDs are what the Monitor, NBPanel and USBMonitorV2 rules compare
                // against exactly, ignoring case.
                C_Log.Print("Monitor device list :");
                foreach (var x in DataCenter.PlatformInfo.MonitorInfo)
                    C_Log.Print(string.Format("  DeviceID : {0}", x.DeviceID));
            }

            // 印出USB List
            if (DataCenter.PlatformInfo.HIDInfo.Count == 0)
            {
                // Reports an empty HID list; HID, USBMonitorV2 and USB&Model rules then cannot
                // match.
                C_Log.Print("USB device list : Empty.");
            }
            else
            {
                // HID hardware IDs are matched by substring in the HID, USBMonitorV2 and USB&Model
                // rules.
                C_Log.Print("USB device list :");
                foreach (Struct_DriverInfo x in DataCenter.PlatformInfo.HIDInfo)
                    C_Log.Print(string.Format("  DeviceID : {0}", x.HardwareID));
            }

            // 印出USB V2 List
            if (DataCenter.PlatformInfo.HIDInfo_Ext.Count == 0)
            {
                // Reports an empty extended HID list; ExtHIDV1 and ExtHIDV2 rules then cannot
                // match.
                C_Log.Print("USB device interface list : Empty.");
            }
            else
            {
                // The X2 format prints bytes as two-digit uppercase hex, so a firmware high byte
                // of 26 prints as "1A", the same notation ExtHID rules use in their DeviceID
                // strings.
                C_Log.Print("USB device interface list :");
                foreach (Struct_Ext_HIDInfo_V1 x in DataCenter.PlatformInfo.HIDInfo_Ext)
                    C_Log.Print(string.Format("  DevicePath : {0}, FW : {1:X2},{2:X2}, ModelIndex : {3:X2}", x.DevicePath, x.FW_HighVersion, x.FW_LowVersion, x.ModelIndex));
            }

            // 印出Network List
            if (DataCenter.PlatformInfo.LANInfo.Count == 0)
            {
                // Reports an empty network list; Network rules then cannot match.
                C_Log.Print("Nerwork device interface list : Empty.");
            }
            else
            {
                C_Log.Print("Nerwork device interface list :");
                // Network hardware IDs are matched by substring in the Network rules.
                foreach (Struct_DriverInfo x in DataCenter.PlatformInfo.LANInfo)
                    C_Log.Print(string.Format("  DeviceID : {0}", x.HardwareID));
            }

            // A separator closes each dump so consecutive dumps stay apart in the log.
            C_Log.Print("-----------------------------------------------------------");
        }

        /// <summary>
        /// 判斷功能元件是否支援
        /// </summary>
        /// <param name="Component"></param>
        /// <returns></returns>
        public bool ParseIsSupport(string Component)
        {
            // Each lookup logs its component name first; the nested SupportContent overload then
            // logs its own reasons indented beneath it.
            C_Log.Print("  Parse " + Component + " module :");

            // -1 marks "component not found in DefinePackage"; FindIndex returns it when no entry
            // matches.
            int PackageIndex = -1;
            bool bSupport = false;

            // Component names are matched exactly and case-sensitively; any name other than the
            // two special cases takes the default package lookup.
            switch (Component) {
                // When the registry flag equals 1 the component is reported unsupported without
                // consulting any rules; any other value falls through to the normal package
                // lookup.
                case "Burn Recovery":
                    if (C_Registry.GetKeyIntValue("Component\\SDK", "IsSupportRecovery") == 1)
                        return false;
                    goto default;

                // This component is checked first against a rule set stored encrypted in the
                // registry, then against DefinePackage if that gives no support.
                case "LAN Manager":
                    // Starts from false so that a missing, short or undecodable registry value
                    // leads to the DefinePackage fallback.
                    bSupport = false;
                    string k = C_Registry.GetExternKeyValue(@"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\pelravel\000003ef", "key");
                    // The stored value must be longer than 7 characters because the first 7 are
                    // stripped before decryption; a value of exactly 7 characters or fewer is
                    // ignored.
                    if (!string.IsNullOrWhiteSpace(k) && (k.Length > 7))
                    {
                        // Everything after the first 7 characters is treated as Base64 ciphertext
                        // and decrypted with the shared DataCenter.CryptoKey into a JSON string.
                        k = C_Encrypt.DecryptBase64(k.Remove(0, 7), DataCenter.CryptoKey);
                        // The decrypted JSON is deserialized into a package description whose
                        // Support rule set is evaluated below.
                        PackageDetailV1 PD = EX_JSON.JSONDeSerializer<PackageDetailV1>(k);
                        // A null result skips the registry rule set; if its Support is null, the
                        // SupportContent overload treats that as allow-all and returns true.
                        if (PD != null)
                            bSupport = ParseIsSupport(PD.Support);
                    }

                    // A positive registry verdict returns immediately; otherwise the DefinePackage
                    // rule set gets a second chance, so the registry can add support but never
                    // remove it.
                    if (bSupport)
                        return true;
                    else
                    {
                        // Looks the component up by exact name in the package definitions; the
                        // first matching entry is used if names repeat.
                        PackageIndex = DataCenter.PlatformInfo.PackageData.DefinePackage.FindIndex(x => x.Component.Equals(Component));
                        // With no DefinePackage entry the result stays false.
                        if (PackageIndex > -1)
                            bSupport = ParseIsSupport(DataCenter.PlatformInfo.PackageData.DefinePackage[PackageIndex].Support);
                    }
                    // Returns the DefinePackage verdict, or false when neither source supports the
                    // component.
                    return bSupport;

                // Both the default path and the "Burn Recovery" fall-through end here.
                default:
                    // The first DefinePackage entry whose Component equals the name exactly
                    // supplies the rule set.
                    PackageIndex = DataCenter.PlatformInfo.PackageData.DefinePackage.FindIndex(x => x.Component.Equals(Component));
                    // A found entry's verdict is returned directly; a null Support there means
                    // allow-all and returns true.
                    if (PackageIndex > -1)
                        return ParseIsSupport(DataCenter.PlatformInfo.PackageData.DefinePackage[PackageIndex].Support);
                    // Unknown component names leave the switch and end at the final false.
                    break;
            }

            // Reached only when no package entry names the component.
            return false;
        }

        /// <summary>
        /// 判斷功能元件是否支援
        /// </summary>
        /// <param name="Content"></param>
        /// <param name="CheckVGAFanTool"></param>
        /// <returns></returns>
        public bool ParseIsSupport(SupportContent Content, bool CheckVGAFanTool = false)
        {
            // Exceptions anywhere in the evaluation, such as a malformed hex byte in an ExtHID
            // rule or a USB&Model ID shorter than 8 characters, are caught at the bottom and yield
            // false. Every early "return false" inside this block skips the final log loop, so its
            // collected DebugMessage lines are never printed.
            try
            {
                // Collects one reason per rule that matched, printed together at the end so a
                // component's log block shows every rule that fired.
                List<string> DebugMessage = new List<string>();

                // A missing rule set means the component has no restrictions.
                if (Content == null)
                {
                    // Allow-all is logged here because this path returns before the final log
                    // loop.
                    C_Log.Print("    is allow all support definition.");
                    // Null content always returns true, before any OS, platform or device checks.
                    return true;
                }

                // bMB and bVGA feed ComboSet 1, which needs both a board match and a graphics
                // match.
                bool bMB = false;
                bool bVGA = false;
                bool bSupport = false;
                // bNBModel and bNBDevice feed ComboSet 2, which on NB needs both a model or family
                // match and an NBPanel match.
                bool bNBModel = false;
                bool bNBDevice = false;

                // 判斷定義OS Ver
                if (!string.IsNullOrWhiteSpace(Content.EndOSVersion))
                {
                    // Only the first three slots are compared; a fourth version part is parsed but
                    // ignored.
                    int[] OSVerSet = ToIntVer(Content.EndOSVersion);
                    // A leading 0, which ToIntVer also returns for unparsable strings, disables
                    // the OS cutoff entirely.
                    if (OSVerSet[0] > 0)
                    {
                        // The cutoff is exclusive: EndOSVersion "10.0.22000" rejects OS 10.0.22000
                        // and 10.0.22621 but allows 10.0.19041. A negative version part makes the
                        // Version constructor throw, which the outer catch turns into false.
                        if (new Version((int)DataCenter.PlatformInfo.OS_MajorVersion, (int)DataCenter.PlatformInfo.OS_MinorVersion, (int)DataCenter.PlatformInfo.OS_BuildNumber) >= new Version(OSVerSet[0], OSVerSet[1], OSVerSet[2]))
                            return false;
                    }
                }

                // Shared scratch buffer for the colon-separated device rules below; each rule
                // overwrites it before use.
                string[] ArrBuffer = null;
                // The full rule set, covering CPU, NB, language, platform codes, model lists, NB
                // family and MIA, applies only on base machines; other machines only see the
                // language deny, platform codes 4 and 5 and the device lists.
                if (IsPELRAVELBase == true)
                {
                    // OnlyIntel is a hard gate: non-Intel CPUs are rejected outright, and Intel
                    // CPUs count as supported before any later rule.
                    if (Content.OnlyIntel == 1)
                    {
                        // An Intel CPU makes the component supported unless a later deny rule
                        // clears it.
                        if (DataCenter.PlatformInfo.CPUInfo.IsIntel)
                        {
                            DebugMessage.Add("is Intel.");
                            bSupport = true;
                        }
                        else
                        {
                            // The reason is collected but not printed, since this return precedes
                            // the log loop.
                            DebugMessage.Add("is not Intel.");
                            return false;
                        }
                    }

                    // DenyNB rejects only when the platform type equals NotSupportNB; an ordinary
                    // NB platform passes this check.
                    if (Content.DenyNB == 1)
                    {
                        // Compares against the NotSupportNB value specifically, not against NB.
                        if (DataCenter.PlatformInfo.PlatformType == Enum_Platform.NotSupportNB)
                        {
                            DebugMessage.Add("is not support NB.");
                            return false;
                        }
                    }

                    // FirstOrDefault returns the matching LCID, or 0 when none matches, so a
                    // non-zero result means the display language is listed; a DisplayLCID of 0 can
                    // therefore never trigger this deny.
                    if (Content.DenyLangID != null)
                    {
                        // Any listed LCID equal to the current display LCID rejects the component
                        // immediately.
                        if (Content.DenyLangID.FirstOrDefault(x => x == DataCenter.PlatformInfo.DisplayLCID) != 0)
                        {
                            DebugMessage.Add("is not support LangID.");
                            return false;
                        }
                    }

                    // Check Plaform Support
                    if (Content.Platform != null)
                    {
                        // Each platform code is tested with Contains; the first two tests are
                        // exclusive through else-if, while codes 4, 5 and 7 below are tested
                        // independently and can add to an earlier match.
                        if ((Content.Platform.Contains("1")) && (DataCenter.PlatformInfo.PlatformType == Enum_Platform.NB))
                        {
                            DebugMessage.Add("is support platform [1].");
                            // Code 1 marks support on NB without setting bMB, so ComboSet 1 still
                            // fails unless a board rule sets bMB.
                            bSupport = true;
                        }
                        else if ((Content.Platform.Contains("2")) && (DataCenter.PlatformInfo.PlatformType == Enum_Platform.SPB) || (Content.Platform.Contains("3")) && (DataCenter.PlatformInfo.PlatformType == Enum_Platform.MB) || (Content.Platform.Contains("6")) && (IsMIA))
                        {
                            bMB = true;
                            DebugMessage.Add("is support platform [" + Content.Platform + "].");
                            bSupport = true;
                        }
                        // Code 4 needs the cached MSIVGACard flag, which is true when any graphics
                        // hardware ID ends with "1462".
                        if ((Content.Platform.Contains("4")) && (MSIVGACard))
                        {
                            bVGA = true;
                            DebugMessage.Add("is support platform [4].");
                            bSupport = true;
                        }
                        // Code 5 checks fan-tool support when CheckVGAFanTool is true and general
                        // vendor support otherwise; the log tags these as "[5*]" and "[5]".
                        if (Content.Platform.Contains("5"))
                        {
                            if (CheckVGAFanTool)
                            {
                                if (IsVGASupportTool)
                                {
                                    bVGA = true;
                                    DebugMessage.Add("is support platform [5*].");
                                    bSupport = true;
                                }
                            }
                            else
                            {
                                if (IsVGASupport)
                                {
                                    bVGA = true;
                                    DebugMessage.Add("is support platform [5].");
                                    bSupport = true;
                                }
                            }
                        }
                        // Code 7 applies only on NB and needs the snapshot's AI-engine flag.
                        if ((Content.Platform.Contains("7")) && (DataCenter.PlatformInfo.PlatformType == Enum_Platform.NB))
                        {
                            if (DataCenter.PlatformInfo.IsNB_SupportAIEngine)
                            {
                                DebugMessage.Add("is support platform [7].");
                                bSupport = true;
                            }
                        }
                    }

                    // AllowLangID only adds support; it never removes support found earlier.
                    if (Content.AllowLangID != null)
                    {
                        // Same FirstOrDefault test as the deny list: non-zero means the display
                        // LCID is listed.
                        if (Content.AllowLangID.FirstOrDefault(x => x == DataCenter.PlatformInfo.DisplayLCID) != 0)
                        {
                            DebugMessage.Add("is support LangID [" + string.Join(",", Content.AllowLangID) + "].");
                            bSupport = true;
                        }
                    }

                    // 支援的MKT/Model
                    if (Content.Allow != null)
                    {
                        // NB machines match Allow entries by MKT prefix or "*" family key; other
                        // machines match by substring against MKT, Model or Model PCB.
                        if (DataCenter.PlatformInfo.PlatformType == Enum_Platform.NB)
                        {
                            for (int i = 0; i < Content.Allow.Length; i++)
                            {
                                // An entry starting with "*" must equal the cached "*Model_Family"
                                // key exactly, ignoring case; this match sets bSupport even under
                                // ComboSet 2 and does not stop the loop.
                                if (Content.Allow[i].StartsWith("*") && Content.Allow[i].Equals(Compare_NBModelFamily, StringComparison.OrdinalIgnoreCase))
                                {
                                    bSupport = true;
                                }
                                else if (Compare_MKT.StartsWith(Content.Allow[i], StringComparison.OrdinalIgnoreCase))
                                {
                                    // Logs the matching entry with its ComboSet value.
                                    DebugMessage.Add("is support NB model [" + Content.Allow[i] + "][" + Convert.ToString(Content.ComboSet) + "].");
                                    // ComboSet 2 records the model match in bNBModel for the later
                                    // model-plus-panel check; any other value marks the component
                                    // supported directly.
                                    switch (Content.ComboSet)
                                    {
                                        case 2:
                                            bNBModel = true;
                                            break;
                                        default:
                                            bSupport = true;
                                            break;
                                    }

                                    // Only the first prefix match counts; later Allow entries are
                                    // not examined.
                                    break;
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < Content.Allow.Length; i++)
                            {
                                // Substring matching means entry "B45" matches Model "XB450";
                                // checking Compare_ModelPCB as well lets an entry such as "ABC_2"
                                // target one PCB revision.
                                if ((Compare_MKT.IndexOf(Content.Allow[i], StringComparison.OrdinalIgnoreCase) >= 0) || (Compare_Model.IndexOf(Content.Allow[i], StringComparison.OrdinalIgnoreCase) >= 0) || (Compare_ModelPCB.IndexOf(Content.Allow[i], StringComparison.OrdinalIgnoreCase) >= 0))
                                {
                                    DebugMessage.Add("is support MKT / Model / Model PCB [" + Content.Allow[i] + "].");
                                    // A board-level match sets bMB so ComboSet 1 can combine it
                                    // with a graphics match.
                                    bMB = true;
                                    bSupport = true;
                                    // The first substring hit ends the scan.
                                    break;
                                }
                            }
                        }
                    }

                    // 不支援的MKT / Model
                    if (bSupport)
                    {
                        // Deny rules run only when bSupport is already true; under ComboSet 2 an
                        // NB Allow match only sets bNBModel, so an NB Deny entry can clear
                        // bNBModel only if some earlier rule also set bSupport.
                        if (Content.Deny != null)
                        {
                            if (DataCenter.PlatformInfo.PlatformType == Enum_Platform.NB)
                            {
                                for (int i = 0; i < Content.Deny.Length; i++)
                                {
                                    // NB deny uses the same MKT prefix rule as NB Allow but has no
                                    // "*" family form.
                                    if (Compare_MKT.StartsWith(Content.Deny[i], StringComparison.OrdinalIgnoreCase))
                                    {
                                        DebugMessage.Add("is not support NB model [" + Content.Deny[i] + "][" + Convert.ToString(Content.ComboSet) + "].");
                                        // ComboSet 2 clears only bNBModel; any other value clears
                                        // bSupport.
                                        switch (Content.ComboSet)
                                        {
                                            case 2:
                                                bNBModel = false;
                                                break;
                                            default:
                                                bSupport = false;
                                                break;
                                        }

                                        // Stops at the first matching Deny entry.
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                for (int i = 0; i < Content.Deny.Length; i++)
                                {
                                    // Same three-way substring test as the non-NB Allow list.
                                    if ((Compare_MKT.IndexOf(Content.Deny[i], StringComparison.OrdinalIgnoreCase) >= 0) || (Compare_Model.IndexOf(Content.Deny[i], StringComparison.OrdinalIgnoreCase) >= 0) || (Compare_ModelPCB.IndexOf(Content.Deny[i], StringComparison.OrdinalIgnoreCase) >= 0))
                                    {
                                        // A deny match also clears bMB, so ComboSet 1 fails even
                                        // if a graphics rule still sets bVGA.
                                        bMB = false;
                                        DebugMessage.Add("is not support MKT / Model / Model PCB [" + Content.Deny[i] + "].");
                                        bSupport = false;
                                        // The first substring hit ends the deny scan.
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // For NB only
                    if (DataCenter.PlatformInfo.PlatformType == Enum_Platform.NB)
                    {
                        // 支援的NB Family
                        if (Content.Allow_NBFamily != null)
                        {
                            // Family entries are compared for exact, case-insensitive equality
                            // with the BIOS SystemFamily; unlike Allow, this runs whether or not
                            // bSupport is already set.
                            for (int i = 0; i < Content.Allow_NBFamily.Length; i++)
                            {
                                if (Compare_NBFamily.Equals(Content.Allow_NBFamily[i], StringComparison.OrdinalIgnoreCase))
                                {
                                    // ComboSet 2 records the family match as a model match; other
                                    // values mark the component supported.
                                    switch (Content.ComboSet)
                                    {
                                        case 2:
                                            bNBModel = true;
                                            break;
                                        default:
                                            bSupport = true;
                                            break;
                                    }
                                }
                            }
                        }

                        // 不支援的NB Family
                        if (Content.Deny_NBFamily != null)
                        {
                            // Family deny runs after family allow with no bSupport precondition,
                            // so a family listed in both lists ends up unsupported.
                            for (int i = 0; i < Content.Deny_NBFamily.Length; i++)
                            {
                                if (Compare_NBFamily.Equals(Content.Deny_NBFamily[i], StringComparison.OrdinalIgnoreCase))
                                {
                                    // ComboSet 2 clears bNBModel; other values clear bSupport.
                                    switch (Content.ComboSet)
                                    {
                                        case 2:
                                            bNBModel = false;
                                            break;
                                        default:
                                            bSupport = false;
                                            break;
                                    }
                                }
                            }
                        }
                    }

                    // MIA Only
                    if (IsMIA)
                    {
                        // MIA allow entries use the same substring test against MKT, Model and
                        // Model PCB as the non-NB Allow list.
                        if (Content.AllowMIA != null)
                        {
                            for (int i = 0; i < Content.AllowMIA.Length; i++)
                            {
                                if ((Compare_MKT.IndexOf(Content.AllowMIA[i], StringComparison.OrdinalIgnoreCase) >= 0) || (Compare_Model.IndexOf(Content.AllowMIA[i], StringComparison.OrdinalIgnoreCase) >= 0) || (Compare_ModelPCB.IndexOf(Content.AllowMIA[i], StringComparison.OrdinalIgnoreCase) >= 0))
                                {
                                    // A MIA match counts as a board match for ComboSet 1.
                                    bMB = true;
                                    DebugMessage.Add("is support  MKT / Model / Model PCB [" + Content.AllowMIA[i] + "].");
                                    bSupport = true;
                                    break;
                                }
                            }
                        }

                        // MIA deny entries apply only when something has already set bSupport.
                        if (bSupport)
                        {
                            if (Content.DenyMIA != null)
                            {
                                for (int i = 0; i < Content.DenyMIA.Length; i++)
                                {
                                    if ((Compare_MKT.IndexOf(Content.DenyMIA[i], StringComparison.OrdinalIgnoreCase) >= 0) || (Compare_Model.IndexOf(Content.DenyMIA[i], StringComparison.OrdinalIgnoreCase) >= 0) || (Compare_ModelPCB.IndexOf(Content.DenyMIA[i], StringComparison.OrdinalIgnoreCase) >= 0))
                                    {
                                        // Clearing bMB here makes ComboSet 1 fail as well.
                                        bMB = false;
                                        DebugMessage.Add("is not support  MKT / Model / Model PCB [" + Content.DenyMIA[i] + "].");
                                        bSupport = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Non-base machines still honor the language deny list.
                    if (Content.DenyLangID != null)
                    {
                        // Non-zero means the display LCID appears in DenyLangID.
                        if (Content.DenyLangID.FirstOrDefault(x => x == DataCenter.PlatformInfo.DisplayLCID) != 0)
                        {
                            // The message lists the whole deny list but is not printed, because
                            // the return follows directly.
                            DebugMessage.Add("is not support LangID [" + string.Join(",", Content.DenyLangID) + "].");
                            return false;
                        }
                    }

                    // Check Plaform Support
                    if (Content.Platform != null)
                    {
                        // Only graphics platform codes apply to non-base machines; codes 1, 2, 3,
                        // 6 and 7 are ignored here.
                        if (Content.Platform.Contains("4") && MSIVGACard)
                        {
                            bVGA = true;
                            DebugMessage.Add("is support platform [4].");
                            bSupport = true;
                        }
                        // Code 5 selects fan-tool or general vendor support by the CheckVGAFanTool
                        // argument.
                        if (Content.Platform.Contains("5"))
                        {
                            if (CheckVGAFanTool)
                            {
                                if (IsVGASupportTool)
                                {
                                    bVGA = true;
                                    DebugMessage.Add("is support platform [5*].");
                                    bSupport = true;
                                }
                            }
                            else
                            {
                                if (IsVGASupport)
                                {
                                    bVGA = true;
                                    DebugMessage.Add("is support platform [5].");
                                    bSupport = true;
                                }
                            }
                        }
                    }
                }

                // 支援的裝置列表
                if ((Content.DeviceType != null) && (Content.DeviceID != null))
                {
                    // DeviceType[i] names the matcher for the ID list DeviceID[i]; if the two
                    // arrays differ in length the whole allow-device section is skipped.
                    if (Content.DeviceType.Length == Content.DeviceID.Length)
                    {
                        for (int i = 0; i < Content.DeviceType.Length; i++)
                        {
                            // Type names are matched exactly and case-sensitively; an unknown type
                            // matches nothing.
                            switch (Content.DeviceType[i])
                            {
                                case "Audio":
                                    for (int j = 0; j < Content.DeviceID[i].Length; j++)
                                    {
                                        // Audio IDs match when any audio hardware ID contains
                                        // them, ignoring case.
                                        if (DataCenter.PlatformInfo.AudioInfo.FindIndex(x => x.HardwareID.IndexOf(Content.DeviceID[i][j], StringComparison.OrdinalIgnoreCase) > -1) > -1)
                                        {
                                            DebugMessage.Add("is support audio device [" + Content.DeviceID[i][j] + "].");
                                            bSupport = true;
                                            break;
                                        }
                                    }
                                    // One match per type is enough; the inner loop breaks on the
                                    // first hit.
                                    break;

                                case "HID":
                                    for (int j = 0; j < Content.DeviceID[i].Length; j++)
                                    {
                                        // HID IDs are matched by case-insensitive substring
                                        // against HID hardware IDs.
                                        if (DataCenter.PlatformInfo.HIDInfo.FindIndex(x => x.HardwareID.IndexOf(Content.DeviceID[i][j], StringComparison.OrdinalIgnoreCase) > -1) > -1)
                                        {
                                            DebugMessage.Add("is support HID device [" + Content.DeviceID[i][j] + "].");
                                            bSupport = true;
                                            break;
                                        }
                                    }
                                    break;

                                case "VGA":
                                    for (int j = 0; j < Content.DeviceID[i].Length; j++)
                                    {
                                        // A graphics match also sets bVGA for ComboSet 1.
                                        if (DataCenter.PlatformInfo.VGAInfo.FindIndex(x => x.HardwareID.IndexOf(Content.DeviceID[i][j], StringComparison.OrdinalIgnoreCase) > -1) > -1)
                                        {
                                            bVGA = true;
                                            DebugMessage.Add("is support vga device [" + Content.DeviceID[i][j] + "].");
                                            bSupport = true;
                                            break;
                                        }
                                    }
                                    break;

                                case "Monitor":
                                    for (int j = 0; j < Content.DeviceID[i].Length; j++)
                                    {
                                        // Monitors need an exact, case-insensitive DeviceID match,
                                        // not a substring.
                                        if (DataCenter.PlatformInfo.MonitorInfo.FindIndex(x => x.DeviceID.Equals(Content.DeviceID[i][j], StringComparison.OrdinalIgnoreCase)) > -1)
                                        {
                                            DebugMessage.Add("is support monitor device [" + Content.DeviceID[i][j] + "].");
                                            bSupport = true;
                                            break;
                                        }
                                    }
                                    break;

                                case "NBPanel":
                                    // NBPanel rules count only on NB platforms and are the only
                                    // rules that set bNBDevice, which ComboSet 2 requires.
                                    if (DataCenter.PlatformInfo.PlatformType == Enum_Platform.NB)
                                    {
                                        for (int j = 0; j < Content.DeviceID[i].Length; j++)
                                        {
                                            if (DataCenter.PlatformInfo.MonitorInfo.FindIndex(x => x.DeviceID.Equals(Content.DeviceID[i][j], StringComparison.OrdinalIgnoreCase)) > -1)
                                            {
                                                DebugMessage.Add("is support NB panel  [" + Content.DeviceID[i][j] + "].");
                                                bSupport = true;
                                                bNBDevice = true;
                                                break;
                                            }
                                        }
                                    }
                                    break;

                                case "USBMonitorV2":
                                    for (int j = 0; j < Content.DeviceID[i].Length; j++)
                                    {
                                        // Each entry has the form "monitorID:hidID"; entries
                                        // without exactly one colon are skipped.
                                        ArrBuffer = Content.DeviceID[i][j].Split(':');
                                        if (ArrBuffer.Length == 2)
                                        {
                                            // Both halves must be present: an exact monitor
                                            // DeviceID and a HID whose hardware ID contains the
                                            // second part.
                                            if ((DataCenter.PlatformInfo.MonitorInfo.FindIndex(x => x.DeviceID.Equals(ArrBuffer[0], StringComparison.OrdinalIgnoreCase)) > -1) && (DataCenter.PlatformInfo.HIDInfo.FindIndex(x => x.HardwareID.IndexOf(ArrBuffer[1], StringComparison.OrdinalIgnoreCase) > -1) > -1))
                                            {
                                                DebugMessage.Add("is support PELRAVEL monitor device [" + Content.DeviceID[i][j] + "].");
                                                bSupport = true;
                                                break;
                                            }
                                        }
                                    }
                                    break;

                                case "Disk":
                                    for (int j = 0; j < Content.DeviceID[i].Length; j++)
                                    {
                                        // DISKModels is searched as one string, so any substring
                                        // of it matches, ignoring case.
                                        if (DataCenter.PlatformInfo.DISKModels.IndexOf(Content.DeviceID[i][j], StringComparison.OrdinalIgnoreCase) > -1)
                                        {
                                            DebugMessage.Add("is support disk device [" + Content.DeviceID[i][j] + "].");
                                            bSupport = true;
                                            break;
                                        }
                                    }
                                    break;

                                case "USB&Model":
                                    for (int j = 0; j < Content.DeviceID[i].Length; j++)
                                    {
                                        bool bCheckModel = false;
                                        // Entry form is "VVVVPPPP_Model" or "VVVVPPPP_Model_PCB";
                                        // the first 8 characters become "VID_VVVV&PID_PPPP", so
                                        // "0A1B2C3D_M1" looks for "VID_0A1B&PID_2C3D". A first
                                        // part shorter than 8 characters throws, and the outer
                                        // catch returns false.
                                        string[] ArrStr = Content.DeviceID[i][j].Split('_');
                                        ArrStr[0] = "VID_" + ArrStr[0].Substring(0, 4) + "&PID_" + ArrStr[0].Substring(4, 4);
                                        // With three parts both PCB_Ver and Model must equal the
                                        // entry exactly and case-sensitively; with one part
                                        // bCheckModel stays false, so the entry never matches.
                                        if (ArrStr.Length > 2)
                                            bCheckModel = DataCenter.PlatformInfo.PCB_Ver.Equals(ArrStr[2]) && DataCenter.PlatformInfo.Model.Equals(ArrStr[1]);
                                        else if (ArrStr.Length > 1)
                                            bCheckModel = DataCenter.PlatformInfo.Model.Equals(ArrStr[1]);

                                        // The model check must pass and some HID hardware ID must
                                        // contain the rebuilt VID/PID string, ignoring case.
                                        if (bCheckModel && (DataCenter.PlatformInfo.HIDInfo.FindIndex(x => x.HardwareID.IndexOf(ArrStr[0], StringComparison.OrdinalIgnoreCase) > -1) > -1))
                                        {
                                            DebugMessage.Add("is support USB & Model [" + Content.DeviceID[i][j] + "].");
                                            bSupport = true;
                                            break;
                                        }
                                    }
                                    break;

                                case "Router":
                                    // The router list is read from the registry on each evaluation
                                    // as a comma-separated string and compared by exact,
                                    // case-sensitive equality with each rule entry.
                                    string[] ArrRouterName = C_Registry.GetKeyValue("Component\\SDK", "IsSupport_Router").Split(',');
                                    for (int j = 0; j < Content.DeviceID[i].Length; j++)
                                    {
                                        for (int k = 0; k < ArrRouterName.Length; k++)
                                        {
                                            if (Content.DeviceID[i][j].Equals(ArrRouterName[k]))
                                            {
                                                DebugMessage.Add("is support router device [" + Content.DeviceID[i][j] + "].");
                                                bSupport = true;
                                                break;
                                            }
                                        }
                                        // The inner break only leaves the name loop; this second
                                        // check also leaves the entry loop once a router has
                                        // matched.
                                        if (bSupport)
                                            break;
                                    }
                                    break;

                                case "ExtHIDV1":
                                    for (int j = 0; j < Content.DeviceID[i].Length; j++)
                                    {
                                        // Entry form is "path:HH:MM" with hex bytes; V1 needs all
                                        // three parts but compares only the path substring and
                                        // firmware high byte, leaving the third part unchecked.
                                        ArrBuffer = Content.DeviceID[i][j].Split(':');
                                        if (ArrBuffer.Length == 3)
                                        {
                                            if (DataCenter.PlatformInfo.HIDInfo_Ext.FindIndex(x =>
                                            (x.DevicePath.IndexOf(ArrBuffer[0], StringComparison.OrdinalIgnoreCase) > -1) &&
                                            (x.FW_HighVersion == Convert.ToByte(ArrBuffer[1], 16))) > -1)
                                            {
                                                DebugMessage.Add("is support ExtHID device [" + Content.DeviceID[i][j] + "].");
                                                bSupport = true;
                                                break;
                                            }
                                        }
                                    }
                                    break;

                                case "ExtHIDV2":
                                    for (int j = 0; j < Content.DeviceID[i].Length; j++)
                                    {
                                        // V2 uses the same "path:HH:MM" form as V1 and adds the
                                        // model index to the match.
                                        ArrBuffer = Content.DeviceID[i][j].Split(':');
                                        if (ArrBuffer.Length == 3)
                                        {
                                            if (DataCenter.PlatformInfo.HIDInfo_Ext.FindIndex(x =>
                                            (x.DevicePath.IndexOf(ArrBuffer[0], StringComparison.OrdinalIgnoreCase) > -1) &&
                                            (x.FW_HighVersion == Convert.ToByte(ArrBuffer[1], 16)) &&
                                            (x.ModelIndex == Convert.ToByte(ArrBuffer[2], 16))) > -1)
                                            {
                                                DebugMessage.Add("is support ExtHID device [" + Content.DeviceID[i][j] + "].");
                                                bSupport = true;
                                                break;
                                            }
                                        }
                                    }
                                    break;

                                case "Network":
                                    for (int j = 0; j < Content.DeviceID[i].Length; j++)
                                    {
                                        // Network IDs match by case-insensitive substring against
                                        // LAN hardware IDs.
                                        if (DataCenter.PlatformInfo.LANInfo.FindIndex(x => x.HardwareID.IndexOf(Content.DeviceID[i][j], StringComparison.OrdinalIgnoreCase) > -1) > -1)
                                        {
                                            DebugMessage.Add("is support Network device [" + Content.DeviceID[i][j] + "].");
                                            bSupport = true;
                                            break;
                                        }
                                    }
                                    break;

                                default:
                                    break;
                            }

                            // With ComboSet 0, once anything has set bSupport, including rules
                            // before this section, no further device types are scanned; other
                            // ComboSet values scan every type so bVGA and bNBDevice can still be
                            // set.
                            if (bSupport && Content.ComboSet == 0)
                                break;
                        }
                    }
                }

                // 不支援的裝置
                if ((Content.DenyDeviceType != null) && (Content.DenyDeviceID != null))
                {
                    // The deny-device section runs regardless of bSupport, and its lists must be
                    // the same length or the section is skipped.
                    if (Content.DenyDeviceType.Length == Content.DenyDeviceID.Length)
                    {
                        for (int i = 0; i < Content.DenyDeviceType.Length; i++)
                        {
                            // Any match in this section returns false at once and overrides every
                            // allow rule and ComboSet result.
                            switch (Content.DenyDeviceType[i])
                            {
                                case "Audio":
                                    for (int j = 0; j < Content.DenyDeviceID[i].Length; j++)
                                    {
                                        // Same substring test as the audio allow rule, but a hit
                                        // rejects the component.
                                        if (DataCenter.PlatformInfo.AudioInfo.FindIndex(x => x.HardwareID.IndexOf(Content.DenyDeviceID[i][j], StringComparison.OrdinalIgnoreCase) > -1) > -1)
                                        {
                                            DebugMessage.Add("is not support audio device [" + Content.DenyDeviceID[i][j] + "].");
                                            return false;
                                        }
                                    }
                                    break;

                                case "HID":
                                    for (int j = 0; j < Content.DenyDeviceID[i].Length; j++)
                                    {
                                        // A HID hardware ID containing the entry rejects the
                                        // component.
                                        if (DataCenter.PlatformInfo.HIDInfo.FindIndex(x => x.HardwareID.IndexOf(Content.DenyDeviceID[i][j], StringComparison.OrdinalIgnoreCase) > -1) > -1)
                                        {
                                            DebugMessage.Add("is not support HID device [" + Content.DenyDeviceID[i][j] + "].");
                                            return false;
                                        }
                                    }
                                    break;

                                case "VGA":
                                    for (int j = 0; j < Content.DenyDeviceID[i].Length; j++)
                                    {
                                        // A graphics ID match rejects the component outright.
                                        if (DataCenter.PlatformInfo.VGAInfo.FindIndex(x => x.HardwareID.IndexOf(Content.DenyDeviceID[i][j], StringComparison.OrdinalIgnoreCase) > -1) > -1)
                                        {
                                            bVGA = false;
                                            DebugMessage.Add("is not support vga device [" + Content.DenyDeviceID[i][j] + "].");
                                            return false;
                                        }
                                    }
                                    break;

                                case "Monitor":
                                    for (int j = 0; j < Content.DenyDeviceID[i].Length; j++)
                                    {
                                        // An exact, case-insensitive monitor DeviceID match
                                        // rejects the component.
                                        if (DataCenter.PlatformInfo.MonitorInfo.FindIndex(x => x.DeviceID.Equals(Content.DenyDeviceID[i][j], StringComparison.OrdinalIgnoreCase)) > -1)
                                        {
                                            DebugMessage.Add("is not support monitor device [" + Content.DenyDeviceID[i][j] + "].");
                                            return false;
                                        }
                                    }
                                    break;

                                case "NBPanel":
                                    // The NBPanel deny applies only on NB platforms.
                                    if (DataCenter.PlatformInfo.PlatformType == Enum_Platform.NB)
                                    {
                                        for (int j = 0; j < Content.DenyDeviceID[i].Length; j++)
                                        {
                                            if (DataCenter.PlatformInfo.MonitorInfo.FindIndex(x => x.DeviceID.Equals(Content.DenyDeviceID[i][j], StringComparison.OrdinalIgnoreCase)) > -1)
                                            {
                                                DebugMessage.Add("is not support NB panel [" + Content.DenyDeviceID[i][j] + "].");
                                                return false;
                                            }
                                        }
                                    }
                                    break;

                                case "USBMonitorV2":
                                    for (int j = 0; j < Content.DenyDeviceID[i].Length; j++)
                                    {
                                        // Uses the same "monitorID:hidID" form as the allow rule;
                                        // both halves must be found to reject.
                                        ArrBuffer = Content.DenyDeviceID[i][j].Split(':');
                                        if (ArrBuffer.Length == 2)
                                        {
                                            if ((DataCenter.PlatformInfo.MonitorInfo.FindIndex(x => x.DeviceID.Equals(ArrBuffer[0], StringComparison.OrdinalIgnoreCase)) > -1) && (DataCenter.PlatformInfo.HIDInfo.FindIndex(x => x.HardwareID.IndexOf(ArrBuffer[1], StringComparison.OrdinalIgnoreCase) > -1) > -1))
                                            {
                                                DebugMessage.Add("is not support monitor device [" + Content.DenyDeviceID[i][j] + "].");
                                                return false;
                                            }
                                        }
                                    }
                                    break;

                                case "Disk":
                                    for (int j = 0; j < Content.DenyDeviceID[i].Length; j++)
                                    {
                                        // Substring hit in the combined disk model string rejects
                                        // the component.
                                        if (DataCenter.PlatformInfo.DISKModels.IndexOf(Content.DenyDeviceID[i][j], StringComparison.OrdinalIgnoreCase) > -1)
                                        {
                                            DebugMessage.Add("is not support disk device [" + Content.DenyDeviceID[i][j] + "].");
                                            return false;
                                        }
                                    }
                                    break;

                                case "USB&Model":
                                    for (int j = 0; j < Content.DenyDeviceID[i].Length; j++)
                                    {
                                        bool bCheckModel = false;
                                        string[] ArrStr = Content.DenyDeviceID[i][j].Split('_');
                                        // Same rebuild as the allow rule, from "VVVVPPPP" to
                                        // "VID_VVVV&PID_PPPP"; short IDs throw into the outer
                                        // catch.
                                        ArrStr[0] = "VID_" + ArrStr[0].Substring(0, 4) + "&PID_" + ArrStr[0].Substring(4, 4);
                                        if (ArrStr.Length > 2)
                                            bCheckModel = DataCenter.PlatformInfo.PCB_Ver.Equals(ArrStr[2]) && DataCenter.PlatformInfo.Model.Equals(ArrStr[1]);
                                        else if (ArrStr.Length > 1)
                                            bCheckModel = DataCenter.PlatformInfo.Model.Equals(ArrStr[1]);

                                        // Rejects when the model or PCB check passes and a HID
                                        // carries the rebuilt VID/PID.
                                        if (bCheckModel && (DataCenter.PlatformInfo.HIDInfo.FindIndex(x => x.HardwareID.IndexOf(ArrStr[0], StringComparison.OrdinalIgnoreCase) > -1) > -1))
                                        {
                                            DebugMessage.Add("is not support USB & Model [" + Content.DenyDeviceID[i][j] + "].");
                                            return false;
                                        }
                                    }
                                    break;

                                case "Router":
                                    // The registry router list is re-read here for the deny check.
                                    string[] ArrRouterName = C_Registry.GetKeyValue("Component\\SDK", "IsSupport_Router").Split(',');
                                    for (int j = 0; j < Content.DenyDeviceID[i].Length; j++)
                                    {
                                        for (int k = 0; k < ArrRouterName.Length; k++)
                                        {
                                            // An exact, case-sensitive name match rejects the
                                            // component.
                                            if (Content.DenyDeviceID[i][j].Equals(ArrRouterName[k]))
                                            {
                                                DebugMessage.Add("is not support router device [" + Content.DenyDeviceID[i][j] + "].");
                                                return false;
                                            }
                                        }
                                    }
                                    break;

                                case "ExtHIDV1":
                                    for (int j = 0; j < Content.DenyDeviceID[i].Length; j++)
                                    {
                                        // V1 deny compares path substring and firmware high byte
                                        // only.
                                        ArrBuffer = Content.DenyDeviceID[i][j].Split(':');
                                        if (ArrBuffer.Length == 3)
                                        {
                                            if (DataCenter.PlatformInfo.HIDInfo_Ext.FindIndex(x =>
                                            (x.DevicePath.IndexOf(ArrBuffer[0], StringComparison.OrdinalIgnoreCase) > -1) &&
                                            (x.FW_HighVersion == Convert.ToByte(ArrBuffer[1], 16))) > -1)
                                            {
                                                DebugMessage.Add("is not support monitor device [" + Content.DenyDeviceID[i][j] + "].");
                                                return false;
                                            }
                                        }
                                    }
                                    break;

                                case "ExtHIDV2":
                                    for (int j = 0; j < Content.DenyDeviceID[i].Length; j++)
                                    {
                                        ArrBuffer = Content.DenyDeviceID[i][j].Split(':');
                                        // V2 deny also requires the model index byte to match.
                                        if (ArrBuffer.Length == 3)
                                        {
                                            if (DataCenter.PlatformInfo.HIDInfo_Ext.FindIndex(x =>
                                            (x.DevicePath.IndexOf(ArrBuffer[0], StringComparison.OrdinalIgnoreCase) > -1) &&
                                            (x.FW_HighVersion == Convert.ToByte(ArrBuffer[1], 16)) &&
                                            (x.ModelIndex == Convert.ToByte(ArrBuffer[2], 16))) > -1)
                                            {
                                                DebugMessage.Add("is not support monitor device [" + Content.DenyDeviceID[i][j] + "].");
                                                return false;
                                            }
                                        }
                                    }
                                    break;

                                case "Network":
                                    for (int j = 0; j < Content.DenyDeviceID[i].Length; j++)
                                    {
                                        // A LAN hardware ID containing the entry rejects the
                                        // component.
                                        if (DataCenter.PlatformInfo.LANInfo.FindIndex(x => x.HardwareID.IndexOf(Content.DenyDeviceID[i][j], StringComparison.OrdinalIgnoreCase) > -1) > -1)
                                        {
                                            DebugMessage.Add("is not support Network device [" + Content.DenyDeviceID[i][j] + "].");
                                            return false;
                                        }
                                    }
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                }

                // 裝置是否支援判斷
                switch (Content.ComboSet)
                {
                    // ComboSet 1 replaces the accumulated bSupport: the result is true only if
                    // both a board rule (platform codes 2, 3 or 6, Allow or AllowMIA on non-NB)
                    // and a graphics rule (codes 4 or 5, or a VGA device) matched.
                    case 1:
                        if (bMB && bVGA)
                        {
                            DebugMessage.Add("is support MB and Graphics card.");
                            bSupport = true;
                        }
                        else
                        {
                            if (!bMB)
                                DebugMessage.Add("is not support MB.");
                            if (!bVGA)
                                DebugMessage.Add("is not support Graphics card.");
                            // Failing either half clears support even if other rules had set
                            // bSupport.
                            bSupport = false;
                        }
                        break;

                    // ComboSet 2 decides only on NB, requiring both a model or family match and an
                    // NBPanel match; on other platforms bSupport is left as accumulated.
                    case 2:
                        if (DataCenter.PlatformInfo.PlatformType == Enum_Platform.NB)
                        {
                            // For example, an MKT prefix hit plus a listed panel yields true,
                            // while the prefix hit alone yields false.
                            if (bNBModel && bNBDevice)
                            {
                                DebugMessage.Add("is support NB model and panel.");
                                bSupport = true;
                            }
                            else
                            {
                                if (!bNBModel)
                                    DebugMessage.Add("is not support NB model.");
                                if (!bNBDevice)
                                    DebugMessage.Add("is not support NB panel.");
                                bSupport = false;
                            }
                        }
                        // ComboSet 0 and any other value keep bSupport from the rules above.
                        break;
                }

                // 印出
                if (DebugMessage.Count == 0)
                {
                    // No collected reasons means no rule matched, and bSupport is usually false
                    // here, though a non-NB "*" family match or a silent family rule can still
                    // have set it.
                    C_Log.Print("    is not match support data.");
                }
                else
                {
                    // Each reason is indented under the component name logged by the caller.
                    foreach (string Str in DebugMessage)
                        C_Log.Print("    " + Str);
                }

                // Returns the combined verdict after all allow, deny and combination rules.
                return bSupport;
            }
            catch (Exception e)
            {
                // Any exception, such as a malformed hex byte, a short USB ID or a null field, is
                // logged with its message and treated as unsupported.
                C_Log.Print("    is error : " + e.Message);
                // Errors always count as unsupported, never as allow-all.
                return false;
            }
        }
    }
}
