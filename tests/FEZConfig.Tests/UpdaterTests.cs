using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using System.Windows.Forms;
using FEZConfig.Updater;
using Xunit;

namespace FEZConfig.Tests
{
    public class UpdaterTests
    {
        private static void StartWizard(App app, string board, string item)
        {
            app.Select(board);
            app.Ui(() => app.Main.ShowPage(TinyConfiguaration.FORM.FORM_UPDATE_FIRMWARE));
            // The wizard is picked by its entry text, which need not match the board name, as FEZ
            // Spider II on G120 shows.
            app.Ui(() => { var list = App.Field<ListBox>(app.Main._updatefirmwareForm, "lb_devices"); list.SelectedIndex = list.Items.IndexOf(item); });
            app.Click(app.Main._updatefirmwareForm, "bt_next_Click");
        }

        private static bool Shows(App app, Form page)
        {
            // ActiveMdiChild is compared with the page object itself, so the exact wizard instance
            // held by Main must be showing.
            return App.WaitFor(() => app.Ui(() => app.Main.ActiveMdiChild == page));
        }

        [Fact]
        public void U2_Hydra_wizard_writes_the_SDK_firmware_and_a_wrong_board_fails()
        {
            using (var app = new App())
            {
                File.WriteAllText(Path.Combine(app.Boards, "hydra", "firmware"), "4.3.0.0");
                File.WriteAllText(Path.Combine(app.Boards, "hydra", "loader"), "4.3.0.0");
                StartWizard(app, "FEZ Hydra", "FEZ Hydra");
                var step2 = app.Main._hydraupdater_step2;
                // Two files must be listed before Next is pressed.
                Assert.True(App.WaitFor(() => app.Ui(() => App.Field<ListView>(step2, "listViewFiles").Items.Count) == 2));
                app.Click(step2, "bt_hydra_step2_next_Click");
                // Step 3 regaining the focus during the update starts no second run.
                app.Click(app.Main._hydraupdater_step3, "HydraForm_Step3_Activated");
                Assert.True(Shows(app, app.Main._hydraupdater_stepdone));
                Assert.Equal(2, app.Ui(() => App.Field<RichTextBox>(app.Main._hydraupdater_step3, "richtextbox_hydra_step3").Lines.Count(l => l == "Connecting to the device...")));
                // The done page shows the loader version the board reports after the update.
                Assert.Contains("Version: 4.3.8.1", app.Ui(() => App.Field<Control>(app.Main._hydraupdater_stepdone, "lb_stepdone_tinybooter_version").Text));
                Assert.Contains("Deploying ER_FLASH.hex", app.Ui(() => App.Field<RichTextBox>(app.Main._hydraupdater_step3, "richtextbox_hydra_step3").Text));
                // Both the firmware and loader files now hold the SDK version.
                Assert.Equal("4.3.8.1", app.BoardFile("hydra", "firmware"));
                Assert.Equal("4.3.8.1", app.BoardFile("hydra", "loader"));

                // With G120 selected, the Hydra wizard runs against the wrong board and ends on
                // the failed page, whose step-over button goes back to step 2.
                app.Select("G120");
                app.Click(app.Main._hydraupdater_stepdone, "button1_Click");
                app.Click(step2, "bt_hydra_step2_next_Click");
                Assert.True(Shows(app, app.Main._hydraupdater_stepfailed));
                app.Click(app.Main._hydraupdater_stepfailed, "bt_spider_stepfailed_stepover_Click");
                Assert.True(Shows(app, step2));

                // An empty firmware path stops Next with a message and keeps step 2 showing, and
                // Back then leads to the update page.
                step2.hydra_updater.s_FirmwarePath_full = "";
                app.Click(step2, "bt_hydra_step2_next_Click");
                Assert.True(app.HasMessage("No firmware file found"));
                Assert.True(Shows(app, step2));
                app.Click(step2, "bt_hydra_step2_back_Click");
                Assert.True(Shows(app, app.Main._updatefirmwareForm));
            }
        }

        [Fact]
        public void U3_USBizi_wizard_runs_step1_step3_done()
        {
            using (var app = new App())
            {
                File.WriteAllText(Path.Combine(app.Boards, "usbizi", "loader"), "4.3.0.0");
                StartWizard(app, "USBizi", "USBizi");
                Assert.True(Shows(app, app.Main._UBiziupdater_step1));
                app.Click(app.Main._UBiziupdater_step1, "bt_USBizi_next_button_Click");
                Assert.True(Shows(app, app.Main._USBiziupdater_stepdone));
                Assert.Equal("4.3.8.1", app.BoardFile("usbizi", "loader"));
                Assert.Equal("4.3.8.1", app.BoardFile("usbizi", "firmware"));
            }
        }

        [Fact]
        public void U4_Other_wizard_updates_an_EMX_board_and_refuses_a_wrong_board_and_G80_on_4_2()
        {
            // An SDK key that holds no version leaves the wizards' version lists empty.
            App.StartUiThread();
            // The SDK keys sit under Wow6432Node on a 64-bit OS and directly under SOFTWARE
            // otherwise.
            string sdk = (Environment.Is64BitOperatingSystem ? @"SOFTWARE\Wow6432Node\" : @"SOFTWARE\") + @"RENVABEX Electronics\NETMF v";
            // With false, DeleteSubKeyTree does not throw when the key is already gone.
            Registry.LocalMachine.DeleteSubKeyTree(sdk + "4.3 SDK", false);
            Registry.LocalMachine.DeleteSubKeyTree(sdk + "4.2 SDK", false);
            try
            {
                using (var bare = new App(false))
                    Assert.Equal(0, bare.Ui(() => App.Field<ComboBox>(bare.Main._g80updater_step1, "FirmwareVersionCmb").Items.Count));
            }
            finally
            {
                // Register is in finally so it runs even when the assertion above throws.
                App.Register();
            }
            using (var app = new App())
            {
                File.WriteAllText(Path.Combine(app.Boards, "emx", "loader"), "4.3.0.0");
                StartWizard(app, "EMX", "EMX");
                var step1 = app.Main._emxupdater_step1;
                // Step 1 must list one file and step 2 two files before Next is pressed.
                Assert.True(App.WaitFor(() => app.Ui(() => App.Field<ListView>(step1, "listViewFiles").Items.Count) == 1));
                app.Click(step1, "button1_Click");
                Assert.True(App.WaitFor(() => app.Ui(() => App.Field<ListView>(app.Main._other_step2, "listViewFiles").Items.Count) == 2));
                app.Click(app.Main._other_step2, "bt_other_step2_next_Click");
                Assert.True(Shows(app, app.Main._other_stepdone));
                // The done page names the board that was updated.
                Assert.Equal("EMX was updated successfully!", app.Ui(() => App.Field<Control>(app.Main._other_stepdone, "device_title_txt").Text));
                Assert.Equal("4.3.8.1", app.BoardFile("emx", "loader"));
                // The done page's button returns to step 1 for the next run.
                app.Click(app.Main._other_stepdone, "button1_Click");
                Assert.True(Shows(app, step1));

                // Selecting G120 makes the EMX wizard refuse the board and show its failed page.
                app.Select("G120");
                app.Click(step1, "button1_Click");
                app.Click(app.Main._other_step2, "bt_other_step2_next_Click");
                Assert.True(Shows(app, app.Main._other_stepfailed));
                app.Click(app.Main._other_stepfailed, "bt_spider_stepfailed_stepover_Click");
                Assert.True(Shows(app, step1));

                // With G120 still selected, picking v4.2 in the G80 version list reports right
                // away that the device lacks 4.2 support.
                app.Ui(() => { var versions = App.Field<ComboBox>(app.Main._g80updater_step1, "FirmwareVersionCmb"); versions.SelectedIndex = versions.Items.IndexOf("v4.2"); });
                Assert.True(app.HasMessage("The device doesn't support NetMF v4.2"));
            }
        }

        [Fact]
        public void U5_SpiderII_wizard_updates_a_G120_board()
        {
            using (var app = new App())
            {
                // The G120 board is updated through the FEZ Spider II entry, which runs its own
                // two steps and shares the done page with the other wizards.
                StartWizard(app, "G120", "FEZ Spider II");
                Assert.True(Shows(app, app.Main._spiderIIupdater_step1));
                app.Click(app.Main._spiderIIupdater_step1, "bt_g120_next_button_Click");
                Assert.True(Shows(app, app.Main._spiderIIupdater_step2));
                app.Click(app.Main._spiderIIupdater_step2, "bt_other_step2_next_Click");
                Assert.True(Shows(app, app.Main._other_stepdone));
                Assert.Equal("SpiderII was updated successfully!", app.Ui(() => App.Field<Control>(app.Main._other_stepdone, "device_title_txt").Text));
                Assert.Equal("4.3.8.1", app.BoardFile("g120", "firmware"));
            }
        }

        [Fact]
        public void Updater_finds_the_SDK_files_and_checks_the_board()
        {
            using (var app = new App())
            {
                // A Spider updater takes its files from the SDK's EMX folders, and version v4.3
                // gives 4.3.8.1.
                var spider = new Updater.Updater(DeviceManager.RENVABEX_Device.Spider, app.Main);
                spider.Init_RENVABEX_SDK_Path("v4.3");
                Assert.EndsWith(Path.Combine("EMX", "Firmware"), spider.s_FirmwarePath_full);
                Assert.EndsWith(Path.Combine("EMX", "Loader", "TinyBooter.hex"), spider.s_TinyBooterFile_full);
                Assert.Equal("4.3.8.1", spider.s_Firmware_version);
                // An unknown version sets both paths to empty strings.
                spider.Init_RENVABEX_SDK_Path("v9.9");
                Assert.Equal("", spider.s_FirmwarePath_full);
                Assert.Equal("", spider.s_TinyBooterFile_full);

                app.Select("EMX");
                // isCorrectDevice accepts the EMX board for a Spider updater and refuses G120.
                Assert.True(app.Ui(() => spider.isCorrectDevice(app.Main)));
                app.Select("G120");
                Assert.False(app.Ui(() => spider.isCorrectDevice(app.Main)));
            }
        }
    }
}
