/*
 * Tests that drive the settings form from start to finish. Each test starts the app with
 * App.Start, finds controls by name with App.Find and edits them, then closes the form. Where a
 * value must persist, the test reopens the form with App.Restart and reads the value back, which
 * shows that the values left on the form at close are what the next start sees. xUnit builds the
 * class once per test, so the field initializer takes a snapshot of every setting before each test
 * body runs, and Dispose writes that snapshot back and saves it. Dialog tests pass a callback to
 * App.Click, which runs against the dialog that the clicked button opens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrivaRix.Eyetracking.YouTube;
using Xunit;

namespace GazeYouTubePlayer.Tests
{
    public class PlayerAppTests : TempDirectoryTest
    {
        /// <summary>
        /// Maps each App.Settings property name to its value at construction time. Dispose replays
        /// this map, so whatever a test stores is undone before the next test builds a new
        /// instance.
        /// </summary>
        private readonly Dictionary<string, object> foundSettings = App.Settings.Properties.Cast<System.Configuration.SettingsProperty>().ToDictionary(p => p.Name, p => App.Settings[p.Name]);

        /// <summary>
        /// Saves the settings back as the test found them
        /// </summary>
        public override void Dispose()
        {
            // Restores each captured value by name. Save follows so that the stored settings, not
            // just the in-memory ones, return to the found state. base.Dispose runs only after the
            // save.
            foreach (var setting in foundSettings) App.Settings[setting.Key] = setting.Value;
            App.Settings.Save();
            base.Dispose();
        }

        [Fact]
        public void ChangedSettingsComeBackAtTheNextStart()
        {
            using (SettingsForm form = App.Start())
            {
                // These values are set in the first session only. form.Close ends that session, so
                // the second session can only see them through stored settings.
                App.Find<NumericUpDown>(form, "nudDwellTime").Value = 1234;
                App.Find<ComboBox>(form, "cbEyeSide").SelectedIndex = 1;
                App.Find<ComboBox>(form, "cbPlaybackControlMode").SelectedIndex = 5;
                App.Find<TextBox>(form, "tbVideoId").Text = "Qm7tR2xLp0a";
                App.Find<CheckBox>(form, "cbSearchButtonVisible").Checked = false;
                // The restart check below reads this choice by the item's text, not its index, so
                // it also depends on the combo box's item order.
                App.Find<ComboBox>(form, "cbEyetrackerType").SelectedIndex = 1;
                App.Find<TextBox>(form, "tbServerIp").Text = "127.0.0.2";
                form.Close();
            }

            // App.Restart gives a fresh form whose controls are filled from what the first session
            // left behind.
            using (SettingsForm form = App.Restart())
            {
                Assert.Equal(1234, App.Find<NumericUpDown>(form, "nudDwellTime").Value);
                Assert.Equal(1, App.Find<ComboBox>(form, "cbEyeSide").SelectedIndex);
                Assert.Equal(5, App.Find<ComboBox>(form, "cbPlaybackControlMode").SelectedIndex);
                Assert.Equal("Qm7tR2xLp0a", App.Find<TextBox>(form, "tbVideoId").Text);
                Assert.False(App.Find<CheckBox>(form, "cbSearchButtonVisible").Checked);
                Assert.Equal("SMI", App.Find<ComboBox>(form, "cbEyetrackerType").SelectedItem);
                Assert.Equal("127.0.0.2", App.Find<TextBox>(form, "tbServerIp").Text);
                // Sets the search button check box back to checked before this second close, so
                // the unchecked value is not the one stored.
                App.Find<CheckBox>(form, "cbSearchButtonVisible").Checked = true;
                form.Close();
            }
        }

        [Fact]
        public void SearchPutsTheFirstVideoFoundIntoTheIdBoxAndAnEmptySearchChangesNothing()
        {
            using (SettingsForm form = App.Start())
            {
                // Non-empty keywords put the first result's id into the video id box. The keyboard
                // search test elsewhere expects the same id for a similar query.
                App.Find<TextBox>(form, "tbSearchKeywords").Text = "piano lesson";
                App.Click(form, "btnSearch");
                Assert.Equal("Lx5Vn0Rk7uB", App.Find<TextBox>(form, "tbVideoId").Text);

                // An empty search leaves the id box holding the earlier result rather than
                // clearing it.
                App.Find<TextBox>(form, "tbSearchKeywords").Text = "";
                App.Click(form, "btnSearch");
                Assert.Equal("Lx5Vn0Rk7uB", App.Find<TextBox>(form, "tbVideoId").Text);
                form.Close();
            }
        }

        [Fact]
        public void GazeKeyboardSettingsEditedInTheDialogAreKeptForTheNextStart()
        {
            // Records the toggled value so the second session can be compared against it, whatever
            // the starting value was.
            bool highlighted = false;
            using (SettingsForm form = App.Start())
            {
                App.Click(form, "btnKeyboardSettings", dialog =>
                {
                    CheckBox box = App.Find<CheckBox>(dialog, "cbHighlightVowels");
                    // Toggling, rather than setting a fixed value, guarantees a change from
                    // whatever was stored.
                    highlighted = box.Checked = !box.Checked;
                    // OK commits the dialog; without it the change would not be kept for the
                    // restart.
                    App.Find<Button>(dialog, "btnOK").PerformClick();
                });
                form.Close();
            }

            using (SettingsForm form = App.Restart())
            {
                App.Click(form, "btnKeyboardSettings", dialog => Assert.Equal(highlighted, App.Find<CheckBox>(dialog, "cbHighlightVowels").Checked));
                form.Close();
            }
        }

        [Fact]
        public void GazeGesturesSettingsEditedInTheDialogAreKeptForTheNextStart()
        {
            // Finds the pause-delay box by position: the second NumericUpDown among the children
            // of the dialog's first control. Reordering that dialog's layout would point this at
            // another box.
            Func<Form, NumericUpDown> pauseDelay = dialog => dialog.Controls[0].Controls.OfType<NumericUpDown>().ElementAt(1);
            using (SettingsForm form = App.Start())
            {
                App.Click(form, "btnGazeGesturesSettings", dialog =>
                {
                    // Sets 1500 and commits through the dialog's AcceptButton rather than a named
                    // button.
                    pauseDelay(dialog).Value = 1500;
                    ((Button)dialog.AcceptButton).PerformClick();
                });
                form.Close();
            }

            // Read inside the dialog callback and asserted after the form is closed, so a failure
            // does not leave the form open.
            decimal kept = 0;
            using (SettingsForm form = App.Restart())
            {
                App.Click(form, "btnGazeGesturesSettings", dialog => kept = pauseDelay(dialog).Value);
                form.Close();
            }
            Assert.Equal(1500, kept);
        }

        [Fact]
        public void AboutOpens()
        {
            // Captures whatever form the button opened. The type is checked only after the
            // settings form is disposed.
            Form shown = null;
            using (SettingsForm form = App.Start())
            {
                App.Click(form, "btnAbout", dialog => shown = dialog);
                form.Close();
            }
            Assert.IsType<AboutForm>(shown);
        }

        [Fact]
        public void RunChecksTheSubjectInExperimentsExportsTheSettingsAndStopsAtTheTrialCheck()
        {
            // The message the run stops with at the trial check; it contains a line break.
            const string trialExpired = "Trial version expired.\nContact: contact@vendor.example to get full version";
            RunIn();
            using (SettingsForm form = App.Start())
            {
                // App.Click returns the messages shown during the click, in order. Without
                // experiment mode the only message is the trial one.
                Assert.Equal(new[] { trialExpired }, App.Click(form, "btnRun"));

                App.Find<CheckBox>(form, "cbExperiment").Checked = true;
                // A name of only whitespace counts as missing.
                App.Find<TextBox>(form, "tbSubjectName").Text = " ";
                Assert.Equal(new[] { "Running in an experiment mode", "Enter subject's name first" }, App.Click(form, "btnRun"));
                App.Find<TextBox>(form, "tbSubjectName").Text = "Anna/1";
                // A name containing '/' is rejected because it becomes part of a file name. Only
                // the last message is checked.
                Assert.Equal("Incorrect subject's name (it will be part of the filename). Please correct", App.Click(form, "btnRun").Last());
                // The rejected attempts must not have written any file to the current directory.
                Assert.Empty(Directory.GetFiles("."));

                App.Find<TextBox>(form, "tbSubjectName").Text = "Anna";
                Assert.Equal(new[] { "Running in an experiment mode", trialExpired }, App.Click(form, "btnRun"));
                // Single fails on zero matches or more than one, so the accepted run wrote exactly
                // one export file named after the subject.
                string[] export = File.ReadAllLines(Directory.GetFiles(".", "GazeYouTubePlayer Anna Settings *.txt").Single());
                // Export lines take the form "Name: current (default)". ExperimentEnabled reads
                // True against a default of False, and DwellTime reads the box's current value
                // against 5000.
                Assert.Contains("ExperimentEnabled: True (False)", export);
                Assert.Contains("DwellTime: " + App.Find<NumericUpDown>(form, "nudDwellTime").Value + " (5000)", export);

                // Turned off before closing, so experiment mode is not stored for later starts.
                App.Find<CheckBox>(form, "cbExperiment").Checked = false;
                form.Close();
            }
        }

        [Fact]
        public void ExperimentModeLocksTheSearchButtonAwayAndTheLongVideoInPlace()
        {
            using (SettingsForm form = App.Start())
            {
                App.Find<CheckBox>(form, "cbSearchButtonVisible").Checked = true;
                // RelatedVideosPerScreen is static and shared across the process; it reads 3
                // outside experiment mode.
                Assert.Equal(3, GazeInteractionSettings.RelatedVideosPerScreen);

                App.Find<CheckBox>(form, "cbExperiment").Checked = true;
                // With experiment mode on and the default long video chosen, the form fixes the id
                // box to one video. It also disables and unchecks the search button, disables the
                // keyboard settings, and raises the related videos per screen to 4.
                App.Find<CheckBox>(form, "cbUseDefaultLongVideo").Checked = true;
                Assert.Equal("j4XpSxP6wfE", App.Find<TextBox>(form, "tbVideoId").Text);
                Assert.False(App.Find<Button>(form, "btnSearch").Enabled);
                Assert.False(App.Find<CheckBox>(form, "cbSearchButtonVisible").Checked);
                Assert.False(App.Find<Button>(form, "btnKeyboardSettings").Enabled);
                Assert.Equal(4, GazeInteractionSettings.RelatedVideosPerScreen);

                // Undoes the setup in reverse order: long video off, then experiment off, then the
                // search button back on.
                App.Find<CheckBox>(form, "cbUseDefaultLongVideo").Checked = false;
                App.Find<CheckBox>(form, "cbExperiment").Checked = false;
                App.Find<CheckBox>(form, "cbSearchButtonVisible").Checked = true;
                form.Close();
            }
        }

        [Fact]
        public void GestureLevelsGrowWithTheThresholdsUpToThreeForWindingAndDirectionsFollowTheLongerAxis()
        {
            // A new instance computes levels from displacement until Mode is changed below.
            var settings = new GazeGestureSettings();
            DateTime start = DateTime.Now;
            // Builds a sample at (x, y) timed seconds after a shared start, so each call controls
            // both distance and duration.
            Func<float, float, double, GesturesEyeDataSample> sample = (x, y, seconds) =>
                new GesturesEyeDataSample() { PositionF = new BrivaRix.Geometry.PointF(x, y), Time = start.AddSeconds(seconds) };
            GesturesEyeDataSample origin = sample(0, 0, 0);

            // A horizontal move of 199 gives wind level 0, and 2000 gives 3. The same 2000 move
            // gives volume 20, so volume is on its own scale.
            Assert.Equal(0, settings.GetWindLevelFromEyeData(origin, sample(199, 0, 9)));
            Assert.Equal(3, settings.GetWindLevelFromEyeData(origin, sample(2000, 0, 9)));
            Assert.Equal(20, settings.GetSoundVolumeLevelFromEyeData(origin, sample(2000, 0, 9)));

            settings.Mode = GazeGestureSettings.LevelCalculatingMode.FromDuration;
            // In duration mode only time counts: 2.5 s gives brightness 2 for a (500, 500) move,
            // and wind 1 with no move at all.
            Assert.Equal(2, settings.GetBrightnessLevelFromEyeData(origin, sample(500, 500, 2.5)));
            Assert.Equal(1, settings.GetWindLevelFromEyeData(origin, sample(0, 0, 2.5)));

            // Identical samples give Still. (-5, 4) has the longer x axis, so it gives Left. (5,
            // 5) is a tie and gives Down, so ties go to the vertical axis. (3, -5) gives Up, so a
            // negative y means up, as in screen coordinates.
            Assert.Equal(GazeGestureSettings.EyeTranslationDirection.Still, settings.GetDirectionFromEyeData(origin, origin));
            Assert.Equal(GazeGestureSettings.EyeTranslationDirection.Left, settings.GetDirectionFromEyeData(origin, sample(-5, 4, 0)));
            Assert.Equal(GazeGestureSettings.EyeTranslationDirection.Down, settings.GetDirectionFromEyeData(origin, sample(5, 5, 0)));
            Assert.Equal(GazeGestureSettings.EyeTranslationDirection.Up, settings.GetDirectionFromEyeData(origin, sample(3, -5, 0)));
        }
    }
}
