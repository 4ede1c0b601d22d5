/*
 * Lets the user edit twelve gaze keyboard colors and preview them on five sample buttons before
 * keeping them. The constructor loads a settings object into the color panels with toControls and
 * mirrors them onto the preview with updatePreview; color-panel changes and both preset buttons
 * repeat that preview step. Only OK copies the panel colors back into Settings through
 * updateSettings, so Cancel or any other close leaves Settings unchanged. arrangeControls lays out
 * the preview buttons and color panels when the form is shown and whenever the preview panel
 * resizes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public partial class GazeKeyboardColorsSettingsForm : Form
    {
        /// <summary>
        /// The object that OK writes into; when the caller passes one, its properties are changed
        /// in place rather than the object being replaced.
        /// </summary>
        public GazeKeyboardSettings Settings
        {
            get;
            private set;
        }

        /// <summary>
        /// Preview buttons in left-to-right order, filled by the constructor; arrangeControls
        /// positions them by index.
        /// </summary>
        private System.Windows.Forms.Button[] buttons = new System.Windows.Forms.Button[5];

        public GazeKeyboardColorsSettingsForm(GazeKeyboardSettings settings = null)
        {
            // A null argument falls back to GazeKeyboardSettings.Default.
            Settings = settings ?? GazeKeyboardSettings.Default;
            InitializeComponent();
            // Must come after InitializeComponent, because the button fields are null until it
            // runs.
            buttons[0] = btnDefault;
            buttons[1] = btnVowel;
            buttons[2] = btnActivated;
            buttons[3] = btnReaction;
            buttons[4] = btnSuggestion;
            this.toControls(Settings);
            this.updatePreview();
        }

        private void toControls(GazeKeyboardSettings settings)
        {
            cpBackground.Color = settings.BackgroundColor;
            cpDefaultLetter.Color = settings.DefaultLetterColor;
            cpDefaultBackground.Color = settings.DefaultRegionBackgroundColor;
            cpVowelLetter.Color = settings.VowelLetterColor;
            cpVowelBackground.Color = settings.VowelRegionBackgroundColor;
            cpActivatedLetter.Color = settings.ActivatedLetterColor;
            cpActivatedBackground.Color = settings.ActivatedRegionBackgroundColor;
            cpReactionLetter.Color = settings.ReactionLetterColor;
            cpReactionBackground.Color = settings.ReactionRegionBackgroundColor;
            cpSuggestionLetter.Color = settings.SuggestionTextColor;
            cpSuggestionBackground.Color = settings.SuggestionRegionBackgroundColor;
            // The inactive letter color has no preview button, so it only passes through its panel
            // and back into Settings.
            cpInactiveLetter.Color = settings.InactiveLetterColor;
        }

        private void updatePreview()
        {
            panel.BackColor = cpBackground.Color;
            btnDefault.ForeColor = cpDefaultLetter.Color;
            btnDefault.BackColor = cpDefaultBackground.Color;
            btnVowel.ForeColor = cpVowelLetter.Color;
            btnVowel.BackColor = cpVowelBackground.Color;
            btnActivated.ForeColor = cpActivatedLetter.Color;
            btnActivated.BackColor = cpActivatedBackground.Color;
            btnReaction.ForeColor = cpReactionLetter.Color;
            btnReaction.BackColor = cpReactionBackground.Color;
            btnSuggestion.ForeColor = cpSuggestionLetter.Color;
            btnSuggestion.BackColor = cpSuggestionBackground.Color;
        }

        /// <summary>
        /// Called only from OK, which is why Cancel discards the edits.
        /// </summary>
        private void updateSettings()
        {
            Settings.BackgroundColor = cpBackground.Color;
            Settings.DefaultLetterColor = cpDefaultLetter.Color;
            Settings.DefaultRegionBackgroundColor = cpDefaultBackground.Color;
            Settings.VowelLetterColor = cpVowelLetter.Color;
            Settings.VowelRegionBackgroundColor = cpVowelBackground.Color;
            Settings.ActivatedLetterColor = cpActivatedLetter.Color;
            Settings.ActivatedRegionBackgroundColor = cpActivatedBackground.Color;
            Settings.ReactionLetterColor = cpReactionLetter.Color;
            Settings.ReactionRegionBackgroundColor = cpReactionBackground.Color;
            Settings.SuggestionTextColor = cpSuggestionLetter.Color;
            Settings.SuggestionRegionBackgroundColor = cpSuggestionBackground.Color;
            Settings.InactiveLetterColor = cpInactiveLetter.Color;
        }

        private void arrangeControls(object sender, EventArgs e)
        {
            // Returns until the constructor has filled the array, so a layout event raised before
            // then is ignored.
            if (buttons[0] == null)
                return;
            int margin = 20;
            int buttonsMargin = 20;
            // Five equal columns share the width left after two outer margins and four gaps; for a
            // client width of 486, (486 - 40 - 80) / 5 = 73 by integer division, and any remainder
            // is left unused at the right.
            int width = (panel.ClientSize.Width - 2 * margin - 4 * buttonsMargin) / 5;
            int height = panel.ClientSize.Height - 2 * margin;
            for (int i = 0; i < buttons.Length; i++)
            {
                // In that example each step is 73 + 20 = 93, so the buttons start at 20, 113, 206,
                // 299 and 392.
                buttons[i].Left = margin + i * (width + buttonsMargin);
                buttons[i].Top = margin;
                buttons[i].Width = width;
                buttons[i].Height = height;
            }
            // Only _ColorPanel children are stretched; the preview panel and the bottom buttons
            // rely on their anchors.
            foreach (Control c in this.Controls)
                if (c is _ColorPanel)
                {
                    c.Left = margin;
                    c.Width = this.ClientSize.Width - 2 * margin;
                }
        }

        private void controlPanel_ColorChanged(object sender, EventArgs e)
        {
            this.updatePreview();
        }

        private void btnUseDefaultColors_Click(object sender, EventArgs e)
        {
            // The preset goes into a separate settings object and only into the controls, so
            // Settings stays untouched until OK.
            GazeKeyboardSettings defaultSettings = GazeKeyboardSettings.Default;
            defaultSettings.SetDefaultColors();
            this.toControls(defaultSettings);
            this.updatePreview();
        }

        private void btnUseDarkColors_Click(object sender, EventArgs e)
        {
            GazeKeyboardSettings darkSettings = GazeKeyboardSettings.Default;
            darkSettings.SetDarkColors();
            this.toControls(darkSettings);
            this.updatePreview();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.updateSettings();
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    } // class
} // namespace
