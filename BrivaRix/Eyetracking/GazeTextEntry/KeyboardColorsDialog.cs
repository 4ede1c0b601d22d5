/*
 * Shows three large gaze-operable buttons that switch a shared GazeKeyboardSettings object between
 * its default and dark colour schemes, plus an OK button that closes the dialog. The constructor
 * builds the controls, paints them in the caller's colours, then registers each button with a
 * dwell-time manager that drives the eyetracker named in the settings. A gaze dwell or a mouse
 * click on a scheme button updates Settings and repaints the dialog from it. On each Resize the
 * buttons are laid out again and the gaze regions are moved to the new bounds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BrivaRix.Eyetracking.GazeTextEntry;
using BrivaRix.Eyetracking;
using BrivaRix.Geometry.WindowsForms;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    /// <summary>
    /// Borderless, maximized dialog. Choosing a scheme changes the passed Settings in place and
    /// repaints this dialog in the new colours.
    /// </summary>
    public class KeyboardColorsDialog : Form
    {
        /// <summary>
        /// Set only in the constructor, so the scheme methods change the caller's own object.
        /// </summary>
        public GazeKeyboardSettings Settings { get; private set; }
        /// <summary>
        /// Null until the constructor creates it after InitializeComponent, which is why
        /// arrangeControls checks it first.
        /// </summary>
        GazeDwellTimeControlsManager regionManager;

        public KeyboardColorsDialog(GazeKeyboardSettings settings, Color foregroundColor, Color backgroundColor)
        {
            Settings = settings;

            // Must run first: applyColors and AddRegion both use the buttons, which are still null
            // before this call.
            InitializeComponent();
            // The first colours come from the caller, not from Settings, until a scheme button is
            // chosen.
            applyColors(foregroundColor, backgroundColor);

            //Add regions to RegionManager
            regionManager = new GazeDwellTimeControlsManager(new GazeDwellTimeControlsManagerSettings { Eyetracker = settings.Eyetracker, EyeSide = settings.EyeSide });
            // A gaze dwell on a button runs the same handler as a mouse click, so both paths act
            // alike.
            regionManager.AddRegion(
                btnDefaultColors,
                null,
                false,
                (int _regionId, RegionStateChangedEventArgs _e) => { btnDefaultColors_Click(btnDefaultColors, EventArgs.Empty); },
                null,
                null,
                null);
            regionManager.AddRegion(
                btnDarkColors,
                null,
                false,
                (int _regionId, RegionStateChangedEventArgs _e) => { btnDarkColors_Click(btnDarkColors, EventArgs.Empty); },
                null,
                null,
                null);
            regionManager.AddRegion(
                btnClose,
                null,
                false,
                (int _regionId, RegionStateChangedEventArgs _e) => { btnClose_Click(btnClose, EventArgs.Empty); },
                null,
                null,
                null);
        }

        /// <summary>
        /// The form and all three buttons get the same pair, so no button is highlighted as the
        /// active scheme.
        /// </summary>
        private void applyColors(Color foregroundColor, Color backgroundColor)
        {
            BackColor = backgroundColor;
            ForeColor = foregroundColor;
            btnDefaultColors.BackColor = backgroundColor;
            btnDefaultColors.ForeColor = foregroundColor;
            btnDarkColors.BackColor = backgroundColor;
            btnDarkColors.ForeColor = foregroundColor;
            btnClose.BackColor = backgroundColor;
            btnClose.ForeColor = foregroundColor;
        }

        /// <summary>
        /// Runs on Resize. For a 686×496 client: width = (686-60)/2 = 313 and height = (496-60)/3 =
        /// 145. The colour buttons are 313×290, and OK is 313×145 under the dark button.
        /// </summary>
        private void arrangeControls(object sender, EventArgs e)
        {
            int margin = 20;
            // Three 20 px gaps (left, middle, right) leave two equal columns. Integer division
            // drops any remainder, so the right and bottom edges can get one or two extra pixels.
            int width = (ClientRectangle.Width - 3 * margin) / 2;
            int height = (ClientRectangle.Height - 3 * margin) / 3;

            btnDefaultColors.Left = margin;
            btnDefaultColors.Top = margin;
            btnDefaultColors.Width = width;
            btnDefaultColors.Height = 2 * height;

            btnDarkColors.Left = btnDefaultColors.Right + margin;
            btnDarkColors.Top = margin;
            btnDarkColors.Width = width;
            btnDarkColors.Height = 2 * height;

            // OK sits in the right column under the dark button. The left column holds only the
            // default button, which fills both upper thirds.
            btnClose.Left = btnDarkColors.Left;
            btnClose.Top = btnDarkColors.Bottom + margin;
            btnClose.Width = width;
            btnClose.Height = height;

            // Resize may come before the constructor creates the manager or adds regions. Then
            // there is nothing to update.
            if (regionManager != null && regionManager.Count > 0)
            {
                // Gaze regions must track the new button bounds, or dwell would hit the old
                // positions.
                regionManager.UpdateRegion(btnDefaultColors, btnDefaultColors.Bounds.ToBrivaRixRectangle());
                regionManager.UpdateRegion(btnDarkColors, btnDarkColors.Bounds.ToBrivaRixRectangle());
                regionManager.UpdateRegion(btnClose, btnClose.Bounds.ToBrivaRixRectangle());
            }
        }

        private void btnDefaultColors_Click(object sender, EventArgs e)
        {
            // This changes the shared settings before the repaint reads them back.
            Settings.SetDefaultColors();
            // Repaints from Settings so the dialog shows the scheme just applied.
            applyColors(Settings.DefaultLetterColor, Settings.BackgroundColor);
        }

        private void btnDarkColors_Click(object sender, EventArgs e)
        {
            Settings.SetDarkColors();
            applyColors(Settings.DefaultLetterColor, Settings.BackgroundColor);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // The dwell region for OK also reaches this call, so closing by gaze and by mouse
            // behaves the same.
            Close();
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the container only when called from Dispose and one was created, then hands the
        /// rest to the Form base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the starting positions and sizes. Once Resize fires, arrangeControls replaces them,
        /// and the maximized state sets the final layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnDefaultColors = new BrivaRix.Eyetracking.GazeTextEntry.FlatButton();
            this.btnDarkColors = new BrivaRix.Eyetracking.GazeTextEntry.FlatButton();
            this.btnClose = new BrivaRix.Eyetracking.GazeTextEntry.FlatButton();
            this.SuspendLayout();
            // 
            // btnDefaultColors
            // 
            this.btnDefaultColors.Content = BrivaRix.Eyetracking.GazeTextEntry.FlatButton.ContentType.Drawing;
            this.btnDefaultColors.DisabledBackColor = System.Drawing.SystemColors.Control;
            this.btnDefaultColors.DisabledForeColor = System.Drawing.SystemColors.GrayText;
            this.btnDefaultColors.FlatAppearance.BorderSize = 2;
            this.btnDefaultColors.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDefaultColors.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnDefaultColors.Location = new System.Drawing.Point(12, 12);
            this.btnDefaultColors.Name = "btnDefaultColors";
            this.btnDefaultColors.Pressed = false;
            this.btnDefaultColors.Size = new System.Drawing.Size(309, 305);
            this.btnDefaultColors.TabIndex = 0;
            this.btnDefaultColors.Text = "Default colors";
            this.btnDefaultColors.Text2 = null;
            this.btnDefaultColors.UseVisualStyleBackColor = true;
            this.btnDefaultColors.Click += new System.EventHandler(this.btnDefaultColors_Click);
            // 
            // btnDarkColors
            // 
            this.btnDarkColors.Content = BrivaRix.Eyetracking.GazeTextEntry.FlatButton.ContentType.Drawing;
            this.btnDarkColors.DisabledBackColor = System.Drawing.SystemColors.Control;
            this.btnDarkColors.DisabledForeColor = System.Drawing.SystemColors.GrayText;
            this.btnDarkColors.FlatAppearance.BorderSize = 2;
            this.btnDarkColors.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDarkColors.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnDarkColors.Location = new System.Drawing.Point(348, 12);
            this.btnDarkColors.Name = "btnDarkColors";
            this.btnDarkColors.Pressed = false;
            this.btnDarkColors.Size = new System.Drawing.Size(327, 305);
            this.btnDarkColors.TabIndex = 1;
            this.btnDarkColors.Text = "Dark colors";
            this.btnDarkColors.Text2 = null;
            this.btnDarkColors.UseVisualStyleBackColor = true;
            this.btnDarkColors.Click += new System.EventHandler(this.btnDarkColors_Click);
            // 
            // btnClose
            // 
            this.btnClose.Content = BrivaRix.Eyetracking.GazeTextEntry.FlatButton.ContentType.Drawing;
            this.btnClose.DisabledBackColor = System.Drawing.SystemColors.Control;
            this.btnClose.DisabledForeColor = System.Drawing.SystemColors.GrayText;
            this.btnClose.FlatAppearance.BorderSize = 2;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnClose.Location = new System.Drawing.Point(348, 324);
            this.btnClose.Name = "btnClose";
            this.btnClose.Pressed = false;
            this.btnClose.Size = new System.Drawing.Size(326, 160);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "OK";
            this.btnClose.Text2 = null;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // KeyboardColorsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(686, 496);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnDarkColors);
            this.Controls.Add(this.btnDefaultColors);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "KeyboardColorsDialog";
            this.Text = "Gaze Keyboard Colors Dialog";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Resize += new System.EventHandler(this.arrangeControls);
            this.ResumeLayout(false);
        }

        private FlatButton btnDefaultColors;
        private FlatButton btnDarkColors;
        private FlatButton btnClose;
    }
}
