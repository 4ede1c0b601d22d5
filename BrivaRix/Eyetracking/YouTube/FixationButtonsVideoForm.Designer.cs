namespace BrivaRix.Eyetracking.YouTube {
    partial class FixationButtonsVideoForm {
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta składników

        /// <summary>
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować
        /// zawartość tej metody z edytorem kodu.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.btnBrightnessUp = new System.Windows.Forms.Button();
            this.btnBrightnessDown = new System.Windows.Forms.Button();
            this.btnPlayPause = new System.Windows.Forms.Button();
            this.btnVolumeUp = new System.Windows.Forms.Button();
            this.btnVolumeDown = new System.Windows.Forms.Button();
            this.btnFastForward = new System.Windows.Forms.Button();
            this.btnRewind = new System.Windows.Forms.Button();
            this.timerWyłączającyRamki = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lbProgressBarContent
            // 
            this.lbProgressBarContent.Text = "Volume:";
            // 
            // btnRelatedVideoUp
            // 
            this.btnRelatedVideoUp.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnRelatedVideoUp.FlatAppearance.BorderSize = 3;
            // 
            // btnRelatedVideoDown
            // 
            this.btnRelatedVideoDown.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnRelatedVideoDown.FlatAppearance.BorderSize = 3;
            // 
            // progressBar
            // 
            this.progressBar.Maximum = 10000;
            this.progressBar.Step = 1;
            this.progressBar.TickFrequency = 2500F;
            this.progressBar.Value = 1000;
            // 
            // btnBrightnessUp
            // 
            this.btnBrightnessUp.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnBrightnessUp.FlatAppearance.BorderSize = 3;
            this.btnBrightnessUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrightnessUp.Image = global::BrivaRix.Eyetracking.YouTube.Properties.Resources.brightnessup;
            this.btnBrightnessUp.Location = new System.Drawing.Point(714, 687);
            this.btnBrightnessUp.Name = "btnBrightnessUp";
            this.btnBrightnessUp.Size = new System.Drawing.Size(210, 70);
            this.btnBrightnessUp.TabIndex = 28;
            this.btnBrightnessUp.UseVisualStyleBackColor = true;
            this.btnBrightnessUp.Click += new System.EventHandler(this.btnBrightnessUp_Click);
            // 
            // btnBrightnessDown
            // 
            this.btnBrightnessDown.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnBrightnessDown.FlatAppearance.BorderSize = 3;
            this.btnBrightnessDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrightnessDown.Image = global::BrivaRix.Eyetracking.YouTube.Properties.Resources.brightnessdown;
            this.btnBrightnessDown.Location = new System.Drawing.Point(482, 687);
            this.btnBrightnessDown.Name = "btnBrightnessDown";
            this.btnBrightnessDown.Size = new System.Drawing.Size(210, 70);
            this.btnBrightnessDown.TabIndex = 27;
            this.btnBrightnessDown.UseVisualStyleBackColor = true;
            this.btnBrightnessDown.Click += new System.EventHandler(this.btnBrightnessDown_Click);
            // 
            // btnPlayPause
            // 
            this.btnPlayPause.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnPlayPause.FlatAppearance.BorderSize = 3;
            this.btnPlayPause.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPlayPause.Image = global::BrivaRix.Eyetracking.YouTube.Properties.Resources.playpause3;
            this.btnPlayPause.Location = new System.Drawing.Point(12, 687);
            this.btnPlayPause.Name = "btnPlayPause";
            this.btnPlayPause.Size = new System.Drawing.Size(447, 70);
            this.btnPlayPause.TabIndex = 26;
            this.btnPlayPause.UseVisualStyleBackColor = true;
            this.btnPlayPause.Click += new System.EventHandler(this.btnPlayPause_Click);
            // 
            // btnVolumeUp
            // 
            this.btnVolumeUp.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnVolumeUp.FlatAppearance.BorderSize = 3;
            this.btnVolumeUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVolumeUp.Image = global::BrivaRix.Eyetracking.YouTube.Properties.Resources.volumeup;
            this.btnVolumeUp.Location = new System.Drawing.Point(714, 593);
            this.btnVolumeUp.Name = "btnVolumeUp";
            this.btnVolumeUp.Size = new System.Drawing.Size(210, 70);
            this.btnVolumeUp.TabIndex = 25;
            this.btnVolumeUp.UseVisualStyleBackColor = true;
            this.btnVolumeUp.Click += new System.EventHandler(this.btnVolumeUp_Click);
            // 
            // btnVolumeDown
            // 
            this.btnVolumeDown.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnVolumeDown.FlatAppearance.BorderSize = 3;
            this.btnVolumeDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVolumeDown.Image = global::BrivaRix.Eyetracking.YouTube.Properties.Resources.volumedown;
            this.btnVolumeDown.Location = new System.Drawing.Point(482, 593);
            this.btnVolumeDown.Name = "btnVolumeDown";
            this.btnVolumeDown.Size = new System.Drawing.Size(210, 70);
            this.btnVolumeDown.TabIndex = 24;
            this.btnVolumeDown.UseVisualStyleBackColor = true;
            this.btnVolumeDown.Click += new System.EventHandler(this.btnVolumeDown_Click);
            // 
            // btnFastForward
            // 
            this.btnFastForward.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnFastForward.FlatAppearance.BorderSize = 3;
            this.btnFastForward.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFastForward.Image = global::BrivaRix.Eyetracking.YouTube.Properties.Resources.doublefastforward;
            this.btnFastForward.Location = new System.Drawing.Point(249, 593);
            this.btnFastForward.Name = "btnFastForward";
            this.btnFastForward.Size = new System.Drawing.Size(210, 70);
            this.btnFastForward.TabIndex = 23;
            this.btnFastForward.UseVisualStyleBackColor = true;
            this.btnFastForward.Click += new System.EventHandler(this.btnFastForward_Click);
            // 
            // btnRewind
            // 
            this.btnRewind.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnRewind.FlatAppearance.BorderSize = 3;
            this.btnRewind.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRewind.Image = global::BrivaRix.Eyetracking.YouTube.Properties.Resources.doublerewind;
            this.btnRewind.Location = new System.Drawing.Point(12, 593);
            this.btnRewind.Name = "btnRewind";
            this.btnRewind.Size = new System.Drawing.Size(210, 70);
            this.btnRewind.TabIndex = 22;
            this.btnRewind.UseVisualStyleBackColor = true;
            this.btnRewind.Click += new System.EventHandler(this.btnRewind_Click);
            // 
            // timerWyłączającyRamki
            // 
            this.timerWyłączającyRamki.Enabled = true;
            this.timerWyłączającyRamki.Interval = 30000;
            this.timerWyłączającyRamki.Tick += new System.EventHandler(this.timerWyłączającyRamki_Tick);
            // 
            // FixationButtonsVideoForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1369, 772);
            this.Controls.Add(this.btnBrightnessUp);
            this.Controls.Add(this.btnBrightnessDown);
            this.Controls.Add(this.btnPlayPause);
            this.Controls.Add(this.btnVolumeUp);
            this.Controls.Add(this.btnVolumeDown);
            this.Controls.Add(this.btnFastForward);
            this.Controls.Add(this.btnRewind);
            this.Name = "FixationButtonsVideoForm";
            this.Text = "Fixation Button Control";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FixationButtonsVideoForm_FormClosed);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FixationButtonsVideoForm_Paint);
            this.Controls.SetChildIndex(this.relatedVideoPanel1, 0);
            this.Controls.SetChildIndex(this.relatedVideoPanel2, 0);
            this.Controls.SetChildIndex(this.relatedVideoPanel3, 0);
            this.Controls.SetChildIndex(this.relatedVideoPanel4, 0);
            this.Controls.SetChildIndex(this.lbProgressBarContent, 0);
            this.Controls.SetChildIndex(this.lbVideoTitle, 0);
            this.Controls.SetChildIndex(this.progressBar, 0);
            this.Controls.SetChildIndex(this.btnRelatedVideoUp, 0);
            this.Controls.SetChildIndex(this.btnRelatedVideoDown, 0);
            this.Controls.SetChildIndex(this.btnRewind, 0);
            this.Controls.SetChildIndex(this.btnFastForward, 0);
            this.Controls.SetChildIndex(this.btnVolumeDown, 0);
            this.Controls.SetChildIndex(this.btnVolumeUp, 0);
            this.Controls.SetChildIndex(this.btnPlayPause, 0);
            this.Controls.SetChildIndex(this.btnBrightnessDown, 0);
            this.Controls.SetChildIndex(this.btnBrightnessUp, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnBrightnessUp;
        private System.Windows.Forms.Button btnBrightnessDown;
        private System.Windows.Forms.Button btnPlayPause;
        private System.Windows.Forms.Button btnVolumeUp;
        private System.Windows.Forms.Button btnVolumeDown;
        private System.Windows.Forms.Button btnFastForward;
        private System.Windows.Forms.Button btnRewind;
        private System.Windows.Forms.Timer timerWyłączającyRamki;

    }
}
