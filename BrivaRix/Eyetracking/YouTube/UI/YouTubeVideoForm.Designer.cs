using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BrivaRix.Eyetracking.YouTube.Properties;

namespace BrivaRix.Eyetracking.YouTube.UI
{
    partial class YouTubeVideoForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        protected Label lbVideoTitle;
        protected Label lbProgressBarContent;
        protected Button btnRelatedVideoUp;
        protected Button btnRelatedVideoDown;
        protected RelatedVideoPanel relatedVideoPanel1;
        protected RelatedVideoPanel relatedVideoPanel2;
        protected RelatedVideoPanel relatedVideoPanel3;
        protected RelatedVideoPanel relatedVideoPanel4;

        protected System.Windows.Forms.WebBrowser webBrowser;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        protected QuariLix.Controls.ColorProgressBar progressBar;

       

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
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.lbVideoTitle = new System.Windows.Forms.Label();
            this.lbProgressBarContent = new System.Windows.Forms.Label();
            this.btnRelatedVideoUp = new System.Windows.Forms.Button();
            this.btnRelatedVideoDown = new System.Windows.Forms.Button();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.progressBar = new QuariLix.Controls.ColorProgressBar();
            this.relatedVideoPanel4 = new BrivaRix.Eyetracking.YouTube.UI.RelatedVideoPanel();
            this.relatedVideoPanel3 = new BrivaRix.Eyetracking.YouTube.UI.RelatedVideoPanel();
            this.relatedVideoPanel2 = new BrivaRix.Eyetracking.YouTube.UI.RelatedVideoPanel();
            this.relatedVideoPanel1 = new BrivaRix.Eyetracking.YouTube.UI.RelatedVideoPanel();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            this.webBrowser.CausesValidation = false;
            this.webBrowser.Location = new System.Drawing.Point(12, 12);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ScrollBarsEnabled = false;
            this.webBrowser.Size = new System.Drawing.Size(912, 520);
            this.webBrowser.TabIndex = 0;
            // 
            // lbVideoTitle
            // 
            this.lbVideoTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbVideoTitle.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lbVideoTitle.Location = new System.Drawing.Point(12, 543);
            this.lbVideoTitle.Name = "lbVideoTitle";
            this.lbVideoTitle.Size = new System.Drawing.Size(912, 35);
            this.lbVideoTitle.TabIndex = 1;
            this.lbVideoTitle.Text = "Title";
            // 
            // lbProgressBarContent
            // 
            this.lbProgressBarContent.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbProgressBarContent.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lbProgressBarContent.Location = new System.Drawing.Point(12, 543);
            this.lbProgressBarContent.Name = "lbProgressBarContent";
            this.lbProgressBarContent.Size = new System.Drawing.Size(112, 35);
            this.lbProgressBarContent.TabIndex = 3;
            this.lbProgressBarContent.Text = "---";
            // 
            // btnRelatedVideoUp
            // 
            this.btnRelatedVideoUp.BackColor = System.Drawing.SystemColors.Control;
            this.btnRelatedVideoUp.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnRelatedVideoUp.FlatAppearance.BorderSize = 3;
            this.btnRelatedVideoUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRelatedVideoUp.Image = global::BrivaRix.Eyetracking.YouTube.Properties.Resources.relatedup;
            this.btnRelatedVideoUp.Location = new System.Drawing.Point(984, 12);
            this.btnRelatedVideoUp.Name = "btnRelatedVideoUp";
            this.btnRelatedVideoUp.Size = new System.Drawing.Size(370, 50);
            this.btnRelatedVideoUp.TabIndex = 8;
            this.btnRelatedVideoUp.UseVisualStyleBackColor = false;
            this.btnRelatedVideoUp.Click += new System.EventHandler(this.btnRelatedVideoUp_Click);
            // 
            // btnRelatedVideoDown
            // 
            this.btnRelatedVideoDown.BackColor = System.Drawing.SystemColors.Control;
            this.btnRelatedVideoDown.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnRelatedVideoDown.FlatAppearance.BorderSize = 3;
            this.btnRelatedVideoDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRelatedVideoDown.Image = global::BrivaRix.Eyetracking.YouTube.Properties.Resources.relateddown;
            this.btnRelatedVideoDown.Location = new System.Drawing.Point(984, 707);
            this.btnRelatedVideoDown.Name = "btnRelatedVideoDown";
            this.btnRelatedVideoDown.Size = new System.Drawing.Size(370, 50);
            this.btnRelatedVideoDown.TabIndex = 7;
            this.btnRelatedVideoDown.UseVisualStyleBackColor = false;
            this.btnRelatedVideoDown.Click += new System.EventHandler(this.btnRelatedVideoDown_Click);
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            // 
            // progressBar
            // 
            this.progressBar.BackColor = System.Drawing.SystemColors.Control;
            this.progressBar.ColorBegin = System.Drawing.SystemColors.ControlDark;
            this.progressBar.ColorEnd = System.Drawing.SystemColors.ControlDark;
            this.progressBar.Location = new System.Drawing.Point(124, 543);
            this.progressBar.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.progressBar.Maximum = 100;
            this.progressBar.Minimum = 0;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(800, 43);
            this.progressBar.Smooth = true;
            this.progressBar.Step = 10;
            this.progressBar.TabIndex = 14;
            this.progressBar.TickColor = System.Drawing.SystemColors.ControlDark;
            this.progressBar.TickFrequency = 25F;
            this.progressBar.TickLength = 12;
            this.progressBar.TickStyle = System.Windows.Forms.TickStyle.BottomRight;
            this.progressBar.Value = 75;
            // 
            // relatedVideoPanel4
            // 
            this.relatedVideoPanel4.BackColor = System.Drawing.SystemColors.Control;
            this.relatedVideoPanel4.BorderColor = System.Drawing.Color.Silver;
            this.relatedVideoPanel4.BorderWidth = 3F;
            this.relatedVideoPanel4.Image = null;
            this.relatedVideoPanel4.Location = new System.Drawing.Point(984, 552);
            this.relatedVideoPanel4.Name = "relatedVideoPanel4";
            this.relatedVideoPanel4.Size = new System.Drawing.Size(370, 130);
            this.relatedVideoPanel4.TabIndex = 15;
            this.relatedVideoPanel4.VideoAuthor = "Author";
            this.relatedVideoPanel4.VideoName = "Title";
            this.relatedVideoPanel4.Click += new System.EventHandler(this.relatedVideoPanel4_Click);
            // 
            // relatedVideoPanel3
            // 
            this.relatedVideoPanel3.BackColor = System.Drawing.SystemColors.Control;
            this.relatedVideoPanel3.BorderColor = System.Drawing.Color.Silver;
            this.relatedVideoPanel3.BorderWidth = 3F;
            this.relatedVideoPanel3.Image = null;
            this.relatedVideoPanel3.Location = new System.Drawing.Point(984, 397);
            this.relatedVideoPanel3.Name = "relatedVideoPanel3";
            this.relatedVideoPanel3.Size = new System.Drawing.Size(370, 130);
            this.relatedVideoPanel3.TabIndex = 12;
            this.relatedVideoPanel3.VideoAuthor = "Author";
            this.relatedVideoPanel3.VideoName = "Title";
            this.relatedVideoPanel3.Click += new System.EventHandler(this.relatedVideoPanel3_Click);
            // 
            // relatedVideoPanel2
            // 
            this.relatedVideoPanel2.BackColor = System.Drawing.SystemColors.Control;
            this.relatedVideoPanel2.BorderColor = System.Drawing.Color.Silver;
            this.relatedVideoPanel2.BorderWidth = 3F;
            this.relatedVideoPanel2.Image = null;
            this.relatedVideoPanel2.Location = new System.Drawing.Point(984, 242);
            this.relatedVideoPanel2.Name = "relatedVideoPanel2";
            this.relatedVideoPanel2.Size = new System.Drawing.Size(370, 130);
            this.relatedVideoPanel2.TabIndex = 11;
            this.relatedVideoPanel2.VideoAuthor = "Author";
            this.relatedVideoPanel2.VideoName = "Title";
            this.relatedVideoPanel2.Click += new System.EventHandler(this.relatedVideoPanel2_Click);
            // 
            // relatedVideoPanel1
            // 
            this.relatedVideoPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.relatedVideoPanel1.BorderColor = System.Drawing.Color.Silver;
            this.relatedVideoPanel1.BorderWidth = 3F;
            this.relatedVideoPanel1.Image = null;
            this.relatedVideoPanel1.Location = new System.Drawing.Point(984, 87);
            this.relatedVideoPanel1.Name = "relatedVideoPanel1";
            this.relatedVideoPanel1.Size = new System.Drawing.Size(370, 130);
            this.relatedVideoPanel1.TabIndex = 10;
            this.relatedVideoPanel1.VideoAuthor = "Author";
            this.relatedVideoPanel1.VideoName = "Title";
            this.relatedVideoPanel1.Click += new System.EventHandler(this.relatedVideoPanel1_Click);
            // 
            // YouTubeVideoForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1369, 772);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.relatedVideoPanel4);
            this.Controls.Add(this.relatedVideoPanel3);
            this.Controls.Add(this.relatedVideoPanel2);
            this.Controls.Add(this.relatedVideoPanel1);
            this.Controls.Add(this.btnRelatedVideoDown);
            this.Controls.Add(this.btnRelatedVideoUp);
            this.Controls.Add(this.lbVideoTitle);
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.lbProgressBarContent);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "YouTubeVideoForm";
            this.Text = "YouTube Video Form";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.YouTubeVideoForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.YouTubeVideoForm_FormClosed);
            this.Load += new System.EventHandler(this.YouTubeVideoForm_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.YouTubeVideoForm_KeyUp);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
