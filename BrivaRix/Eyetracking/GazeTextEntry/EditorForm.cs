using System;
using System.Windows.Forms;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    /// <summary>
    /// Borderless, maximized editor of the text typed so far, worked by gaze dwell (or clicks) on
    /// its buttons: move the cursor, delete the letter or word before it, OK. EditedText holds the
    /// text as it is when the editor closes.
    /// </summary>
    public class EditorForm : DrawingForm
    {
        private int cursor;
        private Label lbText = new Label();
        private FlatButton[] buttons;
        private GazeDwellTimeControlsManager regionManager;

        public string EditedText { get; private set; }

        /// <param name="eyetracker">The tracker of the keyboard, whose gaze works the buttons</param>
        public EditorForm(string text, GazeTextEditorSettings settings, IEyetracker eyetracker)
        {
            EditedText = text;
            cursor = text.Length;
            BackColor = settings.BackgroundColor;
            lbText.Font = settings.Font;
            lbText.ForeColor = settings.TextColor;
            Controls.Add(lbText);

            buttons = new[]
            {
                addButton("◄", settings, () => cursor = Math.Max(0, cursor - 1)),
                addButton("►", settings, () => cursor = Math.Min(EditedText.Length, cursor + 1)),
                addButton("Delete letter", settings, () => deleteBack(false)),
                addButton("Delete word", settings, () => deleteBack(true)),
                addButton("OK", settings, Close),
            };

            regionManager = new GazeDwellTimeControlsManager(new GazeDwellTimeControlsManagerSettings { DwellTime = settings.DwellTime, Eyetracker = eyetracker });
            foreach (var button in buttons)
                regionManager.AddRegion(button, null, false, (_regionId, _e) => button.PerformClick(), null, null, null);
            FormClosed += (s, e) => regionManager.Dispose();
            Resize += arrangeControls;
            arrangeControls(this, EventArgs.Empty);
            showText();
        }

        private FlatButton addButton(string text, GazeTextEditorSettings settings, Action action)
        {
            var button = new FlatButton { Text = text, Content = FlatButton.ContentType.Text, Font = settings.Font, ForeColor = settings.TextColor, BackColor = settings.BackgroundColor };
            button.Click += (s, e) => { action(); showText(); };
            Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Deletes the letter before the cursor, or the word before it with the spaces that follow
        /// the word.
        /// </summary>
        private void deleteBack(bool wholeWord)
        {
            int start = Math.Max(0, cursor - 1);
            if (wholeWord)
            {
                start = cursor;
                while (start > 0 && EditedText[start - 1] == ' ') start--;
                while (start > 0 && EditedText[start - 1] != ' ') start--;
            }
            EditedText = EditedText.Remove(start, cursor - start);
            cursor = start;
        }

        private void showText()
        {
            lbText.Text = EditedText.Insert(cursor, "|");
        }

        /// <summary>
        /// The text takes the upper two thirds of the window, the buttons share the lowest third.
        /// </summary>
        private void arrangeControls(object sender, EventArgs e)
        {
            int margin = 20;
            int width = (ClientSize.Width - (buttons.Length + 1) * margin) / buttons.Length;
            int height = ClientSize.Height / 3 - margin;
            lbText.SetBounds(margin, margin, ClientSize.Width - 2 * margin, ClientSize.Height - height - 3 * margin);
            // The gaze regions follow the buttons' bounds.
            for (int i = 0; i < buttons.Length; i++)
                buttons[i].SetBounds(margin + i * (width + margin), lbText.Bottom + margin, width, height);
        }
    }
}
