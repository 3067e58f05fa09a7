/*
 * Constructing the home screen with a firm code fills the static Firm and ConnectionInfo values
 * and the data connection string, and these tests check them for the sample firm and for an
 * unknown code.
 */
using System.IO;
using Xunit;

namespace JalsaVan.Tests
{
    public class HomeScreenTests
    {
        [Fact]
        public void TheHomeScreenLoadsTheFirmFromTheMaster()
        {
            using (new ALTAVEXReportingHomeUI("ZGM"))
            {
                Assert.Equal("24AAACZ4321K1ZE", Firm.FirmGSTIN);
                Assert.Equal("24", Firm.FirmStateCode);
                Assert.Equal("24-Gujarat", Firm.FirmPOS);
                Assert.EndsWith(Path.Combine("DATA2223", "ZGM2223"), ConnectionInfo.FirmDataFolderPath);
                Assert.EndsWith(Path.Combine("DATA2223", "ZGM2223") + ";", Properties.Settings.Default.ConnectionStringData);
            }
        }

        [Fact]
        public void AnUnknownFirmCodeLeavesTheFirmEmpty()
        {
            // Loading ZGM first means the NOPE checks would see ZGM's values if an unknown code
            // left the previous firm in place, so empty strings prove they were cleared.
            using (new ALTAVEXReportingHomeUI("ZGM")) { }
            using (new ALTAVEXReportingHomeUI("NOPE"))
            {
                Assert.Equal("", Firm.FirmGSTIN);
                Assert.Equal("", Firm.FirmStateCode);
                Assert.Equal("", ConnectionInfo.FirmDataFolderPath);
            }
        }
    }
}
