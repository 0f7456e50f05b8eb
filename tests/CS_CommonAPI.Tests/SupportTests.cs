/*
 * Exercises EX_Support.ParseIsSupport on hand-built platforms: a board (MB), a laptop made from it
 * (NB), and the board holding one device of each kind (Devices). Parse builds a fresh EX_Support
 * for each call. Rules that depend on the registry are set with TestRegistry inside a using block
 * and are gone after it.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace CS_CommonAPI.Tests
{
    public class SupportTests
    {
        /// <summary>
        /// The board's PCB_Ver 2.0, OS build 22631 and DisplayLCID 1041 are the values that the
        /// board-version, OS and language cases compare against.
        /// </summary>
        static Struct_PlatformInfo MB() => new Struct_PlatformInfo
        {
            Manufacturer = "PELRAVEL",
            MKT = "MAG B550 TOMAHAWK",
            Model = "MS-7C91",
            PCB_Ver = "2.0",
            PlatformType = Enum_Platform.MB,
            DISKModels = "",
            OS_MajorVersion = 10,
            OS_BuildNumber = 22631,
            DisplayLCID = 1041,
            PackageData = new PackageDataV1 { DefinePackage = [] }
        };

        static Struct_PlatformInfo NB()
        {
            Struct_PlatformInfo P = MB();
            P.MKT = "Stealth 16 AI Studio A1VHG";
            P.Model = "MS-15F1";
            P.PlatformType = Enum_Platform.NB;
            P.MonitorInfo.Add(new Struct_MonitorInfo { DeviceID = "AUO41A3" });
            return P;
        }

        /// <summary>
        /// One entry per device list for the device table below; the HID's VID_0DB0 and PID_543D
        /// with this model and PCB give the USB&amp;Model ID 0DB0543D_MS-7C91_2.0.
        /// </summary>
        static Struct_PlatformInfo Devices()
        {
            Struct_PlatformInfo P = MB();
            P.DISKModels = "Samsung SSD 980 PRO";
            P.AudioInfo.Add(new Struct_DriverInfo { HardwareID = @"HDAUDIO\FUNC_01&VEN_10EC&DEV_1220" });
            P.HIDInfo.Add(new Struct_DriverInfo { HardwareID = @"USB\VID_0DB0&PID_543D&REV_0001" });
            P.VGAInfo.Add(new Struct_VGAInfo { HardwareID = @"PCI\VEN_1002&DEV_73BF&SUBSYS_0E3A1458" });
            P.MonitorInfo.Add(new Struct_MonitorInfo { DeviceID = "MSI3CA9" });
            P.HIDInfo_Ext.Add(new Struct_Ext_HIDInfo_V1 { DevicePath = @"\\?\HID#VID_1462&PID_7D91", FW_HighVersion = 0x2A, ModelIndex = 0x03 });
            P.LANInfo.Add(new Struct_DriverInfo { HardwareID = @"PCI\VEN_8086&DEV_15F3" });
            return P;
        }

        static bool Parse(Struct_PlatformInfo P, SupportContent C, bool CheckVGAFanTool = false) => new EX_Support(P).ParseIsSupport(C, CheckVGAFanTool);

        static PackageDetailV1 Package(string Component, SupportContent Support) => new PackageDetailV1 { Component = Component, Support = Support };

        [Fact]
        public void ExampleFilesGiveEachComponentsAnswer()
        {
            string Dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "example");
            Struct_PlatformInfo P = EX_JSON.JSONDeSerializer<Struct_PlatformInfo>(File.ReadAllText(Path.Combine(Dir, "platform.json")));
            P.PackageData = EX_JSON.JSONDeSerializer<PackageDataV1>(File.ReadAllText(Path.Combine(Dir, "packages.json")));
            EX_Support Support = new EX_Support(P);

            // The expected array fixes example/packages.json at four components, of which only the
            // first two are supported on the platform read from example/platform.json.
            Assert.Equal(new[] { true, true, false, false }, P.PackageData.DefinePackage.Select(x => Support.ParseIsSupport(x.Component)));
        }

        [Fact]
        public void MbAllowAndDenyByMktModelAndModelPcb()
        {
            // On a board an Allow entry may match anywhere in MKT, as B550 TOMAHAWK does, or match
            // the model in any case; one matching entry is enough.
            Assert.True(Parse(MB(), new SupportContent { Allow = ["B550 TOMAHAWK"] }));
            Assert.True(Parse(MB(), new SupportContent { Allow = ["X670", "ms-7c91"] }));
            // Model_PCB entries: MS-7C91_2 matches PCB 2.0, while MS-7C91_1 does not.
            Assert.True(Parse(MB(), new SupportContent { Allow = ["MS-7C91_2"] }));
            Assert.False(Parse(MB(), new SupportContent { Allow = ["MS-7C91_1"] }));
            // A matching Deny refuses even when Allow matches, and Deny compares without case; a
            // Deny that misses leaves the platform code to decide.
            Assert.False(Parse(MB(), new SupportContent { Allow = ["B550"], Deny = ["MS-7C91_2"] }));
            Assert.False(Parse(MB(), new SupportContent { Platform = "3", Deny = ["tomahawk"] }));
            Assert.True(Parse(MB(), new SupportContent { Platform = "3", Deny = ["MS-7C91_1"] }));
        }

        [Fact]
        public void NbModelMatchesByMktStartAndComboSet2NeedsModelAndPanel()
        {
            // With ComboSet 2 the model in Allow and the panel in DeviceID must both match, and
            // Deny still refuses.
            SupportContent Combo(string Model, string Panel, string[] Deny = null) => new SupportContent
            {
                Platform = "1", ComboSet = 2, Allow = [Model], Deny = Deny, DeviceType = ["NBPanel"], DeviceID = [[Panel]]
            };

            Assert.True(Parse(NB(), Combo("Stealth 16", "auo41a3")));
            Assert.False(Parse(NB(), Combo("Stealth 16", "BOE0B8A")));
            Assert.False(Parse(NB(), Combo("Raider", "AUO41A3")));
            Assert.False(Parse(NB(), Combo("Stealth 16", "AUO41A3", ["Stealth 16 AI"])));

            // Without ComboSet, NB Allow entries must match the start of MKT, in any case: "16
            // AI", found only inside it, fails, and a longer Deny prefix beats a shorter Allow
            // prefix.
            Assert.True(Parse(NB(), new SupportContent { Allow = ["stealth 16"] }));
            Assert.False(Parse(NB(), new SupportContent { Allow = ["16 AI"] }));
            Assert.False(Parse(NB(), new SupportContent { Allow = ["Stealth"], Deny = ["Stealth 16"] }));
        }

        [Fact]
        public void NbFamilyComesFromTheBiosRegistry()
        {
            // Family lists compare with the BIOS SystemFamily value in any case, and a *-prefixed
            // Allow entry matches model and family joined as MS-15F1_Stealth; a board fails the
            // family list, as does the laptop once the value is removed.
            using (new TestRegistry(@"HARDWARE\DESCRIPTION\System\BIOS", "SystemFamily", "Stealth"))
            {
                Assert.True(Parse(NB(), new SupportContent { Allow_NBFamily = ["STEALTH"] }));
                Assert.False(Parse(NB(), new SupportContent { Platform = "1", Deny_NBFamily = ["Stealth"] }));
                Assert.True(Parse(NB(), new SupportContent { Allow = ["*MS-15F1_Stealth"] }));
                Assert.False(Parse(MB(), new SupportContent { Allow_NBFamily = ["Stealth"] }));
            }
            Assert.False(Parse(NB(), new SupportContent { Allow_NBFamily = ["Stealth"] }));
        }

        [Fact]
        public void PlatformCodesFollowThePlatformAndTheGraphicsCards()
        {
            // As tested, code 1 is NB, 2 SPB, 3 MB and 7 an NB with IsNB_SupportAIEngine; 6 fails
            // on a plain board but passes on MIA.
            Struct_PlatformInfo Spb = MB();
            Spb.PlatformType = Enum_Platform.SPB;
            Assert.True(Parse(NB(), new SupportContent { Platform = "1" }));
            Assert.False(Parse(MB(), new SupportContent { Platform = "1" }));
            Assert.True(Parse(Spb, new SupportContent { Platform = "2" }));
            Assert.False(Parse(MB(), new SupportContent { Platform = "2" }));
            Assert.True(Parse(MB(), new SupportContent { Platform = "3" }));
            Assert.False(Parse(MB(), new SupportContent { Platform = "6" }));

            // Codes 4 and 5 fail without graphics and pass once a VGA entry and a card setting
            // exist; with the fan-tool flag, 5 also needs a setting with bSupportFANTool, which
            // the second one supplies. "34" with ComboSet 1 fails on the plain board though code 3
            // holds, so both codes must hold.
            Struct_PlatformInfo Vga = MB();
            Assert.False(Parse(Vga, new SupportContent { Platform = "4" }));
            Assert.False(Parse(Vga, new SupportContent { Platform = "5" }));
            Assert.False(Parse(Vga, new SupportContent { Platform = "34", ComboSet = 1 }));
            Vga.VGAInfo.Add(new Struct_VGAInfo { HardwareID = @"PCI\VEN_10DE&DEV_2484&SUBSYS_39031462" });
            Vga.Graphics_CardSettings.Add(new Class_CardSettings());
            Assert.True(Parse(Vga, new SupportContent { Platform = "4" }));
            Assert.True(Parse(Vga, new SupportContent { Platform = "5" }));
            Assert.False(Parse(Vga, new SupportContent { Platform = "5" }, true));
            Assert.True(Parse(Vga, new SupportContent { Platform = "34", ComboSet = 1 }));
            Vga.Graphics_CardSettings.Add(new Class_CardSettings { bSupportFANTool = true });
            Assert.True(Parse(Vga, new SupportContent { Platform = "5" }, true));

            Struct_PlatformInfo Ai = NB();
            Assert.False(Parse(Ai, new SupportContent { Platform = "7" }));
            Ai.IsNB_SupportAIEngine = true;
            Assert.True(Parse(Ai, new SupportContent { Platform = "7" }));

            Struct_PlatformInfo NotSupportNB = NB();
            NotSupportNB.PlatformType = Enum_Platform.NotSupportNB;
            // NotSupportNB still matches Allow lists unless DenyNB is 1.
            Assert.True(Parse(NotSupportNB, new SupportContent { Allow = ["Stealth"] }));
            Assert.False(Parse(NotSupportNB, new SupportContent { DenyNB = 1, Allow = ["Stealth"] }));
        }

        [Fact]
        public void DeviceListsMatchByTypeAndDenyListsRefuse()
        {
            // Each row pairs a device type with an ID that is part of what Devices() holds,
            // compared in any case; composite IDs join their parts with ':' or '_'. ExtHIDV1
            // passes with FF in the last field although ModelIndex is 03, while ExtHIDV2 needs 03,
            // as the 04 case below shows.
            string[][] Cases =
            [
                ["Audio", "ven_10ec&dev_1220"],
                ["HID", "VID_0DB0&PID_543D"],
                ["VGA", "VEN_1002&DEV_73BF"],
                ["Monitor", "msi3ca9"],
                ["USBMonitorV2", "MSI3CA9:VID_0DB0"],
                ["Disk", "980 PRO"],
                ["USB&Model", "0DB0543D_MS-7C91_2.0"],
                ["ExtHIDV1", "VID_1462&PID_7D91:2A:FF"],
                ["ExtHIDV2", "VID_1462&PID_7D91:2A:03"],
                ["Network", "DEV_15F3"],
                ["Router", "RT-AX88U"]
            ];

            // Router IDs come from this comma-separated registry value rather than from the
            // platform, which is why Router is skipped on the plain board and fails once the value
            // is gone.
            using (new TestRegistry(TestRegistry.Product + @"Component\SDK", "IsSupport_Router", "GT-AXE11000,RT-AX88U"))
            {
                foreach (string[] Case in Cases)
                {
                    // Each row must pass as an allow, refuse as a deny even though Platform 3
                    // alone passes here, and fail on the plain board.
                    Assert.True(Parse(Devices(), new SupportContent { DeviceType = [Case[0]], DeviceID = [[Case[1]]] }), Case[0]);
                    Assert.False(Parse(Devices(), new SupportContent { Platform = "3", DenyDeviceType = [Case[0]], DenyDeviceID = [[Case[1]]] }), Case[0]);
                    if (Case[0] != "Router")
                        Assert.False(Parse(MB(), new SupportContent { DeviceType = [Case[0]], DeviceID = [[Case[1]]] }), Case[0]);
                }
            }

            Assert.False(Parse(Devices(), new SupportContent { DeviceType = ["Router"], DeviceID = [["RT-AX88U"]] }));
            Assert.False(Parse(Devices(), new SupportContent { DeviceType = ["ExtHIDV2"], DeviceID = [["VID_1462&PID_7D91:2A:04"]] }));
            Assert.False(Parse(Devices(), new SupportContent { DeviceType = ["USB&Model"], DeviceID = [["0DB0543D_MS-7C91_1.0"]] }));
        }

        [Fact]
        public void ComboSetsCheckEveryDeviceTypeAndKeepDenials()
        {
            // The audio ID DEV_0000 matches no audio device, yet this ComboSet 1 content passes;
            // each deny pair, set in turn on the same object, makes it fail.
            SupportContent Combo = new SupportContent { Platform = "3", ComboSet = 1, DeviceType = ["Audio", "VGA"], DeviceID = [["DEV_0000"], ["VEN_1002&DEV_73BF"]] };
            Assert.True(Parse(Devices(), Combo));

            foreach (string[] Deny in new[] { new[] { "ExtHIDV1", "VID_1462&PID_7D91:2A:FF" }, new[] { "ExtHIDV2", "VID_1462&PID_7D91:2A:03" }, new[] { "Network", "DEV_15F3" } })
            {
                Combo.DenyDeviceType = [Deny[0]];
                Combo.DenyDeviceID = [[Deny[1]]];
                Assert.False(Parse(Devices(), Combo), Deny[0]);
            }
        }

        [Fact]
        public void OsVersionCpuAndLanguageRules()
        {
            Struct_PlatformInfo P = MB();
            // EndOSVersion is compared with major version 10, build 22631: 10.0.22000 and 6.2.9200
            // are older and fail, while 10.0.26100 passes.
            Assert.False(Parse(P, new SupportContent { Platform = "3", EndOSVersion = "10.0.22000" }));
            Assert.True(Parse(P, new SupportContent { Platform = "3", EndOSVersion = "10.0.26100" }));
            Assert.False(Parse(P, new SupportContent { Platform = "3", EndOSVersion = "6.2.9200" }));

            // OnlyIntel 1 refuses until CPUInfo.IsIntel is set.
            Assert.False(Parse(P, new SupportContent { Platform = "3", OnlyIntel = 1 }));
            P.CPUInfo.IsIntel = true;
            Assert.True(Parse(P, new SupportContent { OnlyIntel = 1 }));

            // Language lists compare with DisplayLCID 1041: an Allow list must hold it, and a Deny
            // list that holds it refuses.
            Assert.True(Parse(P, new SupportContent { AllowLangID = [1033, 1041] }));
            Assert.False(Parse(P, new SupportContent { AllowLangID = [1033] }));
            Assert.False(Parse(P, new SupportContent { Platform = "3", DenyLangID = [1041] }));
            Assert.True(Parse(P, new SupportContent { Platform = "3", DenyLangID = [1033] }));
        }

        [Fact]
        public void MiaListsApplyOnlyOnMia()
        {
            // MIA lists and code 6 count only while the BaseInfo IsMIA registry value is 1;
            // DenyMIA uses the Model_PCB form.
            SupportContent Allow = new SupportContent { AllowMIA = ["B550"] };
            Assert.False(Parse(MB(), Allow));

            using (new TestRegistry(TestRegistry.Product + "BaseInfo", "IsMIA", 1))
            {
                Assert.True(Parse(MB(), Allow));
                Assert.False(Parse(MB(), new SupportContent { AllowMIA = ["B550"], DenyMIA = ["MS-7C91_2"] }));
                Assert.True(Parse(MB(), new SupportContent { Platform = "6" }));
            }
        }

        [Fact]
        public void NonBaseMachinesOnlyMatchGraphicsAndDevices()
        {
            // With an empty Manufacturer the board rules fail, yet graphics code 4 still passes
            // and a language denial still refuses.
            Struct_PlatformInfo P = MB();
            P.Manufacturer = "";
            Assert.False(Parse(P, new SupportContent { Platform = "3", Allow = ["B550"] }));

            P.VGAInfo.Add(new Struct_VGAInfo { HardwareID = @"PCI\VEN_10DE&DEV_2484&SUBSYS_39031462" });
            Assert.True(Parse(P, new SupportContent { Platform = "4" }));
            Assert.False(Parse(P, new SupportContent { Platform = "4", DenyLangID = [1041] }));
        }

        [Fact]
        public void ComponentsAreJudgedByTheirDefinition()
        {
            Struct_PlatformInfo P = MB();
            // A null Support means supported; a component missing from the list is unsupported.
            P.PackageData.DefinePackage.Add(Package("Any", null));
            P.PackageData.DefinePackage.Add(Package("NB Only", new SupportContent { Platform = "1" }));
            P.PackageData.DefinePackage.Add(Package("Burn Recovery", null));
            EX_Support Support = new EX_Support(P);

            Assert.True(Support.ParseIsSupport("Any"));
            Assert.False(Support.ParseIsSupport("NB Only"));
            Assert.False(Support.ParseIsSupport("Unknown"));
            Assert.True(Support.ParseIsSupport("Burn Recovery"));
            // The same EX_Support refuses Burn Recovery while IsSupportRecovery is 1, so that
            // value is read on each call.
            using (new TestRegistry(TestRegistry.Product + @"Component\SDK", "IsSupportRecovery", 1))
                Assert.False(Support.ParseIsSupport("Burn Recovery"));
        }

        [Fact]
        public void LanManagerReadsTheEncryptedRegistryDetail()
        {
            Struct_PlatformInfo P = MB();
            // The package's own rule, NB only, refuses on this board; while the Uninstall key
            // holds a detail serialized and encrypted with DataCenter.CryptoKey, that detail's
            // Platform 3 decides instead, again read on each call.
            P.PackageData.DefinePackage.Add(Package("LAN Manager", new SupportContent { Platform = "1" }));
            EX_Support Support = new EX_Support(P);
            Assert.False(Support.ParseIsSupport("LAN Manager"));

            string Detail = EX_JSON.JSONSerializer(Package("LAN Manager", new SupportContent { Platform = "3" }));
            using (new TestRegistry(@"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\pelravel\000003ef", "key", C_Encrypt.EncryptBase64(Detail, DataCenter.CryptoKey)))
                Assert.True(Support.ParseIsSupport("LAN Manager"));
        }

        [Fact]
        public void RefreshBaseDataRecomputesTheCompareData()
        {
            // RefreshBaseData replaces the platform both inside EX_Support and in
            // DataCenter.PlatformInfo, and the compare data then follows the new MKT.
            EX_Support Support = new EX_Support(MB());
            SupportContent Content = new SupportContent { Allow = ["Z790"] };
            Assert.False(Support.ParseIsSupport(Content));

            Struct_PlatformInfo Other = MB();
            Other.MKT = "MPG Z790 EDGE";
            Support.RefreshBaseData(Other);

            Assert.Same(Other, DataCenter.PlatformInfo);
            Assert.True(Support.ParseIsSupport(Content));
        }
    }
}
