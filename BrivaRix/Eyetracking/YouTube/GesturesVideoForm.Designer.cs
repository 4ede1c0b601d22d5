namespace BrivaRix.Eyetracking.YouTube
{
    partial class GesturesVideoForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.PictureBox pbLeftEye;
        private System.Windows.Forms.PictureBox pbRightEye;
        private System.Windows.Forms.PictureBox pbSoundVolume;
        private System.Windows.Forms.PictureBox pbRewind;
        private System.Windows.Forms.PictureBox pbPlayPause;
        private System.Windows.Forms.PictureBox pbFastForward;
        private System.Windows.Forms.PictureBox pbBrightness;
        private System.ComponentModel.BackgroundWorker gesturesAnalysisBackgroundWorker;
        private QuariLix.Controls.CircularProgressBar gazeCursorGesture;
        private System.Windows.Forms.Label lbDebug;

        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pbLeftEye = new System.Windows.Forms.PictureBox();
            this.pbRightEye = new System.Windows.Forms.PictureBox();
            this.pbSoundVolume = new System.Windows.Forms.PictureBox();
            this.pbRewind = new System.Windows.Forms.PictureBox();
            this.pbPlayPause = new System.Windows.Forms.PictureBox();
            this.pbFastForward = new System.Windows.Forms.PictureBox();
            this.pbBrightness = new System.Windows.Forms.PictureBox();
            this.gesturesAnalysisBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.gazeCursorGesture = new QuariLix.Controls.CircularProgressBar();
            this.lbDebug = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbLeftEye)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRightEye)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSoundVolume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRewind)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPlayPause)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFastForward)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbBrightness)).BeginInit();
            this.SuspendLayout();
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
            // pbLeftEye
            // 
            this.pbLeftEye.Image = global::BrivaRix.Eyetracking.YouTube.Properties.Resources.gestures_openeye;
            this.pbLeftEye.Location = new System.Drawing.Point(324, 600);
            this.pbLeftEye.Name = "pbLeftEye";
            this.pbLeftEye.Size = new System.Drawing.Size(100, 60);
            this.pbLeftEye.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbLeftEye.TabIndex = 15;
            this.pbLeftEye.TabStop = false;
            // 
            // pbRightEye
            // 
            this.pbRightEye.Image = global::BrivaRix.Eyetracking.YouTube.Properties.Resources.gestures_openeye;
            this.pbRightEye.Location = new System.Drawing.Point(527, 600);
            this.pbRightEye.Name = "pbRightEye";
            this.pbRightEye.Size = new System.Drawing.Size(100, 60);
            this.pbRightEye.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbRightEye.TabIndex = 16;
            this.pbRightEye.TabStop = false;
            // 
            // pbSoundVolume
            // 
            this.pbSoundVolume.Image = global::BrivaRix.Eyetracking.YouTube.Properties.Resources.gestures_vl3;
            this.pbSoundVolume.Location = new System.Drawing.Point(52, 672);
            this.pbSoundVolume.Name = "pbSoundVolume";
            this.pbSoundVolume.Size = new System.Drawing.Size(122, 88);
            this.pbSoundVolume.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbSoundVolume.TabIndex = 17;
            this.pbSoundVolume.TabStop = false;
            // 
            // pbRewind
            // 
            this.pbRewind.Image = global::BrivaRix.Eyetracking.YouTube.Properties.Resources.gestures_rw;
            this.pbRewind.Location = new System.Drawing.Point(229, 672);
            this.pbRewind.Name = "pbRewind";
            this.pbRewind.Size = new System.Drawing.Size(122, 88);
            this.pbRewind.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbRewind.TabIndex = 18;
            this.pbRewind.TabStop = false;
            // 
            // pbPlayPause
            // 
            this.pbPlayPause.Image = global::BrivaRix.Eyetracking.YouTube.Properties.Resources.gestures_pp;
            this.pbPlayPause.Location = new System.Drawing.Point(409, 672);
            this.pbPlayPause.Name = "pbPlayPause";
            this.pbPlayPause.Size = new System.Drawing.Size(122, 88);
            this.pbPlayPause.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbPlayPause.TabIndex = 19;
            this.pbPlayPause.TabStop = false;
            // 
            // pbFastForward
            // 
            this.pbFastForward.Image = global::BrivaRix.Eyetracking.YouTube.Properties.Resources.gestures_fw;
            this.pbFastForward.Location = new System.Drawing.Point(585, 672);
            this.pbFastForward.Name = "pbFastForward";
            this.pbFastForward.Size = new System.Drawing.Size(122, 88);
            this.pbFastForward.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbFastForward.TabIndex = 20;
            this.pbFastForward.TabStop = false;
            // 
            // pbBrightness
            // 
            this.pbBrightness.Image = global::BrivaRix.Eyetracking.YouTube.Properties.Resources.gestures_br2;
            this.pbBrightness.Location = new System.Drawing.Point(768, 672);
            this.pbBrightness.Name = "pbBrightness";
            this.pbBrightness.Size = new System.Drawing.Size(122, 88);
            this.pbBrightness.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbBrightness.TabIndex = 21;
            this.pbBrightness.TabStop = false;
            // 
            // gesturesAnalysisBackgroundWorker
            // 
            this.gesturesAnalysisBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.gesturesAnalysisBackgroundWorker_DoWork);
            this.gesturesAnalysisBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.gesturesAnalysisBackgroundWorker_RunWorkerCompleted);
            // 
            // gazeCursorGesture
            // 
            this.gazeCursorGesture.BackColor = System.Drawing.SystemColors.Control;
            this.gazeCursorGesture.BarColor = System.Drawing.Color.RoyalBlue;
            this.gazeCursorGesture.BarWidth = 10;
            this.gazeCursorGesture.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.gazeCursorGesture.BorderMargin = 2;
            this.gazeCursorGesture.BorderVisible = false;
            this.gazeCursorGesture.BorderWidth = 1;
            this.gazeCursorGesture.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.gazeCursorGesture.InnerCircleColor = System.Drawing.Color.DodgerBlue;
            this.gazeCursorGesture.InnerCircleMargin = 10;
            this.gazeCursorGesture.InnerCircleVisible = true;
            this.gazeCursorGesture.InnerCircleWidth = 10;
            this.gazeCursorGesture.Location = new System.Drawing.Point(93, 593);
            this.gazeCursorGesture.Maximum = 100;
            this.gazeCursorGesture.Minimum = 0;
            this.gazeCursorGesture.Name = "gazeCursorGesture";
            this.gazeCursorGesture.Size = new System.Drawing.Size(70, 70);
            this.gazeCursorGesture.TabIndex = 23;
            this.gazeCursorGesture.Value = 0;
            this.gazeCursorGesture.Visible = false;
            // 
            // lbDebug
            // 
            this.lbDebug.AutoSize = true;
            this.lbDebug.Location = new System.Drawing.Point(9, 578);
            this.lbDebug.Name = "lbDebug";
            this.lbDebug.Size = new System.Drawing.Size(23, 17);
            this.lbDebug.TabIndex = 24;
            this.lbDebug.Text = "---";
            this.lbDebug.Visible = false;
            // 
            // GesturesVideoForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1369, 772);
            this.Controls.Add(this.lbDebug);
            this.Controls.Add(this.gazeCursorGesture);
            this.Controls.Add(this.pbBrightness);
            this.Controls.Add(this.pbFastForward);
            this.Controls.Add(this.pbPlayPause);
            this.Controls.Add(this.pbRewind);
            this.Controls.Add(this.pbSoundVolume);
            this.Controls.Add(this.pbRightEye);
            this.Controls.Add(this.pbLeftEye);
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.Name = "GesturesVideoForm";
            this.Text = "GesturesVideoForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GesturesVideoForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.GesturesVideoForm_FormClosed);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.GesturesVideoForm_Paint);
            this.Controls.SetChildIndex(this.pbLeftEye, 0);
            this.Controls.SetChildIndex(this.pbRightEye, 0);
            this.Controls.SetChildIndex(this.pbSoundVolume, 0);
            this.Controls.SetChildIndex(this.pbRewind, 0);
            this.Controls.SetChildIndex(this.pbPlayPause, 0);
            this.Controls.SetChildIndex(this.pbFastForward, 0);
            this.Controls.SetChildIndex(this.pbBrightness, 0);
            this.Controls.SetChildIndex(this.relatedVideoPanel1, 0);
            this.Controls.SetChildIndex(this.relatedVideoPanel2, 0);
            this.Controls.SetChildIndex(this.relatedVideoPanel3, 0);
            this.Controls.SetChildIndex(this.relatedVideoPanel4, 0);
            this.Controls.SetChildIndex(this.lbProgressBarContent, 0);
            this.Controls.SetChildIndex(this.lbVideoTitle, 0);
            this.Controls.SetChildIndex(this.progressBar, 0);
            this.Controls.SetChildIndex(this.btnRelatedVideoUp, 0);
            this.Controls.SetChildIndex(this.btnRelatedVideoDown, 0);
            this.Controls.SetChildIndex(this.gazeCursorGesture, 0);
            this.Controls.SetChildIndex(this.lbDebug, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pbLeftEye)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRightEye)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSoundVolume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRewind)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPlayPause)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFastForward)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbBrightness)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
