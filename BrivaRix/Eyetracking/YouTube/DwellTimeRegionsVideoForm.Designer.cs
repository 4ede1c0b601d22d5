namespace BrivaRix.Eyetracking.YouTube
{
    partial class DwellTimeRegionsVideoForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnFeedback = new System.Windows.Forms.Button();
            this.btnPlayPause = new System.Windows.Forms.Button();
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
            // timerWyłączającyRamki
            // 
            this.timerWyłączającyRamki.Enabled = true;
            this.timerWyłączającyRamki.Interval = 30000;
            this.timerWyłączającyRamki.Tick += new System.EventHandler(this.timerWyłączającyRamki_Tick);
            // 
            // btnFeedback
            // 
            this.btnFeedback.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnFeedback.FlatAppearance.BorderSize = 3;
            this.btnFeedback.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFeedback.Location = new System.Drawing.Point(223, 606);
            this.btnFeedback.Name = "btnFeedback";
            this.btnFeedback.Size = new System.Drawing.Size(361, 54);
            this.btnFeedback.TabIndex = 15;
            this.btnFeedback.Text = "Enable gaze control";
            this.btnFeedback.UseVisualStyleBackColor = true;
            this.btnFeedback.Click += new System.EventHandler(this.btnFeedback_Click);
            // 
            // btnPlayPause
            // 
            this.btnPlayPause.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnPlayPause.FlatAppearance.BorderSize = 3;
            this.btnPlayPause.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPlayPause.Image = global::BrivaRix.Eyetracking.YouTube.Properties.Resources.playpause3;
            this.btnPlayPause.Location = new System.Drawing.Point(223, 678);
            this.btnPlayPause.Name = "btnPlayPause";
            this.btnPlayPause.Size = new System.Drawing.Size(361, 79);
            this.btnPlayPause.TabIndex = 20;
            this.btnPlayPause.UseVisualStyleBackColor = true;
            this.btnPlayPause.Click += new System.EventHandler(this.btnPlayPause_Click);
            // 
            // DwellTimeRegionsVideoForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1369, 772);
            this.Controls.Add(this.btnPlayPause);
            this.Controls.Add(this.btnFeedback);
            this.Name = "DwellTimeRegionsVideoForm";
            this.Text = "Dwell-time Regions Control";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DwellTimeRegionsVideoForm_FormClosed);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DwellTimeButtonsVideoForm_Paint);
            this.Controls.SetChildIndex(this.relatedVideoPanel1, 0);
            this.Controls.SetChildIndex(this.relatedVideoPanel2, 0);
            this.Controls.SetChildIndex(this.relatedVideoPanel3, 0);
            this.Controls.SetChildIndex(this.relatedVideoPanel4, 0);
            this.Controls.SetChildIndex(this.lbProgressBarContent, 0);
            this.Controls.SetChildIndex(this.lbVideoTitle, 0);
            this.Controls.SetChildIndex(this.progressBar, 0);
            this.Controls.SetChildIndex(this.btnRelatedVideoUp, 0);
            this.Controls.SetChildIndex(this.btnRelatedVideoDown, 0);
            this.Controls.SetChildIndex(this.btnFeedback, 0);
            this.Controls.SetChildIndex(this.btnPlayPause, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Timer timerWyłączającyRamki;
        private System.Windows.Forms.Button btnFeedback;
        private System.Windows.Forms.Button btnPlayPause;
    }
}
