/*
 * Drives the connection page through App. Each test opens a fresh App, picks a listed board with
 * Select, then invokes page handlers by name and checks the output pane, the status line, message
 * boxes or files in the board's folder. Listed reads the device combo's entries as strings, so
 * list checks compare plain names in display order. The tests cover listing and its refresh, ping,
 * the version check, streamed debug text, capabilities, the flash sector map, reboot, and the
 * output pane's clear and copy.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FEZConfig.Tests
{
    public class ConnectionTests
    {
        private static string[] Listed(App app)
        {
            // ToString gives the text the combo shows, such as G120_MyG120, so the checks can
            // compare plain strings.
            return app.Ui(() => app.Main._connectionForm.cb_DeviceName.Items.Cast<object>().Select(o => o.ToString()).ToArray());
        }

        [Fact]
        public void C1_lists_usb_and_serial_boards_and_follows_board_folders()
        {
            using (var app = new App())
            {
                // The expected order is the combo's own order, not alphabetical: "FEZ Hydra" comes
                // after "G80".
                Assert.Equal(new[] { "EMX_MyEMX", "G120_MyG120", "G80_MyG80", "FEZ Hydra_MyHydra", "USBizi_MyUSBizi" }, Listed(app));
                app.Select("G120");
                Assert.Equal("G120_MyG120 is connected", app.StatusText);

                // Debug port index 1 narrows the list to the serial port COM3, and index 0
                // restores the full list before the folder checks.
                app.Ui(() => app.Main._connectionForm.cb_debug_port.SelectedIndex = 1);
                Assert.Equal(new[] { "COM3" }, Listed(app));
                app.Ui(() => app.Main._connectionForm.cb_debug_port.SelectedIndex = 0);

                // Moving the usbizi folder outside Boards drops the board without any call from
                // the test, so the check waits until the list no longer shows it; moving the
                // folder back makes it reappear the same way.
                Directory.Move(Path.Combine(app.Boards, "usbizi"), Path.Combine(app.Boards, "..", Path.GetFileName(app.Boards) + "-gone"));
                Assert.True(App.WaitFor(() => !Listed(app).Contains("USBizi_MyUSBizi")));
                Directory.Move(Path.Combine(app.Boards, "..", Path.GetFileName(app.Boards) + "-gone"), Path.Combine(app.Boards, "usbizi"));
                Assert.True(App.WaitFor(() => Listed(app).Contains("USBizi_MyUSBizi")));
            }
        }

        [Fact]
        public void C2_Ping_prints_the_boards_answer_and_fails_without_a_board()
        {
            using (var app = new App())
            {
                app.Select("G120");
                // The ping goes to the selected G120, and the board's reply lands in the output
                // pane.
                app.Click(app.Main._connectionForm, "bt_Ping_Click");
                Assert.Contains("Pinging... TinyCLR", app.Output);

                // An index of -1 leaves no board selected, so the same click must report the
                // not-connected failure.
                app.Ui(() => app.Main._currentDeviceIndex = -1);
                app.Click(app.Main._connectionForm, "bt_Ping_Click");
                Assert.Contains("Failure - Device is not connected or not responding.", app.Output);
            }
        }

        [Fact]
        public void C3_Check_device_compares_versions_with_the_SDK_and_reboots_the_same_board()
        {
            using (var app = new App())
            {
                app.Select("G120");
                app.Click(app.Main._connectionForm, "bt_Device_version_Click");
                string output = app.Output;
                Assert.Contains("4.3.8.1 on this computer.\n 4.3.8.1 on this device.\n >>> The Loader (TinyBooter) is up to date. <<<", output);
                Assert.Contains("4.3.8.1 on this computer.\n 4.3.7.10 on this device.\n >>> The Firmware (TinyCLR) is not up to date. <<<", output);
                Assert.Contains("Please wait for the device to reboot... Done.", output);
                // After the check reboots the board, the mode file reads TinyCLR and the status
                // still names the same board.
                Assert.Equal("TinyCLR", app.BoardFile("g120", "mode"));
                Assert.Equal("G120_MyG120 is connected", app.StatusText);
            }
        }

        [Fact]
        public void C4_Advanced_Connect_streams_debug_text_with_the_GC_counter_until_Disconnect()
        {
            using (var app = new App())
            {
                app.Select("G120");
                app.Ui(() => app.Main.Advand_Connect.PerformClick());
                // Waiting for Heartbeat 2 shows that lines from debug.txt are being streamed, and
                // Connect stays disabled while streaming runs.
                Assert.True(App.WaitFor(() => app.Output.Contains("Heartbeat 2")));
                // A GC line is followed by a line with the GC counter, which reads 0 for this
                // first GC line.
                Assert.Contains("GC: performing heap compaction...\n\n =>>>>>>>>>>>>>>>>>> GC counter: 0 <<<", app.Output);
                Assert.False(app.Ui(() => app.Main.Advand_Connect.Enabled));

                // Text appended to debug.txt after connecting still reaches the pane, so the
                // stream keeps following the file rather than reading it once.
                File.AppendAllText(Path.Combine(app.Boards, "g120", "debug.txt"), "Appended line\n");
                Assert.True(App.WaitFor(() => app.Output.Contains("Appended line")));

                app.Ui(() => app.Main.Advand_Disconnect.PerformClick());
                Assert.Contains("User Canceled...", app.Output);
                File.AppendAllText(Path.Combine(app.Boards, "g120", "debug.txt"), "After disconnect\n");
                // Assert.False on WaitFor expects the wait to run out: after Disconnect, new lines
                // in debug.txt must not reach the pane.
                Assert.False(App.WaitFor(() => app.Output.Contains("After disconnect"), 1500));
            }
        }

        [Fact]
        public void C5_Device_Capabilities_prints_the_boards_values()
        {
            using (var app = new App())
            {
                app.Select("FEZ Hydra");
                app.Click(app.Main._connectionForm, "bt_device_Capabilities_Click");
                Assert.Contains("ClrInfo.clrVendorInfo :FEZ Hydra TinyCLR", app.Output);
                Assert.Contains("LCD.Width: 480", app.Output);
            }
        }

        [Fact]
        public void C6_Flash_Sector_Map_prints_each_sector_with_its_usage()
        {
            using (var app = new App())
            {
                app.Select("G120");
                app.Click(app.Main._connectionForm, "bt_flash_sector_Click");
                // The columns are sector index, start address, length and usage; sector 3 ends
                // where sector 4 begins, because 0x00120000 plus 0x00080000 gives 0x001a0000.
                Assert.Contains("    3            0x00120000          0x00080000   Deployment", app.Output);
                Assert.Contains("    4            0x001a0000          0x00040000   Storage (A)", app.Output);
            }
        }

        [Fact]
        public void C7_Reboot_CLR_leaves_the_loader_and_reports_it()
        {
            using (var app = new App())
            {
                app.Select("G120");
                // Writing TinyBooter into the mode file puts the board in its loader first, so
                // RebootCLR has a mode to leave.
                File.WriteAllText(Path.Combine(app.Boards, "g120", "mode"), "TinyBooter");
                app.Ui(() => app.Main._connectionForm.RebootCLR());
                Assert.True(app.HasMessage("TinyCLR has been rebooted."));
                Assert.Equal("TinyCLR", app.BoardFile("g120", "mode"));
            }
        }

        [Fact]
        public void C8_Clear_Output_empties_the_pane_and_Copy_copies_the_selection()
        {
            using (var app = new App())
            {
                app.Main._connectionForm.DumpToOutput("GC: performing heap compaction...");
                RichTextBox output = App.Field<RichTextBox>(app.Main._connectionForm, "richTextBoxOutput");
                // Select(2, 3) yields "GC:", which shows the pane holds two characters ahead of
                // the dumped text.
                app.Ui(() => output.Select(2, 3));
                app.Click(app.Main._connectionForm, "copyToolStripMenuItem_Click");
                Assert.Equal("GC:", app.Ui(() => Clipboard.GetText()));

                // After Clear the pane is empty, and a fresh GC line still gets its counter line
                // reading 0.
                app.Click(app.Main._connectionForm, "bt_clear_Click");
                Assert.Equal("", app.Output);
                app.Main._connectionForm.DumpToOutput("GC: performing heap compaction...");
                Assert.Contains("GC counter: 0 ", app.Output);
            }
        }
    }
}
