/*
 * Each test gets a fresh temporary repository, written by the constructor and named through
 * WMI_REPOSITORY, which the System.Management stub answers from; Dispose clears the variable and
 * deletes the file. The tests check which namespace each EX_WMI entry point reaches, how values
 * and types come back, how raw SMBIOS data is handed over, and how GetOwner builds its answer.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;

namespace CS_CommonAPI.Tests
{
    public class WMITests : IDisposable
    {
        readonly string Repository = Path.GetTempFileName();

        public WMITests()
        {
            // root\WMI holds the SMBIOS table and root\CIMV2 two processes whose GetOwner()
            // entries give a return value and then user and domain; the other two namespaces serve
            // the sub-namespace and external queries.
            File.WriteAllText(Repository, @"{
  ""root\\WMI"": { ""MSSmBios_RawSMBiosTables"": [ { ""SmbiosMajorVersion"": 3, ""SmbiosMinorVersion"": 4, ""Size"": 4, ""SMBiosData"": [ 222, 173, 190, 239 ] } ] },
  ""root\\CIMV2"": { ""Win32_Process"": [
    { ""Name"": ""explorer.exe"", ""ProcessId"": 4120, ""GetOwner()"": [ 0, ""alice"", ""PELRAVEL-PC"" ] },
    { ""Name"": ""System"", ""ProcessId"": 4, ""GetOwner()"": [ 2 ] } ] },
  ""root\\CIMV2\\Security\\MicrosoftVolumeEncryption"": { ""Win32_EncryptableVolume"": [ { ""DriveLetter"": ""C:"", ""ProtectionStatus"": 1 } ] },
  ""root\\StandardCimv2"": { ""MSFT_NetAdapter"": [ { ""Name"": ""Ethernet"", ""Speed"": 1000000000 } ] }
}");
            Environment.SetEnvironmentVariable("WMI_REPOSITORY", Repository);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("WMI_REPOSITORY", null);
            File.Delete(Repository);
        }

        [Fact]
        public void EachQueryReachesItsOwnNamespace()
        {
            Struct_WMIData Bios = Assert.Single(EX_WMI.QueryWMI("SELECT * FROM MSSmBios_RawSMBiosTables"));
            // Integers arrive as long (3L), and a number array arrives as byte[] typed UInt8.
            Assert.Equal(3L, Bios.DictData["SmbiosMajorVersion"]);
            Assert.Equal("UInt8", Bios.DictType["SMBiosData"].ToString());

            var Processes = EX_WMI.QueryCIMV2("SELECT * FROM Win32_Process");
            Assert.Equal(new[] { 0, 1 }, Processes.Select(x => x.GroupID));
            // GroupID numbers the instances from 0 in repository order, and method entries such as
            // GetOwner() are not listed as properties.
            Assert.Equal(new[] { "Name", "ProcessId" }, Processes[0].DictData.Keys);

            Struct_WMIData Explorer = Assert.Single(EX_WMI.QueryCIMV2("select name from win32_process where ProcessId = 4120"));
            Assert.Equal("explorer.exe", Assert.Single(Explorer.DictData).Value);

            // A sub-namespace is appended under root\CIMV2, and text conditions ignore case, so
            // 'c:' finds C:.
            Assert.Single(EX_WMI.QueryCIMV2(@"Security\MicrosoftVolumeEncryption", "SELECT * FROM Win32_EncryptableVolume WHERE DriveLetter = 'c:' AND ProtectionStatus = 1"));
            Assert.Equal("Ethernet", Assert.Single(EX_WMI.QueryExternal("StandardCimv2", "SELECT Name FROM MSFT_NetAdapter")).DictData["Name"]);

            // A class asked for in the wrong namespace, an unmatched condition and a blank query
            // all give an empty list; the blank query's parse error does not escape QueryExternal.
            Assert.Empty(EX_WMI.QueryWMI("SELECT * FROM Win32_Process"));
            Assert.Empty(EX_WMI.QueryCIMV2("SELECT * FROM Win32_EncryptableVolume"));
            Assert.Empty(EX_WMI.QueryCIMV2("SELECT * FROM Win32_Process WHERE Name = 'notepad.exe'"));
            Assert.Empty(EX_WMI.QueryCIMV2(@"Security\MicrosoftVolumeEncryption", "SELECT * FROM Win32_EncryptableVolume WHERE DriveLetter = 'C:' AND ProtectionStatus = 0"));
            Assert.Empty(EX_WMI.QueryExternal("StandardCimv2", " "));
        }

        [Fact]
        public void BiosDataComesBackAsBytes()
        {
            Assert.True(EX_WMI.QueryRAWBIOSData(out Struct_RAWBIOSData Raw));
            // RAWData is unmanaged memory of DataLen bytes, which the caller copies out and frees
            // with Marshal.FreeHGlobal.
            byte[] Copied = new byte[Raw.DataLen];
            Marshal.Copy(Raw.RAWData, Copied, 0, Copied.Length);
            Marshal.FreeHGlobal(Raw.RAWData);

            Assert.Equal(3, Raw.MajorVer);
            Assert.Equal(4, Raw.MinorVer);
            Assert.Equal(new byte[] { 222, 173, 190, 239 }, Copied);
            Assert.Equal(new byte[] { 222, 173, 190, 239 }, EX_WMI.QueryBIOSData());
        }

        [Fact]
        public void GetOwnerJoinsDomainAndUser()
        {
            Assert.Equal(@"PELRAVEL-PC\alice", EX_WMI.GetOwner("Win32_Process", "ProcessId = 4120"));
            Assert.Equal("", EX_WMI.GetOwner("Win32_Process", "ProcessId = 4"));
            Assert.Equal("", EX_WMI.GetOwner("Win32_Process", "ProcessId = 1"));
        }
    }
}
