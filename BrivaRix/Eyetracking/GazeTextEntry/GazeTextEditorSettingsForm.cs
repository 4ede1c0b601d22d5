/*
 * Loads the given GazeTextEditorSettings into a fixed-layout dialog and copies them back only from
 * the OK handler. Until then, the chosen font waits in a field and the colours and dwell time wait
 * in their controls. The caller's settings object is the one that gets changed, so no copy has to
 * be taken back from the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    /// <summary>
    /// Edits the gaze text editor's font, colours and dwell time. OK writes the controls into
    /// EditorSettings and closes with DialogResult.OK; Cancel leaves EditorSettings unchanged.
    /// </summary>
    public class GazeTextEditorSettingsForm : Form
    {
        public GazeTextEditorSettings EditorSettings { get; private set; }

        /// <summary>
        /// This is the font picked so far. It reaches EditorSettings only on OK, so a font that is
        /// picked and then cancelled out of the form changes nothing.
        /// </summary>
        private Font font;
        private Label lbFont = new Label { Location = new Point(12, 17), Size = new Size(380, 20) };
        private System.Windows.Forms.Button btnFont = new System.Windows.Forms.Button { Text = "Font...", Location = new Point(400, 10), Size = new Size(100, 30) };
        private _ColorPanel cpBackground = new _ColorPanel { Label = "Background", Location = new Point(12, 50), Size = new Size(488, 37) };
        private _ColorPanel cpText = new _ColorPanel { Label = "Text", Location = new Point(12, 93), Size = new Size(488, 37) };
        private Label lbDwellTime = new Label { Text = "Dwell time [ms]:", Location = new Point(12, 145), Size = new Size(200, 20) };
        private NumericUpDown nudDwellTime = new NumericUpDown { Minimum = 100, Maximum = 10000, Increment = 100, Location = new Point(400, 143), Size = new Size(100, 22) };
        private System.Windows.Forms.Button btnOK = new System.Windows.Forms.Button { Text = "OK", Location = new Point(344, 185), Size = new Size(75, 30) };
        private System.Windows.Forms.Button btnCancel = new System.Windows.Forms.Button { Text = "Cancel", Location = new Point(425, 185), Size = new Size(75, 30) };

        public GazeTextEditorSettingsForm(GazeTextEditorSettings editorSettings)
        {
            EditorSettings = editorSettings;
            Text = "Editor settings";
            ClientSize = new Size(512, 227);
            // A fixed border and no maximize box keep the controls' absolute locations matching
            // the 512x227 client area.
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.AddRange(new Control[] { lbFont, btnFont, cpBackground, cpText, lbDwellTime, nudDwellTime, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            btnFont.Click += btnFont_Click;
            btnOK.Click += btnOK_Click;

            showFont(editorSettings.Font);
            cpBackground.Color = editorSettings.BackgroundColor;
            cpText.Color = editorSettings.TextColor;
            // NumericUpDown throws when given a value outside 100 to 10000, so a stored dwell time
            // below 100 ms or above 10 s cannot be loaded here. Values between the 100 ms steps,
            // such as 1050, are kept as they are.
            nudDwellTime.Value = (decimal)editorSettings.DwellTime.TotalMilliseconds;
        }

        private void showFont(Font font)
        {
            this.font = font;
            lbFont.Text = "Font: " + font.Name + ", " + font.SizeInPoints + " pt";
        }

        private void btnFont_Click(object sender, EventArgs e)
        {
            // The dialog opens on the font picked so far. Closing it any way but OK keeps that
            // font.
            var fontDialog = new FontDialog { Font = font };
            if (fontDialog.ShowDialog() == DialogResult.OK)
                showFont(fontDialog.Font);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            EditorSettings.Font = font;
            EditorSettings.BackgroundColor = cpBackground.Color;
            EditorSettings.TextColor = cpText.Color;
            // The box holds milliseconds as a decimal, so 1500 becomes a TimeSpan of 1.5 seconds.
            EditorSettings.DwellTime = TimeSpan.FromMilliseconds((double)nudDwellTime.Value);
            // Setting DialogResult closes the form when it is shown as a dialog.
            DialogResult = DialogResult.OK;
        }
    }
}
