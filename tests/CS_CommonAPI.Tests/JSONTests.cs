/*
 * Checks that EX_JSON reads and writes package data by its JSON member names, fills the four-part
 * version arrays from the version strings, and returns null for malformed or blank text.
 */
using Xunit;

namespace CS_CommonAPI.Tests
{
    public class JSONTests
    {
        [Fact]
        public void PackageDataRoundTripsByDataMemberNames()
        {
            string Text = "{\"UpdateDate\":\"2024-01-02\",\"DefinePackage\":[{\"Component\":\"Dragon Center\",\"LocalVer\":\"2.0.15.3\",\"TypeID\":1," +
                "\"Support\":{\"Platform\":\"3\",\"Allow\":[\"MS-7C02\"],\"DeviceID\":[[\"VEN_10DE\"]]}," +
                "\"Dependent\":[{\"UIVer\":\"1.2\",\"SDKVer\":\"3.4.5.6\",\"OnlineVer\":\"x.1\"}]}]}";

            PackageDataV1 Data = EX_JSON.JSONDeSerializer<PackageDataV1>(Text);

            PackageDetailV1 Detail = Assert.Single(Data.DefinePackage);
            Assert.Equal("2024-01-02", Data.UpdateDate);
            Assert.Equal("Dragon Center", Detail.Component);
            Assert.Equal(Enum_DefineTypeID.Package, Detail.TypeID);
            Assert.Equal(new[] { 2, 0, 15, 3 }, Detail._LocalVer_Arr);
            Assert.Equal("3", Detail.Support.Platform);
            Assert.Equal("VEN_10DE", Detail.Support.DeviceID[0][0]);
            // Short versions are padded with zeros to four parts, so "1.2" gives 1, 2, 0, 0, and
            // "x.1", which has a part that is not a number, gives four zeros.
            Assert.Equal(new[] { 1, 2, 0, 0 }, Detail.Dependent[0]._UIVer_Arr);
            Assert.Equal(new[] { 3, 4, 5, 6 }, Detail.Dependent[0]._SDKVer_Arr);
            Assert.Equal(new int[4], Detail.Dependent[0]._OnlineVer_Arr);

            string Back = EX_JSON.JSONSerializer(Data);
            Assert.Contains("\"LocalVer\":\"2.0.15.3\"", Back);
            // Writing back leaves out null members and the derived _..._Arr arrays, and keeps the
            // version strings as they were read.
            Assert.DoesNotContain("null", Back);
            Assert.DoesNotContain("_LocalVer_Arr", Back);
        }

        [Fact]
        public void MalformedTextGivesDefault()
        {
            Assert.Null(EX_JSON.JSONDeSerializer<PackageDataV1>("{\"DefinePackage\":[{"));
            Assert.Null(EX_JSON.JSONDeSerializer<PackageDataV1>(" "));
        }
    }
}
