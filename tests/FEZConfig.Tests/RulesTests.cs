/*
 * Checks naming rules and helpers: how a listed name splits into base device and friendly name,
 * how DeviceManager treats an index outside the list and two boards with the same USB name, and
 * FEZUtil's number and string conversions.
 */
using System.IO;
using Xunit;

namespace FEZConfig.Tests
{
    public class RulesTests
    {
        [Fact]
        public void Base_device_and_friendly_name_split_at_the_first_underscore()
        {
            using (var app = new App())
            {
                ConnectionForm connection = app.Main._connectionForm;
                // s_DeviceName replaces the listed names, and _currentDeviceIndex then picks which
                // entry each getter reads.
                app.Ui(() => app.Main.s_DeviceName = new[] { "G120_My_Board", "COM3", "NoUnderscore", "Cerb-Family_C", "FEZ Hydra_H", "EMX G120_E" });
                // Names split at the first underscore, so G120_My_Board keeps My_Board whole. COM3
                // keeps its whole text as the base, NoUnderscore gives two empty parts, and "EMX
                // G120" maps to EMX.
                var expected = new[]
                {
                    new object[] { "G120", "My_Board", DeviceManager.RENVABEX_Device.G120 },
                    new object[] { "COM3", "", DeviceManager.RENVABEX_Device.Unknow },
                    new object[] { "", "", DeviceManager.RENVABEX_Device.Unknow },
                    new object[] { "Cerb-Family", "C", DeviceManager.RENVABEX_Device.Cerberus },
                    new object[] { "FEZ Hydra", "H", DeviceManager.RENVABEX_Device.Hydra },
                    new object[] { "EMX G120", "E", DeviceManager.RENVABEX_Device.EMX },
                };
                for (int i = 0; i < expected.Length; i++)
                {
                    app.Main._currentDeviceIndex = i;
                    Assert.Equal(expected[i][0], connection.GetBaseDeviceName());
                    Assert.Equal(expected[i][1], connection.GetFriendlyName());
                    // The connection and deployment pages must give the same friendly name for
                    // every entry.
                    Assert.Equal(expected[i][1], app.Main._deploymentForm.GetFriendlyName());
                    Assert.Equal(expected[i][2], connection.GetBaseDevice());
                }
            }
        }

        [Fact]
        public void DeviceManager_refuses_an_unlisted_board_and_flags_only_the_later_duplicate()
        {
            using (var app = new App())
            {
                DeviceManager manager = app.Main._deviceManager;
                // Index -1 is outside the list, so connecting fails, leaves _mfdevice null and
                // prints the not-connected message.
                Assert.False(app.Ui(() => manager.ConnectToDevice(-1, 1, true)));
                Assert.Null(manager._mfdevice);
                Assert.Contains("Failure - Device is not connected or not responding.", app.Output);

                // A second board with G120's USB name lists right after it.
                string copy = Path.Combine(app.Boards, "g120b");
                Directory.CreateDirectory(Path.Combine(copy, "config"));
                foreach (string file in new[] { "base", "transport", "config/USB_NAME_CONFIG" })
                    File.Copy(Path.Combine(app.Boards, "g120", file), Path.Combine(copy, file));
                // The copy adds a sixth entry to the USB name list.
                Assert.Equal(6, manager.GetDeviceName(Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine.TransportType.USB).Length);
                // Only the later of the two same-named entries, index 2, counts as a duplicate;
                // the first G120 at 1 and the next board at 3 do not.
                Assert.False(manager.IsDuplicatePort(1, false));
                Assert.True(manager.IsDuplicatePort(2, false));
                Assert.False(manager.IsDuplicatePort(3, false));
            }
        }

        [Fact]
        public void FEZUtil_conversions()
        {
            // Hex strings parse with or without 0x and in either letter case, while "0x", "zz" and
            // null all give 0.
            Assert.Equal(31, FEZUtil.HexStringToInt("0x1F"));
            Assert.Equal(31, FEZUtil.HexStringToInt("1f"));
            Assert.Equal(0, FEZUtil.HexStringToInt("0x"));
            Assert.Equal(0, FEZUtil.HexStringToInt("zz"));
            Assert.Equal(0, FEZUtil.HexStringToInt(null));
            // The int is split into bytes lowest first. ConvertByteToInt reads four such bytes
            // from offset 1, so FE FF FF FF is 0xFFFFFFFE, or -2.
            Assert.Equal(new byte[] { 0x78, 0x56, 0x34, 0x12 }, FEZUtil.ConvertIntToByteArray(0x12345678));
            Assert.Equal(-2, FEZUtil.ConvertByteToInt(new byte[] { 0, 0xFE, 0xFF, 0xFF, 0xFF }, 1));
            // DecToBinary writes no leading zeros, so 0 gives an empty string; a string of forty
            // ones comes back from BinStringToInt as -1.
            Assert.Equal("110", FEZUtil.DecToBinary(6L));
            Assert.Equal("", FEZUtil.DecToBinary(0L));
            Assert.Equal(-1, FEZUtil.BinStringToInt(new string('1', 40)));
            // With false as the third argument the match ignores case; without it, B is not found
            // in abc.
            Assert.True(FEZUtil.FindSubString("abc", "B", false));
            Assert.False(FEZUtil.FindSubString("abc", "B"));
            // ConvertByteToString takes the given count of bytes from the offset, so 65 and 66
            // give "AB".
            Assert.Equal("AB", FEZUtil.ConvertByteToString(new byte[] { 0, 65, 66 }, 1, 2));
        }
    }
}
