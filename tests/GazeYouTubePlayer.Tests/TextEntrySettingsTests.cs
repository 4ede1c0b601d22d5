/*
 * Tests of the gaze text-entry settings: the settings form shows given settings in its controls
 * and OK returns the edits, its colours, editor and additional-settings buttons open modal dialogs
 * whose edits come back, and every settings group survives a save and load through per-profile
 * files. Modal dialogs block the clicking thread, so each dialog's action is queued beforehand
 * with App.WhenShown and runs from a timer while PerformClick waits; a failure there is rethrown
 * by click. Each test instance works on its own profile, whose folder Dispose deletes. A last test
 * checks the bitmap recolouring extension.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrivaRix.Eyetracking.GazeTextEntry;
using QuariLix.Collections;
using Xunit;

namespace GazeYouTubePlayer.Tests
{
    public class TextEntrySettingsTests : IDisposable
    {
        /// <summary>
        /// A fresh Guid in "N" form per test instance keeps each test's profile files apart from
        /// any other run's.
        /// </summary>
        readonly string profile = "test-" + Guid.NewGuid().ToString("N");

        /// <summary>
        /// xUnit calls Dispose after each test; tests that never save leave no folder, hence the
        /// Exists check.
        /// </summary>
        public void Dispose()
        {
            string directory = GazeTextEntrySettings.GetSettingsDirectory(profile);
            if (Directory.Exists(directory)) Directory.Delete(directory, true);
        }

        /// <summary>
        /// Clicks the button and throws the failure of the action on a dialog it showed
        /// </summary>
        static void click(Control form, string buttonName)
        {
            // For a button that opens a modal dialog PerformClick returns only after the dialog is
            // closed, by then the WhenShown action has run.
            App.Find<System.Windows.Forms.Button>(form, buttonName).PerformClick();
            // An assertion failing inside the dialog's action is caught by WhenShown's timer, so
            // it is raised here to fail the test.
            if (App.DialogFailure != null) throw App.DialogFailure;
        }

        static GazeTextEntrySettingsForm showSettingsForm(GazeTextEntrySettings settings, GazeTextEditorSettings editorSettings = null)
        {
            // The form is shown non-modally, so the test can set its controls directly and read
            // form.Settings after OK.
            var form = new GazeTextEntrySettingsForm(settings, editorSettings ?? GazeTextEditorSettings.Default, "profile", false);
            form.Show();
            return form;
        }

        [Fact]
        public void SettingsFormShowsTheSettingsAndOkGivesBackTheEdits()
        {
            var settings = GazeTextEntrySettings.Default;
            settings.KeyboardType = GazeKeyboardType.Blob;
            settings.VocabularySearchMethod = Vocabulary.SearchMethod.Contains;
            settings.QwertyKeyboardAdditionalSettings.SuggestionsPosition = ButtonsKeyboardSettings.SuggestionsPanelPosition.Below;
            using (var form = showSettingsForm(settings))
            {
                // Blob appears as index 5 of the keyboard combo and Contains as index 1 of the
                // search method combo.
                Assert.Equal(5, App.Find<ComboBox>(form, "cbKeyboardType").SelectedIndex);
                Assert.Equal(1, App.Find<ComboBox>(form, "cbSearchMethod").SelectedIndex);

                App.Find<ComboBox>(form, "cbKeyboardType").SelectedIndex = 0;
                // Layout index 1 together with the supervowel box gives QwertyPolishSupervowel, as
                // asserted below.
                App.Find<ComboBox>(form, "cbButtonsLayout").SelectedIndex = 1;
                App.Find<CheckBox>(form, "cbUseSupervowel").Checked = true;
                // The settings started with suggestions Below; clearing the box must turn them to
                // Above.
                App.Find<CheckBox>(form, "cbSuggestionsBelowKeyboard").Checked = false;
                App.Find<NumericUpDown>(form, "nudNumberOfFixedLetters").Value = 3;
                click(form, "btnOK");

                Assert.Equal(GazeKeyboardType.Qwerty, form.Settings.KeyboardType);
                Assert.Equal(3, form.Settings.LevenshteinSearchingSettings.NumberOfFixedLetters);
                Assert.Equal(ButtonsLayoutType.QwertyPolishSupervowel, form.Settings.QwertyKeyboardAdditionalSettings.ButtonsLayout.ButtonsLayoutType);
                Assert.Equal(ButtonsKeyboardSettings.SuggestionsPanelPosition.Above, form.Settings.QwertyKeyboardAdditionalSettings.SuggestionsPosition);
            }
        }

        [Fact]
        public void EditsInTheColoursEditorAndAdditionalDialogsComeBack()
        {
            using (var form = showSettingsForm(GazeTextEntrySettings.Default))
            {
                // Queued before the click because the colours dialog is modal and the click blocks
                // until it closes.
                App.WhenShown<GazeKeyboardColorsSettingsForm>(dialog =>
                {
                    App.Find<_ColorPanel>(dialog, "cpBackground").Color = Color.Red;
                    click(dialog, "btnOK");
                });
                click(form, "btnKeyboardColors");
                // Colours are compared by ToArgb because Color equality also compares whether a
                // colour is named, and Color.Red does not equal an unnamed colour with the same
                // value.
                Assert.Equal(Color.Red.ToArgb(), form.Settings.KeyboardSettings.BackgroundColor.ToArgb());

                App.WhenShown<GazeTextEditorSettingsForm>(dialog =>
                {
                    // The editor dialog has a single NumericUpDown, which holds the dwell time in
                    // milliseconds (2500 gives 2500 ms below).
                    dialog.Controls.OfType<NumericUpDown>().Single().Value = 2500;
                    dialog.AcceptButton.PerformClick();
                });
                click(form, "btnEditorSettings");
                Assert.Equal(TimeSpan.FromMilliseconds(2500), form.EditorSettings.DwellTime);

                App.WhenShown<AdditionalKeyboardSettingsForm>(dialog =>
                {
                    var page = dialog.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>().Single(p => p.Text == "TwoStep");
                    // The grid's object is set through its type descriptor, so the property is
                    // found by name rather than by a compile-time type.
                    var members = (ICustomTypeDescriptor)page.Controls.OfType<PropertyGrid>().Single().SelectedObject;
                    members.GetProperties()["NumberOfFirstStepButtons"].SetValue(members, TwoStepKeyboardSettings._NumberOfFirstStepButtons.Four);
                    dialog.AcceptButton.PerformClick();
                });
                click(form, "btnAdditionalKeyboardSettings");
                Assert.Equal(TwoStepKeyboardSettings._NumberOfFirstStepButtons.Four, form.Settings.TwoStepKeyboardAdditionalSettings.NumberOfFirstStepButtons);
            }
        }

        [Fact]
        public void SettingsRoundTripEveryGroupThroughTheProfileFiles()
        {
            // The Experiment preset is the base; values not set here, such as voice feedback, 12
            // outer fields, progress bars and the QwertyPolish layout, must come back from it.
            var settings = GazeTextEntrySettings.Experiment;
            settings.KeyboardType = GazeKeyboardType.Circle;
            settings.KeyboardSettings.BaseFont = new Font(FontFamily.GenericSerif, 17);
            settings.DoubleQwertyKeyboardAdditionalSettings.NumberOfSuggestions = 2;
            settings.EyeWriteKeyboardAdditionalSettings.ButtonVisibleSize = 77;
            settings.TwoStepKeyboardAdditionalSettings.RelativeSpacing = 0.125;
            settings.ShortMessagesKeyboardAdditionalSettings.MessageBackgroundColor = Color.Teal;
            settings.CircleKeyboardAdditionalSettings.NumberOfNeighbours = 9;
            settings.LevenshteinSearchingSettings.ThresholdLevensteinDistance = 3;
            settings.BlobKeyboardAdditionalSettings.AcumulationLetterColor = Color.Olive;
            // The keyboard settings, editor settings and apps settings are saved separately under
            // the same profile and loaded separately below.
            settings.Save(profile);
            var editor = new GazeTextEditorSettings { TextColor = Color.Navy, Font = new Font(FontFamily.GenericMonospace, 21) };
            editor.Save(profile);
            var apps = GazeTextEntryAppsSettings.Default;
            apps.SetDarkColors();
            apps.Save(profile);

            var loaded = GazeTextEntrySettings.Load(profile);
            Assert.Equal(GazeKeyboardType.Circle, loaded.KeyboardType);
            Assert.True(loaded.UseVoiceFeedback);
            Assert.Equal(17, loaded.KeyboardSettings.BaseFont.Size);
            // Background colour was not changed, so it is compared with the in-memory value rather
            // than a constant.
            Assert.Equal(settings.KeyboardSettings.BackgroundColor.ToArgb(), loaded.KeyboardSettings.BackgroundColor.ToArgb());
            Assert.Equal(ButtonsLayoutType.QwertyPolish, loaded.QwertyKeyboardAdditionalSettings.ButtonsLayout.ButtonsLayoutType);
            Assert.Equal(2, loaded.DoubleQwertyKeyboardAdditionalSettings.NumberOfSuggestions);
            Assert.Equal(12, loaded.QuickWritingKeyboardAdditionaldSettings.NumberOfOuterFields);
            Assert.Equal(77, loaded.EyeWriteKeyboardAdditionalSettings.ButtonVisibleSize);
            Assert.True(loaded.MolecularKeyboardAdditionalSettings.ShowButtonProgressBars);
            Assert.Equal(Color.Olive.ToArgb(), loaded.BlobKeyboardAdditionalSettings.AcumulationLetterColor.ToArgb());
            Assert.Equal(0.125, loaded.TwoStepKeyboardAdditionalSettings.RelativeSpacing);
            Assert.Equal(Color.Teal.ToArgb(), loaded.ShortMessagesKeyboardAdditionalSettings.MessageBackgroundColor.ToArgb());
            Assert.Equal(9, loaded.CircleKeyboardAdditionalSettings.NumberOfNeighbours);
            Assert.Equal(3, loaded.LevenshteinSearchingSettings.ThresholdLevensteinDistance);
            // not saved, as in Default
            Assert.NotNull(loaded.SmoothingFilter);
            // Like the smoothing filter, the runtime analysis settings are present after loading
            // even though they are not saved.
            Assert.NotNull(loaded.EventsRuntimeAnalysisSettings);

            var loadedEditor = GazeTextEntrySettingsHelper.LoadGazeTextEditorSettings(profile);
            Assert.Equal(Color.Navy.ToArgb(), loadedEditor.TextColor.ToArgb());
            Assert.Equal(21, loadedEditor.Font.Size);
            Assert.Equal(Color.Lime.ToArgb(), GazeTextEntrySettingsHelper.LoadGazeTextEntryAppsSettings(profile).WindowForegroundColor.ToArgb());
        }

        [Fact]
        public void LoadGivesNullWhenAGroupFileIsMissingOrBroken()
        {
            GazeTextEntrySettings.Default.Save(profile);
            // One group file is overwritten with text that cannot be parsed; a single bad group
            // makes the whole Load return null.
            File.WriteAllText(GazeTextEntrySettings.GetSettingsFilePath(GazeTextEntrySettings.CircleKeyboardAdditionalSettingsName, profile), "broken");
            Assert.Null(GazeTextEntrySettings.Load(profile));
            // A missing group file makes the whole Load null as well.
            File.Delete(GazeTextEntrySettings.GetSettingsFilePath(GazeTextEntrySettings.CircleKeyboardAdditionalSettingsName, profile));
            Assert.Null(GazeTextEntrySettings.Load(profile));
            // Saving the keyboard settings does not make the editor settings loadable, so a
            // profile without its editor file gives null.
            Assert.Null(GazeTextEntrySettingsHelper.LoadGazeTextEditorSettings(profile));
        }

        [Fact]
        public void ChangeBitmapColorRecoloursOnlyMagentaAndKeepsItsAlpha()
        {
            // A 2 by 1 bitmap: half-transparent magenta at (0, 0) and opaque blue at (1, 0).
            var bitmap = new Bitmap(2, 1);
            bitmap.SetPixel(0, 0, Color.FromArgb(128, Color.Magenta));
            bitmap.SetPixel(1, 0, Color.Blue);
            bitmap.ChangeBitmapColor(Color.Lime);
            // Magenta becomes lime with its 128 alpha kept; the blue pixel is left as it was.
            Assert.Equal(Color.FromArgb(128, Color.Lime).ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(1, 0).ToArgb());
        }
    }
}
