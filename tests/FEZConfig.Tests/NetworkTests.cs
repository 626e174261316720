/*
 * Exercises the network page for G120 and the address conversions behind it in DeviceManager.
 * Saving writes the NETWORK block as space-separated hex bytes into the board's config folder, and
 * showing the page again reads it back. A bad IP or MAC address stops the save with a message and
 * leaves the stored block as it was.
 */
using System.Windows.Forms;
using Xunit;

namespace FEZConfig.Tests
{
    public class NetworkTests
    {
        [Fact]
        public void N1_Network_page_reads_saves_and_refuses_bad_addresses()
        {
            using (var app = new App())
            {
                app.Select("G120");
                var page = app.Main._networkForm;
                app.Ui(() => app.Main.ShowPage(TinyConfiguaration.FORM.FORM_NETWORK_CONFIG));
                // These values come from the board's NETWORK block when the page is shown.
                Assert.Equal("192.168.0.200", app.Ui(() => App.Field<TextBox>(page, "tb_IpAddress").Text));
                Assert.Equal("00-21-03-80-00-00", app.Ui(() => App.Field<TextBox>(page, "tb_MacAddress").Text));

                app.Ui(() =>
                {
                    App.Field<TextBox>(page, "tb_IpAddress").Text = "192.168.1.50";
                    App.Field<TextBox>(page, "tb_Gateway").Text = "192.168.1.1";
                    App.Field<TextBox>(page, "tb_MacAddress").Text = "00-21-03-80-00-01";
                });
                app.Click(page, "bt_Save_Click");
                string saved = app.BoardFile("g120", "config/NETWORK");
                Assert.Equal("00 00 00 00 C0 A8 01 32 FF FF FF 00 C0 A8 01 01 C0 A8 00 01 00 00 00 00 06 00 21 03 80 00 01", saved);

                // Leaving for another page and coming back makes the page show the saved block
                // again.
                app.Ui(() => app.Main.ShowPage(TinyConfiguaration.FORM.FORM_CONNECT));
                app.Ui(() => app.Main.ShowPage(TinyConfiguaration.FORM.FORM_NETWORK_CONFIG));
                Assert.Equal("192.168.1.50", app.Ui(() => App.Field<TextBox>(page, "tb_IpAddress").Text));
                Assert.Equal("00-21-03-80-00-01", app.Ui(() => App.Field<TextBox>(page, "tb_MacAddress").Text));

                app.Ui(() => App.Field<TextBox>(page, "tb_IpAddress").Text = "300.1.1");
                app.Click(page, "bt_Save_Click");
                Assert.True(app.HasMessage("Invalid IP address."));
                app.Ui(() =>
                {
                    App.Field<TextBox>(page, "tb_IpAddress").Text = "192.168.1.60";
                    // The IP is valid now, so the refusal below comes from the MAC having only
                    // five groups.
                    App.Field<TextBox>(page, "tb_MacAddress").Text = "00-21-03-80-00";
                });
                app.Click(page, "bt_Save_Click");
                Assert.True(app.HasMessage("Invalid MAC address."));
                // Neither refused save changed the block written earlier.
                Assert.Equal(saved, app.BoardFile("g120", "config/NETWORK"));
            }
        }

        [Fact]
        public void DeviceManager_address_conversions_accept_good_and_refuse_bad_input()
        {
            using (var app = new App())
            {
                DeviceManager dm = app.Main._deviceManager;
                // The first octet lands in the lowest byte: 192 is C0, 168 is A8, 1 is 01 and 50
                // is 0x32, giving 0x3201A8C0. A three-part address containing 300 gives
                // uint.MaxValue.
                Assert.Equal(0x3201A8C0u, dm.Convert4BytesAddressStringToInt("192.168.1.50"));
                Assert.Equal(uint.MaxValue, dm.Convert4BytesAddressStringToInt("300.1.1"));
                // The MAC follows the same order, with the first pair in the lowest byte; five
                // groups give ulong.MaxValue.
                Assert.Equal(0x0F0E0D0C0B0Aul, dm.Convert6BytesMacAddressStringToInt("0A-0B-0C-0D-0E-0F"));
                Assert.Equal(ulong.MaxValue, dm.Convert6BytesMacAddressStringToInt("00-21-03-80-00"));
                Assert.Equal(new byte[] { 0x00, 0x21, 0x03, 0x80, 0x00, 0x01 }, dm.ConverMacAddressToArrayString("00-21-03-80-00-01"));
                // The byte-array form needs exactly six groups, and five or seven give null.
                Assert.Null(dm.ConverMacAddressToArrayString("00-21-03-80-00"));
                Assert.Null(dm.ConverMacAddressToArrayString("00-21-03-80-00-01-02"));

                System.Net.IPAddress ip = null;
                // CheckDecimalToIp returns true and the parsed address for valid text. On failure
                // it returns false and shows its first argument as the message.
                Assert.True(app.Ui(() => dm.CheckDecimalToIp("bad ip", new TextBox { Text = "255.255.255.0" }, out ip)));
                Assert.Equal("255.255.255.0", ip.ToString());
                Assert.False(app.Ui(() => dm.CheckDecimalToIp("bad ip", new TextBox { Text = "300.1.1" }, out ip)));
                Assert.True(app.HasMessage("bad ip"));
            }
        }
    }
}
