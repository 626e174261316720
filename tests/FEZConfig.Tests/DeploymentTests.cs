/*
 * Tests the deployment page: picking HEX files, deploying them, erasing, writing the application
 * back out as HEX or binary, renaming the board, and refreshing the SSL seed block. Each test
 * opens its own App, selects EMX, and checks the results in the board's emx folder. There, the
 * flash folder holds one file per block named by its hex address, and config holds blocks as
 * space-separated hex bytes. AnswerFileDialog must be called before the click that opens a dialog,
 * so its helper thread is already waiting when the dialog appears; Browse pairs the two for
 * picking both sample files.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FEZConfig.Tests
{
    public class DeploymentTests
    {
        static string App1 = Path.Combine(App.Root, "stubs", "apps", "Blinky.hex");
        static string App2 = Path.Combine(App.Root, "stubs", "apps", "Serial.hex");

        /// <summary>Answers the next file dialog with the given files, as if they were picked and Open/Save pressed.</summary>
        static void AnswerFileDialog(params string[] files)
        {
            // A separate thread answers the dialog, because the thread showing a modal dialog
            // stays in its loop until the dialog closes. IsBackground lets the process end even if
            // no dialog ever appears.
            new Thread(() =>
            {
                Form form = null;
                // The open forms are copied with ToList before the search, so forms opened or
                // closed meanwhile do not change the collection under the enumeration. Only a
                // visible form whose type is named DialogForm counts.
                App.WaitFor(() => (form = Application.OpenForms.Cast<Form>().ToList().FirstOrDefault(f => f.GetType().Name == "DialogForm" && f.Visible)) != null);
                // The dialog form's owner field holds the FileDialog itself, whose private
                // fileNames then receives the chosen paths.
                object dialog = App.Field<object>(form, "owner");
                typeof(FileDialog).GetField("fileNames", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, files);
                typeof(FileDialog).GetField("disable_form_closed_event", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, true);
                // DialogResult is set through BeginInvoke so it runs on the form's own thread, and
                // setting it on the modal form closes it with OK.
                form.BeginInvoke((Action)(() => form.DialogResult = DialogResult.OK));
            }) { IsBackground = true }.Start();
        }

        static void Browse(App app)
        {
            AnswerFileDialog(App1, App2);
            app.Click(app.Main._deploymentForm, "bt_Browse_Click");
        }

        [Fact]
        public void D1_Browse_lists_one_row_per_block()
        {
            using (var app = new App())
            {
                app.Select("EMX");
                Browse(app);
                // Each row joins the file name, sub-item 2 (the block's start address) and
                // sub-item 3 (its length) with spaces.
                var rows = app.Ui(() => App.Field<ListView>(app.Main._deploymentForm, "listViewFiles").Items.Cast<ListViewItem>()
                    .Select(i => i.Text + " " + i.SubItems[2].Text + " " + i.SubItems[3].Text).ToArray());
                // Blinky.hex yields two blocks, at 0x00120000 with 0x40 bytes and at 0x00130000
                // with 0x20 bytes, and Serial.hex yields one at 0x00140000 with 0x30 bytes, so two
                // files give three rows.
                Assert.Equal(new[] { "Blinky.hex 0x00120000 0x00000040", "Blinky.hex 0x00130000 0x00000020", "Serial.hex 0x00140000 0x00000030" }, rows);
            }
        }

        [Fact]
        public void D2_Deploy_writes_the_blocks_and_the_board_comes_back()
        {
            using (var app = new App())
            {
                app.Select("EMX");
                // Deploying before any Browse has no file list, so it must stop with a message.
                app.Click(app.Main._deploymentForm, "bt_Deploy_Click");
                Assert.True(app.HasMessage("Failure - No HEX file found."));
                Browse(app);
                app.Click(app.Main._deploymentForm, "bt_Deploy_Click");
                Assert.True(app.HasMessage("The application has been deployed successfully."));
                // Each block lands in its own file named after its address, so three blocks give
                // three files; the first one starts with bytes 00 01 02.
                Assert.StartsWith("00 01 02", app.BoardFile("emx", "flash/00120000.hex"));
                Assert.Equal(3, Directory.GetFiles(Path.Combine(app.Boards, "emx", "flash")).Length);
                // Once deployment finishes, the board is back in TinyCLR mode and the progress
                // window is hidden.
                Assert.Equal("TinyCLR", app.BoardFile("emx", "mode"));
                Assert.False(app.Ui(() => app.Main._progressForm.Visible));

                // A file that no longer reads as HEX when it is deployed fails the deployment.
                string broken = Path.Combine(app.Boards, "broken.hex");
                File.Copy(App1, broken);
                AnswerFileDialog(broken);
                app.Click(app.Main._deploymentForm, "bt_Browse_Click");
                // The file is listed while it still holds valid HEX and only then overwritten, so
                // the failure comes from the read at deploy time, not from Browse.
                File.WriteAllText(broken, "S1050000FFFF00\n");
                app.Click(app.Main._deploymentForm, "bt_Deploy_Click");
                Assert.True(app.HasMessage("Bad S-record"));
                Assert.True(app.HasMessage("Failure - Device is not connected or not responding."));
                // The success message still appears only once, from the first deployment.
                Assert.Equal(1, app.Messages.Count(m => m == "The application has been deployed successfully."));
            }
        }

        static void PutApplication(App app)
        {
            // Writes two blocks the way the board folder stores them: four bytes at 0x00120000 and
            // two bytes at 0x00140000, each file named by its address in hex.
            Directory.CreateDirectory(Path.Combine(app.Boards, "emx", "flash"));
            File.WriteAllText(Path.Combine(app.Boards, "emx", "flash", "00120000.hex"), "01 02 03 04");
            File.WriteAllText(Path.Combine(app.Boards, "emx", "flash", "00140000.hex"), "05 06");
        }

        [Fact]
        public void D3_Erase_clears_the_application()
        {
            using (var app = new App())
            {
                app.Select("EMX");
                // Twice: the second erase reports through the progress window after its first modal loop.
                PutApplication(app);
                // The flash is filled again before each erase, because every successful erase
                // empties the folder.
                app.Click(app.Main._deploymentForm, "bt_Earse_Click");
                PutApplication(app);
                app.Click(app.Main._deploymentForm, "bt_Earse_Click");
                Assert.Equal(2, app.Messages.Count(m => m == "The application has been erased successfully."));
                Assert.Empty(Directory.GetFiles(Path.Combine(app.Boards, "emx", "flash")));

                // A flash the board cannot read fails the erase.
                PutApplication(app);
                // A file named zz.hex has no hex address as its name. The count staying at 2 shows
                // the failed erase reported no success.
                File.WriteAllText(Path.Combine(app.Boards, "emx", "flash", "zz.hex"), "07");
                app.Click(app.Main._deploymentForm, "bt_Earse_Click");
                Assert.True(app.HasMessage("Failure - Device is not connected or not responding."));
                Assert.Equal(2, app.Messages.Count(m => m == "The application has been erased successfully."));
            }
        }

        [Fact]
        public void D4_Create_writes_the_application_as_HEX_then_BIN()
        {
            using (var app = new App())
            {
                PutApplication(app);
                app.Select("EMX");
                string hex = Path.Combine(app.Boards, "app.hex"), bin = Path.Combine(app.Boards, "app.bin");
                AnswerFileDialog(hex);
                app.Click(app.Main._deploymentForm, "bt_ImageCreate_Click");
                // Each block becomes one S3 record. Here 09 counts 4 address bytes, 4 data bytes
                // and the checksum; the address is 00120000 and the data 01020304. DA is 0xFF
                // minus the low byte of 0x09+0x12+0x01+0x02+0x03+0x04, which is 0x25.
                Assert.Contains("S3090012000001020304DA", File.ReadAllText(hex));
                // For the two-byte block the count is 07, and the checksum D9 is 0xFF minus
                // 0x07+0x14+0x05+0x06, which is 0x26.
                Assert.Contains("S307001400000506D9", File.ReadAllText(hex));
                // Index 1 of the format list selects binary output for the next create.
                app.Ui(() => App.Field<ComboBox>(app.Main._deploymentForm, "cb_hexbinsigList").SelectedIndex = 1);
                AnswerFileDialog(bin);
                app.Click(app.Main._deploymentForm, "bt_ImageCreate_Click");
                // The binary holds the block bytes back to back, 1 to 6, with nothing filling the
                // gap between 0x00120004 and 0x00140000.
                Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6 }, File.ReadAllBytes(bin));
            }
        }

        [Fact]
        public void D5_Friendly_name_renames_the_board_and_invalid_names_are_refused()
        {
            using (var app = new App())
            {
                app.Select("EMX");
                var form = app.Main._deploymentForm;
                // valid writes the name into the text box, then calls the private
                // IsValidFriendlyName, which reads the box rather than taking an argument.
                Func<string, bool> valid = name => app.Ui(() =>
                {
                    form.tb_FriendlyName.Text = name;
                    return (bool)typeof(DeploymentForm).GetMethod("IsValidFriendlyName", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                });
                // Letters, digits and underscores pass; an empty name, or one with a space or an
                // exclamation mark, fails.
                Assert.True(valid("My_Board2"));
                Assert.False(valid(""));
                Assert.False(valid("bad name!"));

                // The box still holds "bad name!" from the last check, so this first save is
                // refused.
                app.Click(form, "bt_Friendlyname_Click");
                Assert.True(app.HasMessage("Invalid friendly name format"));
                app.Ui(() => form.tb_FriendlyName.Text = "Renamed_1");
                app.Click(form, "bt_Friendlyname_Click");
                Assert.True(app.HasMessage("Friendly name has been saved successfully."));
                // The renamed board lists as EMX_Renamed_1, its base name and new friendly name
                // joined by an underscore.
                Assert.Contains("EMX_Renamed_1", app.Ui(() => app.Main._connectionForm.cb_DeviceName.Items.Cast<object>().Select(o => o.ToString()).ToArray()));
            }
        }

        static byte[] SslBlock(App app)
        {
            // The config file holds hex byte pairs split by spaces and newlines, which are parsed
            // back into the raw block.
            return app.BoardFile("emx", "config/SSL_SEED_KEY").Split(new[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(h => Convert.ToByte(h, 16)).ToArray();
        }

        [Fact]
        public void D6_Update_SSL_Seed_changes_the_seed_on_each_click()
        {
            using (var app = new App())
            {
                app.Select("EMX");
                app.Click(app.Main._deploymentForm, "bt_update_ssl_seed_Click");
                // The eight bytes at offset 88 are the seed, following the layout given in the
                // next test.
                ulong first = BitConverter.ToUInt64(SslBlock(app), 88);
                app.Click(app.Main._deploymentForm, "bt_update_ssl_seed_Click");
                Assert.True(app.HasMessage("Updating SSL complete."));
                // Two clicks must give two different seeds, so each click generates a new seed
                // rather than reusing one.
                Assert.NotEqual(first, BitConverter.ToUInt64(SslBlock(app), 88));
            }
        }

        [Fact]
        public void Seed_block_keeps_the_stored_key_and_sets_Enabled()
        {
            using (var app = new App())
            {
                // Header (80 bytes), Enabled (4), padding (4), Seed (8), key (260), padding (4).
                byte[] block = new byte[360];
                // Only the 260 key bytes, offsets 96 to 355, get a pattern, so the test can see
                // whether the key survives the update. The cast wraps above 255, so byte 256 is 0
                // again.
                for (int i = 96; i < 356; i++) block[i] = (byte)i;
                // BitConverter.ToString joins bytes with dashes, and replacing them with spaces
                // gives the format SslBlock parses.
                File.WriteAllText(Path.Combine(app.Boards, "emx", "config", "SSL_SEED_KEY"), BitConverter.ToString(block).Replace('-', ' '));
                app.Select("EMX");
                app.Click(app.Main._deploymentForm, "bt_update_ssl_seed_Click");
                byte[] saved = SslBlock(app);
                Assert.Equal(360, saved.Length);
                // After the update the block is still 360 bytes long, holds 280 at offset 12, has
                // Enabled at offset 80 set to 1, and has a non-zero seed at 88.
                Assert.Equal(280u, BitConverter.ToUInt32(saved, 12));
                Assert.Equal(1u, BitConverter.ToUInt32(saved, 80));
                Assert.NotEqual(0ul, BitConverter.ToUInt64(saved, 88));
                // Bytes 96 to 355 come back unchanged, so the stored key is kept while the seed
                // changes.
                Assert.Equal(block.Skip(96).Take(260), saved.Skip(96).Take(260));
            }
        }
    }
}
