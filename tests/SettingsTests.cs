/*
 * Opens frmMain and frmInfo against settings written with Fixture and checks them through their
 * private controls. The tests cover defaults on a first start, saved values mapped onto controls,
 * OK writing the controls back, controls kept in step with each other, and the folder link
 * launching explorer. Forget runs before the tests that need no saved settings and after every
 * test through Dispose.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Pririnex.SELREFEN;
using Xunit;
using static SELREFEN.Tests.Fixture;

namespace SELREFEN.Tests
{
    /// <summary>
    /// The settings window: frmMain keeps its settings beside the running program
    /// (Application.StartupPath, here the test host's folder), so these tests write and remove
    /// them there, one at a time.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// Every frmMain here reads and writes this folder, so its settings files are shared
        /// between tests.
        /// </summary>
        readonly string home = Application.StartupPath;

        public void Dispose()
        {
            Forget();
        }

        void Forget()
        {
            PrideRex tc = new PrideRex(home);
            // File.Delete does nothing for a missing file, so Forget also works on a clean folder.
            File.Delete(tc.INIFilename);
            File.Delete(tc.DATFilename);
        }

        [Fact]
        public void TheWindowShowsDefaultsOnAFirstStartAndTheSavedSettingsLater()
        {
            Forget();
            using (frmMain first = new frmMain())
            {
                Assert.Equal("", Field<TextBox>(first, "txtPath").Text);
                Assert.Equal("9999999", Field<TextBox>(first, "txtMax").Text);
                Assert.Equal(1, Field<ComboBox>(first, "cboSize").SelectedIndex);
                Assert.True(Field<RadioButton>(first, "rdo4in1_2").Checked);
                // With no picture folder saved, OK and the info button start disabled.
                Assert.False(Field<Button>(first, "cmdOK").Enabled);
                Assert.False(Field<Button>(first, "cmdInfo").Enabled);
            }

            Save(home, tc =>
            {
                tc.TargetPath = "/pictures/"; tc.MaxWallpapers = 50; tc.IntervalMode = 1; tc.CountDownInterval = 5;
                // Each value differs from the defaults above, so the second window proves it read
                // the file; IsHold false is shown as paused.
                tc.IsHold = false; tc.ImageSize = 3; tc.ImageAlign = 0; tc.Blightness = 70; tc.Use4in1 = 1; tc.GrayScale = 2;
            });
            // A comment written into the file does not end the settings read after it.
            string config = new PrideRex(home).INIFilename;
            // The comment is inserted straight after the <Common> tag, before the first setting.
            File.WriteAllText(config, File.ReadAllText(config).Replace("<Common>", "<Common><!-- mine -->"));
            using (frmMain form = new frmMain())
            {
                Assert.Equal("/pictures/", Field<TextBox>(form, "txtPath").Text);
                Assert.Equal("50", Field<TextBox>(form, "txtMax").Text);
                Assert.True(Field<RadioButton>(form, "rdoInterval_1").Checked);
                Assert.Equal("5", Field<TextBox>(form, "txtCountDown").Text);
                Assert.Equal("壁紙切替機能一時停止中", Field<CheckBox>(form, "chkPause").Text);
                Assert.Equal(3, Field<ComboBox>(form, "cboSize").SelectedIndex);
                Assert.True(Field<RadioButton>(form, "rdoAlign_0").Checked);
                // Blightness 70 shows as trackbar position 7 and label 70%, so the bar moves in
                // steps of 10 percent.
                Assert.Equal(7, Field<TrackBar>(form, "tbBlightness").Value);
                Assert.Equal("70%", Field<Label>(form, "lblBlightness").Text);
                Assert.True(Field<RadioButton>(form, "rdo4in1_1").Checked);
                // Use4in1 1 and GrayScale 2 select the radio buttons with the matching suffix.
                Assert.True(Field<RadioButton>(form, "rdoMono_2").Checked);
                Assert.True(Field<Button>(form, "cmdOK").Enabled);
            }
        }

        [Fact]
        public void OkSavesWhatTheWindowShows()
        {
            Save(home, tc => tc.TargetPath = "/pictures/");
            using (frmMain form = new frmMain())
            {
                Field<TextBox>(form, "txtCountDown").Text = "7";
                Field<CheckBox>(form, "chkShuffle").Checked = false;
                Field<RadioButton>(form, "rdoMono_1").Checked = true;
                // Only the count, shuffle and grey-scale controls change, so the path saved before
                // the window opened must come back unchanged.
                Call(form, "cmdOK_Click");
            }
            PrideRex saved = Load(home);
            Assert.Equal(7, saved.CountDownInterval);
            Assert.False(saved.ShuffleDAT);
            Assert.Equal(1, saved.GrayScale);
            Assert.Equal("/pictures/", saved.TargetPath);
        }

        [Fact]
        public void ThePauseButtonTheBrightnessLabelAndTheNumberBoxesFollowTheirControls()
        {
            Forget();
            using (frmMain form = new frmMain())
            {
                CheckBox pause = Field<CheckBox>(form, "chkPause");
                pause.Checked = false;
                Assert.Equal("壁紙切替機能一時停止中", pause.Text);
                Assert.Equal(Color.Red.ToArgb(), pause.ForeColor.ToArgb());
                pause.Checked = true;
                Assert.Equal("壁紙切替機能動作中", pause.Text);
                Assert.Equal(Color.Blue.ToArgb(), pause.ForeColor.ToArgb());

                Field<TrackBar>(form, "tbBlightness").Value = 4;
                // Setting Value in code raises no Scroll event, so the handler is called directly
                // to update the label.
                Call(form, "tbBlightness_Scroll");
                Assert.Equal("40%", Field<Label>(form, "lblBlightness").Text);

                Field<TextBox>(form, "txtMax").Text = "123";
                Assert.Equal(123, Field<NumericUpDown>(form, "nudMax").Value);
                Field<NumericUpDown>(form, "nudCountDown").Value = 9;
                Assert.Equal("9", Field<TextBox>(form, "txtCountDown").Text);
                Field<TextBox>(form, "txtElapsed").Text = "10000";
                // Typing 10000 into the hours box is expected to leave its NumericUpDown at 12.
                Assert.Equal(12, Field<NumericUpDown>(form, "nudElapsed").Value);
            }
        }

        [Fact]
        public void TheInfoDialogShowsTheCurrentWallpaper()
        {
            string dir = NewFolder();
            string a = Picture(dir, "a.png", 40, 30, Color.Red);
            Save(dir, tc => { });
            List(dir, a + ";S=0,G=2");
            Assert.True(Run(dir));

            // The dialog gets the settings the run just saved, so its attribute text and date come
            // from that run.
            PrideRex current = Load(dir);
            using (frmInfo info = new frmInfo(current))
            {
                Assert.Equal(a, info.Controls["txtPath"].Text);
                Assert.Equal("S=0,G=2", info.Controls["lblAttr"].Text);
                // Save turns four-in-one off, so the dialog says いいえ.
                Assert.Equal("いいえ", info.Controls["lbl4in1"].Text);
                Assert.Equal(current.ChangedDate, info.Controls["lblDate"].Text);
            }
        }

        [Fact]
        public void TheExplorerLinkOpensThePictureFolder()
        {
            string bin = NewFolder();
            string said = Path.Combine(bin, "said");
            string explorer = Path.Combine(bin, "explorer.exe");
            // Writes a shell script called explorer.exe that echoes its first argument into said,
            // and chmod makes it executable.
            File.WriteAllText(explorer, "#!/bin/sh\necho \"$1\" > '" + said + "'\n");
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("chmod", "+x " + explorer) { UseShellExecute = false }).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // The colon-separated PATH puts bin first, so the form's launch of explorer finds this
            // script.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                Save(home, tc => tc.TargetPath = "/pictures/");
                using (frmMain form = new frmMain()) Call(form, "lnkExplorer_LinkClicked");
                // The script runs in its own process, so the test polls up to 100 times at 100 ms,
                // about 10 seconds.
                for (int i = 0; i < 100 && !File.Exists(said); i++) Thread.Sleep(100);
                // The saved "/pictures/" arrives without its trailing slash; the newline comes
                // from echo.
                Assert.Equal("/pictures\n", File.ReadAllText(said));
            }
            finally
            {
                // PATH is restored even when the assertion fails.
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }
    }
}
