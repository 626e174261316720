/*
 * Checks the LCD page of G120 and FEZ Hydra against the LCD block in each board's config folder,
 * and checks the marshalled struct layouts that block has to match. Block parses a config file of
 * hex pairs into bytes, and Box finds one of the page's text boxes by field name. The two boards
 * store the LCD struct at different offsets and in different sizes. So the theory passes in where
 * the width sits and picks the clock offset per block.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FEZConfig.GPAL_Configuaration;
using Xunit;

namespace FEZConfig.Tests
{
    public class LcdTests
    {
        private static byte[] Block(App app, string board, string name)
        {
            return app.BoardFile(board, "config/" + name).Split(new[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(h => Convert.ToByte(h, 16)).ToArray();
        }

        private static TextBox Box(App app, string name)
        {
            return App.Field<TextBox>(app.Main._lcdForm, name);
        }

        private static void ShowLcdPage(App app)
        {
            // Going to the deployment page first means the LCD page is entered from another page
            // each time, which the reread check after saving relies on.
            app.Ui(() => app.Main.ShowPage(TinyConfiguaration.FORM.FORM_DEPLOYMENT));
            app.Ui(() => app.Main.ShowPage(TinyConfiguaration.FORM.FORM_LCD_CONFIG));
        }

        /// <summary>
        /// widthAt is the LCD struct's offset in its block plus 4, since the width sits 4 bytes
        /// into that struct: 88 + 4 = 92 for GPAL_CONFIG and 80 + 4 = 84 for HYDRA_CONFIG.
        /// </summary>
        [Theory]
        [InlineData("G120", "g120", "GPAL_CONFIG", 88 + 4)]
        [InlineData("FEZ Hydra", "hydra", "HYDRA_CONFIG", 80 + 4)]
        public void L1_page_shows_edits_and_saves_the_LCD_block(string listed, string board, string block, int widthAt)
        {
            using (var app = new App())
            {
                app.Select(listed);
                ShowLcdPage(app);
                Assert.Equal("480", app.Ui(() => Box(app, "tb_Width").Text));
                Assert.Equal("272", app.Ui(() => Box(app, "tb_Height").Text));
                app.Ui(() => { Box(app, "tb_Width").Text = "800"; Box(app, "tb_Height").Text = "480"; });
                app.Click(app.Main._lcdForm, "bt_Save_Click");
                Assert.True(app.HasMessage("LCD configuration has been saved successfully."));
                byte[] data = Block(app, board, block);
                Assert.Equal(800u, BitConverter.ToUInt32(data, widthAt));
                // The height follows the width 4 bytes later.
                Assert.Equal(480u, BitConverter.ToUInt32(data, widthAt + 4));
                // The extra offset reaches PixelClockRate: 92 + 36 = 128 = 88 + 40 for
                // GPAL_CONFIG, and 84 + 40 = 124 = 80 + 44 for HYDRA_CONFIG. It must read 9000
                // after the save.
                Assert.Equal(9000u, BitConverter.ToUInt32(data, widthAt + (block == "GPAL_CONFIG" ? 36 : 40)));
                ShowLcdPage(app);
                Assert.Equal("800", app.Ui(() => Box(app, "tb_Width").Text));
                Assert.Equal("480", app.Ui(() => Box(app, "tb_Height").Text));
            }
        }

        [Fact]
        public void Save_refuses_a_width_that_is_not_a_number()
        {
            using (var app = new App())
            {
                app.Select("G120");
                ShowLcdPage(app);
                string before = app.BoardFile("g120", "config/GPAL_CONFIG");
                foreach (string width in new[] { "abc", "" })
                {
                    // Clearing the messages before each width stops a message from the previous
                    // attempt from satisfying the next check.
                    lock (app.Messages) app.Messages.Clear();
                    app.Ui(() => Box(app, "tb_Width").Text = width);
                    app.Click(app.Main._lcdForm, "bt_Save_Click");
                    Assert.True(app.HasMessage("Invalid Width value."));
                    Assert.False(app.HasMessage("saved successfully"));
                }
                // Neither refused save may change the stored block.
                Assert.Equal(before, app.BoardFile("g120", "config/GPAL_CONFIG"));
            }
        }

        [Fact]
        public void Block_layouts_match_the_board_bytes()
        {
            // Both GPAL blocks are 208 bytes, yet the LCD struct starts at 88 in one and at 80 in
            // the other.
            Assert.Equal(208, Marshal.SizeOf(typeof(RENVABEX_HAL_GPALConfiguaration)));
            Assert.Equal(208, Marshal.SizeOf(typeof(RENVABEX_OSHW_HAL_GPALConfiguaration)));
            Assert.Equal(88, (int)Marshal.OffsetOf(typeof(RENVABEX_HAL_GPALConfiguaration), "lcd"));
            Assert.Equal(80, (int)Marshal.OffsetOf(typeof(RENVABEX_OSHW_HAL_GPALConfiguaration), "lcd"));
            Assert.Equal(44, Marshal.SizeOf(typeof(RENVABEX_HAL_LCDConfiguration)));
            // The OSHW LCD struct is 8 bytes longer. PriorityEnable at 12 shifts the later fields
            // by 4 (sync width from 32 to 36, clock from 40 to 44), and Magic at 48 adds 4 more.
            Assert.Equal(52, Marshal.SizeOf(typeof(RENVABEX_OSHW_HAL_LCDConfiguration)));
            Assert.Equal(32, (int)Marshal.OffsetOf(typeof(RENVABEX_HAL_LCDConfiguration), "HorizontalSyncPulseWidth"));
            Assert.Equal(40, (int)Marshal.OffsetOf(typeof(RENVABEX_HAL_LCDConfiguration), "PixelClockRate"));
            Assert.Equal(12, (int)Marshal.OffsetOf(typeof(RENVABEX_OSHW_HAL_LCDConfiguration), "PriorityEnable"));
            Assert.Equal(36, (int)Marshal.OffsetOf(typeof(RENVABEX_OSHW_HAL_LCDConfiguration), "HorizontalSyncPulseWidth"));
            Assert.Equal(44, (int)Marshal.OffsetOf(typeof(RENVABEX_OSHW_HAL_LCDConfiguration), "PixelClockRate"));
            Assert.Equal(48, (int)Marshal.OffsetOf(typeof(RENVABEX_OSHW_HAL_LCDConfiguration), "Magic"));
        }
    }
}
