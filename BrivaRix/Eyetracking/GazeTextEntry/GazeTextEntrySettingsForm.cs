/*
 * Lets the user edit a GazeTextEntrySettings and a GazeTextEditorSettings through a dialog. The
 * constructor loads the stored values into the controls with toControls. OK writes the control
 * values back into the current Settings object with fromControls and closes, and Cancel closes
 * without writing. The three sub-dialog buttons replace Settings.KeyboardSettings, EditorSettings
 * or Settings as soon as they return, so Cancel does not undo those changes. Callers read the
 * Settings and EditorSettings properties after the dialog closes.
 */
using System;
using System.Windows.Forms;
using BrivaRix.Eyetracking.GazeTextEntry;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public partial class GazeTextEntrySettingsForm : Form
    {
        /// <summary>
        /// fromControls writes into this object in place, so the instance passed to the constructor
        /// is changed, unless the additional-settings dialog has swapped it for another one first.
        /// </summary>
        public GazeTextEntrySettings Settings { get; private set; }
        /// <summary>
        /// fromControls never touches this. It changes only when the editor dialog returns OK.
        /// </summary>
        public GazeTextEditorSettings EditorSettings { get; private set; }
        /// <summary>
        /// Kept only to pass to the additional keyboard settings dialog.
        /// </summary>
        private string profileName;

        public GazeTextEntrySettingsForm(GazeTextEntrySettings settings, GazeTextEditorSettings editorSettings, string profileName, bool lockKeyboardType = false)
        {
            InitializeComponent();
            this.profileName = profileName;
            this.Settings = settings;
            this.EditorSettings = editorSettings;

            // Setting the indices to 0 first gives each combo a valid selection when toControls
            // skips it. Setting the keyboard type raises SelectedIndexChanged, which enables or
            // disables the dependent controls.
            cbKeyboardType.SelectedIndex = 0;
            cbButtonsLayout.SelectedIndex = 0;
            cbSearchMethod.SelectedIndex = 0;

            // Only the control is locked. toControls still shows the stored keyboard type, and
            // fromControls still writes it back.
            if (lockKeyboardType)
            {
                lbKeyboardType.Enabled = false;
                cbKeyboardType.Enabled = false;
            }

            // This runs last so that the stored values replace the defaults set above.
            toControls();
        }

        /// <summary>
        /// Turns a layout-combo index into a layout type. The supervowel flag matters only for the
        /// two Qwerty entries. For example, index 1 with the flag set gives QwertyPolishSupervowel,
        /// while index 3 gives Dvorak either way. Any other index, such as -1, falls back to plain
        /// or supervowel Qwerty.
        /// </summary>
        private ButtonsLayoutType getButtonsLayoutType(int i, bool useSupervowel)
        {
            switch (i)
            {
                case 0:
                    return useSupervowel ? ButtonsLayoutType.QwertySupervowel : ButtonsLayoutType.Qwerty;
                case 1:
                    return useSupervowel ? ButtonsLayoutType.QwertyPolishSupervowel : ButtonsLayoutType.QwertyPolish;
                case 2:
                    return ButtonsLayoutType.Alphabetic;
                case 3:
                    return ButtonsLayoutType.Dvorak;
                case 4:
                    return ButtonsLayoutType.Colemak;
                case 5:
                    return ButtonsLayoutType.Workman;
                default:
                    return useSupervowel ? ButtonsLayoutType.QwertySupervowel : ButtonsLayoutType.Qwerty;
            }
        }

        /// <summary>
        /// The inverse of getButtonsLayoutType. Both supervowel variants collapse onto their base
        /// entry, and the flag comes back through the UseSupervowel checkbox. For example,
        /// QwertyPolishSupervowel gives 1, and on OK, index 1 with the checkbox still set rebuilds
        /// QwertyPolishSupervowel.
        /// </summary>
        private int getIndexForButtonsLayout(ButtonsLayoutType buttonsLayoutType)
        {
            switch (buttonsLayoutType)
            {
                case ButtonsLayoutType.Qwerty:
                case ButtonsLayoutType.QwertySupervowel:
                    return 0;
                case ButtonsLayoutType.QwertyPolish:
                case ButtonsLayoutType.QwertyPolishSupervowel:
                    return 1;
                case ButtonsLayoutType.Alphabetic:
                    return 2;
                case ButtonsLayoutType.Dvorak:
                    return 3;
                case ButtonsLayoutType.Colemak:
                    return 4;
                case ButtonsLayoutType.Workman:
                    return 5;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The layout, progress-bar and fixation controls are enabled for indices 0, 1, 4, 5 and 6,
        /// and disabled for 2, 3, 7 and 8. Suggestions below the keyboard is enabled only for index
        /// 0. A disabled control keeps its checked state, and fromControls still reads it.
        /// </summary>
        private void cbKeyboardType_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool enabled = cbKeyboardType.SelectedIndex <= 1 || (cbKeyboardType.SelectedIndex >= 4 && cbKeyboardType.SelectedIndex <= 6);


            this.cbButtonsLayout.Enabled = enabled;
            this.cbShowButtonsProgressBars.Enabled = enabled;
            this.cbPreferFixationOverDwellTime.Enabled = enabled;
            this.cbSuggestionsBelowKeyboard.Enabled = cbKeyboardType.SelectedIndex == 0;
        }

        private void toControls()
        {
            //settings
            cbSearchMethod.SelectedIndex = (int)Settings.VocabularySearchMethod;
            // NumericUpDown.Value throws if a stored value lies outside the control's
            // Minimum..Maximum range.
            nudNumberOfFixedLetters.Value = Settings.LevenshteinSearchingSettings.NumberOfFixedLetters;
            nudMaximalLevensteinDistance.Value = Settings.LevenshteinSearchingSettings.ThresholdLevensteinDistance;
            cbUseVoiceFeedback.Checked = Settings.UseVoiceFeedback;
            cbMouseClickingEnabled.Checked = Settings.KeyboardSettings.MouseAndTappingEnabled;
            cbHardwareKeyboardEnabled.Checked = Settings.KeyboardSettings.HardwareKeyboardEnabled;
            cbPreferFixationOverDwellTime.Checked = Settings.PreferFixationOverDwellTime;
            // Maps the enum to the combo's item order. An unlisted type leaves the selection as it
            // was, index 0 from the constructor.
            switch (Settings.KeyboardType)
            {
                case GazeKeyboardType.Qwerty:
                    cbKeyboardType.SelectedIndex = 0;
                    break;

                case GazeKeyboardType.DoubleQwerty:
                    cbKeyboardType.SelectedIndex = 1;
                    break;

                case GazeKeyboardType.QuickWriting:
                    cbKeyboardType.SelectedIndex = 2;
                    break;

                case GazeKeyboardType.EyeWrite:
                    cbKeyboardType.SelectedIndex = 3;
                    break;

                case GazeKeyboardType.Molecular:
                    cbKeyboardType.SelectedIndex = 4;
                    break;

                case GazeKeyboardType.Blob:
                    cbKeyboardType.SelectedIndex = 5;
                    break;

                case GazeKeyboardType.TwoStep:
                    cbKeyboardType.SelectedIndex = 6;
                    break;

                case GazeKeyboardType.ShortMessages:
                    cbKeyboardType.SelectedIndex = 7;
                    break;

                case GazeKeyboardType.Circle:
                    cbKeyboardType.SelectedIndex = 8;
                    break;

                default:
                    break;
            }

            //all keyboards
            cbSuggestionsEnabled.Checked = Settings.KeyboardSettings.SuggestionsEnabled;
            nudNumberOfSuggestedLetters.Value = Settings.KeyboardSettings.NumberOfSuggestedLetters;
            cbHighlightVowels.Checked = Settings.KeyboardSettings.HighlightVowels;
            cbUseSupervowel.Checked = Settings.KeyboardSettings.UseSupervowel;
            // The TimeSpan is shown as seconds. fromControls turns it back with
            // TimeSpan.FromSeconds.
            nudInitialIInactivityTime.Value = (decimal)Settings.KeyboardSettings.InitialInactivityTime.TotalSeconds;
            // Opacity is a 0..1 fraction and the track bar runs 0..100. For example, 0.9 becomes
            // 90. It is rounded, so 0.29, whose product is 28.999..., stays 29.
            tbOpacity.Value = (int)Math.Round(Settings.KeyboardSettings.Opacity * 100);

            //buttons only
            object ko = Settings.GetKeyboardAdditionalSettings(Settings.KeyboardType);
            // The buttons-only controls are loaded only when the stored keyboard type has
            // ButtonsKeyboardSettings. Otherwise they keep their designer or constructor defaults.
            if (ko is ButtonsKeyboardSettings)
            {
                ButtonsKeyboardSettings bks = ko as ButtonsKeyboardSettings;
                cbButtonsLayout.SelectedIndex = getIndexForButtonsLayout(bks.ButtonsLayout.ButtonsLayoutType);
                cbSuggestionsBelowKeyboard.Checked = bks.SuggestionsPosition == ButtonsKeyboardSettings.SuggestionsPanelPosition.Below;
                cbShowButtonsProgressBars.Checked = bks.ShowButtonProgressBars;
                cbRoundButtons.Checked = bks.RoundButtons;
            }
        }

        private void fromControls()
        {
            //settings
            Settings.VocabularySearchMethod = (QuariLix.Collections.Vocabulary.SearchMethod)cbSearchMethod.SelectedIndex;
            // The decimal-to-int casts truncate toward zero.
            Settings.LevenshteinSearchingSettings.NumberOfFixedLetters = (int)nudNumberOfFixedLetters.Value;
            Settings.LevenshteinSearchingSettings.ThresholdLevensteinDistance = (int)nudMaximalLevensteinDistance.Value;
            Settings.UseVoiceFeedback = cbUseVoiceFeedback.Checked;
            Settings.KeyboardSettings.MouseAndTappingEnabled = cbMouseClickingEnabled.Checked;
            Settings.KeyboardSettings.HardwareKeyboardEnabled = cbHardwareKeyboardEnabled.Checked;
            Settings.PreferFixationOverDwellTime = cbPreferFixationOverDwellTime.Checked;
            // With no selection (-1), no case matches and KeyboardType keeps its previous value.
            switch (cbKeyboardType.SelectedIndex)
            {
                case 0:
                    Settings.KeyboardType = GazeKeyboardType.Qwerty;
                    break;
                case 1:
                    Settings.KeyboardType = GazeKeyboardType.DoubleQwerty;
                    break;
                case 2:
                    Settings.KeyboardType = GazeKeyboardType.QuickWriting;
                    break;
                case 3:
                    Settings.KeyboardType = GazeKeyboardType.EyeWrite;
                    break;
                case 4:
                    Settings.KeyboardType = GazeKeyboardType.Molecular;
                    break;
                case 5:
                    Settings.KeyboardType = GazeKeyboardType.Blob;
                    break;
                case 6:
                    Settings.KeyboardType = GazeKeyboardType.TwoStep;
                    break;
                case 7:
                    Settings.KeyboardType = GazeKeyboardType.ShortMessages;
                    break;
                case 8:
                    Settings.KeyboardType = GazeKeyboardType.Circle;
                    break;
            }

            //all keyboards
            Settings.KeyboardSettings.SuggestionsEnabled = cbSuggestionsEnabled.Checked;
            Settings.KeyboardSettings.NumberOfSuggestedLetters = (int)nudNumberOfSuggestedLetters.Value;
            Settings.KeyboardSettings.HighlightVowels = cbHighlightVowels.Checked;
            Settings.KeyboardSettings.UseSupervowel = cbUseSupervowel.Checked;
            // For example, a value of 2 gives a two-second TimeSpan.
            Settings.KeyboardSettings.InitialInactivityTime = TimeSpan.FromSeconds((double)nudInitialIInactivityTime.Value);
            // Reverses toControls' scaling: 90 becomes 0.9.
            Settings.KeyboardSettings.Opacity = ((double)tbOpacity.Value) / 100;

            //buttons only
            object ko = Settings.GetKeyboardAdditionalSettings(Settings.KeyboardType);
            // KeyboardType and UseSupervowel are written above, before this point. So the
            // additional settings are fetched for the newly chosen keyboard type, and the layout
            // uses the new supervowel flag. For example, index 0 with supervowel checked stores
            // QwertySupervowel.
            if (ko is ButtonsKeyboardSettings)
            {
                (ko as ButtonsKeyboardSettings).ButtonsLayout = ButtonsLayout.GetButtonsLayout(getButtonsLayoutType(this.cbButtonsLayout.SelectedIndex, Settings.KeyboardSettings.UseSupervowel));
                ButtonsKeyboardSettings bs = ko as ButtonsKeyboardSettings;
                // An unchecked box stores Above, so a position that was neither Below nor Above
                // becomes Above after OK.
                bs.SuggestionsPosition = cbSuggestionsBelowKeyboard.Checked ? ButtonsKeyboardSettings.SuggestionsPanelPosition.Below : ButtonsKeyboardSettings.SuggestionsPanelPosition.Above;
                bs.ShowButtonProgressBars = cbShowButtonsProgressBars.Checked;
                bs.RoundButtons = cbRoundButtons.Checked;
            }
        }

        /// <summary>
        /// The only path that copies control values into Settings.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            fromControls();
            this.Close();
        }

        /// <summary>
        /// Closes without fromControls, but changes already made by the sub-dialogs stay in place.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnKeyboardColors_Click(object sender, EventArgs e)
        {
            // The colors dialog gets the current KeyboardSettings, and its result replaces them
            // only on OK. fromControls then writes the keyboard-wide values into whichever object
            // is current at that point.
            GazeKeyboardColorsSettingsForm gksf = new GazeKeyboardColorsSettingsForm(Settings.KeyboardSettings);
            if (gksf.ShowDialog() == DialogResult.OK)
            {
                Settings.KeyboardSettings = gksf.Settings;
            }
            gksf.Dispose();
        }

        private void btnEditorSettings_Click(object sender, EventArgs e)
        {
            // The editor settings are replaced only when the dialog returns OK.
            GazeTextEditorSettingsForm gff = new GazeTextEditorSettingsForm(EditorSettings);
            if (gff.ShowDialog() == DialogResult.OK)
            {
                EditorSettings = gff.EditorSettings;
            }
        }

        private void btnAdditionalKeyboardSettings_Click(object sender, EventArgs e)
        {
            AdditionalKeyboardSettingsForm akf = new AdditionalKeyboardSettingsForm(this.Settings, this.profileName);
            akf.ShowDialog();
            // Settings is replaced whatever the dialog returns. The controls are not reloaded, so
            // pressing OK afterwards writes their current values over the new object's matching
            // fields.
            this.Settings = akf.TextEntrySettings;
        }
    }
}
