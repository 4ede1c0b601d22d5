using System.Windows.Forms;
using System;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    partial class GazeKeyboardColorsSettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GazeKeyboardColorsSettingsForm));
            this.panel = new System.Windows.Forms.Panel();
            this.btnReaction = new System.Windows.Forms.Button();
            this.btnActivated = new System.Windows.Forms.Button();
            this.btnDefault = new System.Windows.Forms.Button();
            this.btnSuggestion = new System.Windows.Forms.Button();
            this.btnVowel = new System.Windows.Forms.Button();
            this.btnUseDefaultColors = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnUseDarkColors = new System.Windows.Forms.Button();
            this.cpSuggestionBackground = new _ColorPanel();
            this.cpSuggestionLetter = new _ColorPanel();
            this.cpReactionBackground = new _ColorPanel();
            this.cpReactionLetter = new _ColorPanel();
            this.cpActivatedBackground = new _ColorPanel();
            this.cpActivatedLetter = new _ColorPanel();
            this.cpVowelBackground = new _ColorPanel();
            this.cpVowelLetter = new _ColorPanel();
            this.cpDefaultBackground = new _ColorPanel();
            this.cpDefaultLetter = new _ColorPanel();
            this.cpBackground = new _ColorPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cpInactiveLetter = new _ColorPanel();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panel.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel.Controls.Add(this.btnReaction);
            this.panel.Controls.Add(this.btnActivated);
            this.panel.Controls.Add(this.btnDefault);
            this.panel.Controls.Add(this.btnSuggestion);
            this.panel.Controls.Add(this.btnVowel);
            this.panel.Location = new System.Drawing.Point(12, 12);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(488, 143);
            this.panel.TabIndex = 0;
            this.panel.SizeChanged += new System.EventHandler(this.arrangeControls);
            // 
            // btnReaction
            // 
            this.btnReaction.FlatAppearance.BorderSize = 2;
            this.btnReaction.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReaction.Font = new System.Drawing.Font("Microsoft Sans Serif", 16.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
            this.btnReaction.Location = new System.Drawing.Point(239, 26);
            this.btnReaction.Name = "btnReaction";
            this.btnReaction.Size = new System.Drawing.Size(67, 88);
            this.btnReaction.TabIndex = 5;
            this.btnReaction.Text = "R";
            this.btnReaction.UseVisualStyleBackColor = true;
            // 
            // btnActivated
            // 
            this.btnActivated.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btnActivated.FlatAppearance.BorderSize = 2;
            this.btnActivated.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnActivated.Font = new System.Drawing.Font("Microsoft Sans Serif", 16.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
            this.btnActivated.Location = new System.Drawing.Point(166, 26);
            this.btnActivated.Name = "btnActivated";
            this.btnActivated.Size = new System.Drawing.Size(67, 88);
            this.btnActivated.TabIndex = 4;
            this.btnActivated.Text = "A";
            this.btnActivated.UseVisualStyleBackColor = false;
            // 
            // btnDefault
            // 
            this.btnDefault.FlatAppearance.BorderSize = 2;
            this.btnDefault.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDefault.Font = new System.Drawing.Font("Microsoft Sans Serif", 16.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
            this.btnDefault.Location = new System.Drawing.Point(24, 26);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(63, 88);
            this.btnDefault.TabIndex = 3;
            this.btnDefault.Text = "D";
            this.btnDefault.UseVisualStyleBackColor = true;
            // 
            // btnSuggestion
            // 
            this.btnSuggestion.FlatAppearance.BorderSize = 2;
            this.btnSuggestion.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSuggestion.Font = new System.Drawing.Font("Microsoft Sans Serif", 16.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
            this.btnSuggestion.Location = new System.Drawing.Point(332, 26);
            this.btnSuggestion.Name = "btnSuggestion";
            this.btnSuggestion.Size = new System.Drawing.Size(132, 88);
            this.btnSuggestion.TabIndex = 2;
            this.btnSuggestion.Text = "S";
            this.btnSuggestion.UseVisualStyleBackColor = true;
            // 
            // btnVowel
            // 
            this.btnVowel.FlatAppearance.BorderSize = 2;
            this.btnVowel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVowel.Font = new System.Drawing.Font("Microsoft Sans Serif", 16.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
            this.btnVowel.Location = new System.Drawing.Point(93, 26);
            this.btnVowel.Name = "btnVowel";
            this.btnVowel.Size = new System.Drawing.Size(67, 88);
            this.btnVowel.TabIndex = 1;
            this.btnVowel.Text = "V";
            this.btnVowel.UseVisualStyleBackColor = true;
            // 
            // btnUseDefaultColors
            // 
            this.btnUseDefaultColors.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnUseDefaultColors.Location = new System.Drawing.Point(12, 702);
            this.btnUseDefaultColors.Name = "btnUseDefaultColors";
            this.btnUseDefaultColors.Size = new System.Drawing.Size(141, 35);
            this.btnUseDefaultColors.TabIndex = 0;
            this.btnUseDefaultColors.Text = "Use default colors";
            this.btnUseDefaultColors.UseVisualStyleBackColor = true;
            this.btnUseDefaultColors.Click += new System.EventHandler(this.btnUseDefaultColors_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
            this.btnOK.Location = new System.Drawing.Point(425, 702);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 35);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnUseDarkColors
            // 
            this.btnUseDarkColors.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnUseDarkColors.Location = new System.Drawing.Point(159, 702);
            this.btnUseDarkColors.Name = "btnUseDarkColors";
            this.btnUseDarkColors.Size = new System.Drawing.Size(141, 35);
            this.btnUseDarkColors.TabIndex = 4;
            this.btnUseDarkColors.Text = "Use dark colors";
            this.btnUseDarkColors.UseVisualStyleBackColor = true;
            this.btnUseDarkColors.Click += new System.EventHandler(this.btnUseDarkColors_Click);
            // 
            // cpSuggestionBackground
            // 
            this.cpSuggestionBackground.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cpSuggestionBackground.Color = System.Drawing.SystemColors.Control;
            this.cpSuggestionBackground.Label = "Suggestion background";
            this.cpSuggestionBackground.Location = new System.Drawing.Point(12, 601);
            this.cpSuggestionBackground.Name = "cpSuggestionBackground";
            this.cpSuggestionBackground.Size = new System.Drawing.Size(488, 37);
            this.cpSuggestionBackground.TabIndex = 15;
            this.cpSuggestionBackground.ColorChanged += new System.EventHandler(this.controlPanel_ColorChanged);
            // 
            // cpSuggestionLetter
            // 
            this.cpSuggestionLetter.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cpSuggestionLetter.Color = System.Drawing.SystemColors.Control;
            this.cpSuggestionLetter.Label = "Suggestion letter";
            this.cpSuggestionLetter.Location = new System.Drawing.Point(12, 558);
            this.cpSuggestionLetter.Name = "cpSuggestionLetter";
            this.cpSuggestionLetter.Size = new System.Drawing.Size(488, 37);
            this.cpSuggestionLetter.TabIndex = 14;
            this.cpSuggestionLetter.ColorChanged += new System.EventHandler(this.controlPanel_ColorChanged);
            // 
            // cpReactionBackground
            // 
            this.cpReactionBackground.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cpReactionBackground.Color = System.Drawing.SystemColors.Control;
            this.cpReactionBackground.Label = "Reaction background";
            this.cpReactionBackground.Location = new System.Drawing.Point(12, 515);
            this.cpReactionBackground.Name = "cpReactionBackground";
            this.cpReactionBackground.Size = new System.Drawing.Size(488, 37);
            this.cpReactionBackground.TabIndex = 13;
            this.cpReactionBackground.ColorChanged += new System.EventHandler(this.controlPanel_ColorChanged);
            // 
            // cpReactionLetter
            // 
            this.cpReactionLetter.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cpReactionLetter.Color = System.Drawing.SystemColors.Control;
            this.cpReactionLetter.Label = "Reaction letter";
            this.cpReactionLetter.Location = new System.Drawing.Point(12, 472);
            this.cpReactionLetter.Name = "cpReactionLetter";
            this.cpReactionLetter.Size = new System.Drawing.Size(488, 37);
            this.cpReactionLetter.TabIndex = 12;
            this.cpReactionLetter.ColorChanged += new System.EventHandler(this.controlPanel_ColorChanged);
            // 
            // cpActivatedBackground
            // 
            this.cpActivatedBackground.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cpActivatedBackground.Color = System.Drawing.SystemColors.Control;
            this.cpActivatedBackground.Label = "Activated background";
            this.cpActivatedBackground.Location = new System.Drawing.Point(12, 429);
            this.cpActivatedBackground.Name = "cpActivatedBackground";
            this.cpActivatedBackground.Size = new System.Drawing.Size(488, 37);
            this.cpActivatedBackground.TabIndex = 11;
            this.cpActivatedBackground.ColorChanged += new System.EventHandler(this.controlPanel_ColorChanged);
            // 
            // cpActivatedLetter
            // 
            this.cpActivatedLetter.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cpActivatedLetter.Color = System.Drawing.SystemColors.Control;
            this.cpActivatedLetter.Label = "Activated letter";
            this.cpActivatedLetter.Location = new System.Drawing.Point(12, 386);
            this.cpActivatedLetter.Name = "cpActivatedLetter";
            this.cpActivatedLetter.Size = new System.Drawing.Size(488, 37);
            this.cpActivatedLetter.TabIndex = 10;
            this.cpActivatedLetter.ColorChanged += new System.EventHandler(this.controlPanel_ColorChanged);
            // 
            // cpVowelBackground
            // 
            this.cpVowelBackground.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cpVowelBackground.Color = System.Drawing.SystemColors.Control;
            this.cpVowelBackground.Label = "Vowel background";
            this.cpVowelBackground.Location = new System.Drawing.Point(12, 343);
            this.cpVowelBackground.Name = "cpVowelBackground";
            this.cpVowelBackground.Size = new System.Drawing.Size(488, 37);
            this.cpVowelBackground.TabIndex = 9;
            this.cpVowelBackground.ColorChanged += new System.EventHandler(this.controlPanel_ColorChanged);
            // 
            // cpVowelLetter
            // 
            this.cpVowelLetter.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cpVowelLetter.Color = System.Drawing.SystemColors.Control;
            this.cpVowelLetter.Label = "Vowel letter";
            this.cpVowelLetter.Location = new System.Drawing.Point(12, 300);
            this.cpVowelLetter.Name = "cpVowelLetter";
            this.cpVowelLetter.Size = new System.Drawing.Size(488, 37);
            this.cpVowelLetter.TabIndex = 8;
            this.cpVowelLetter.ColorChanged += new System.EventHandler(this.controlPanel_ColorChanged);
            // 
            // cpDefaultBackground
            // 
            this.cpDefaultBackground.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cpDefaultBackground.Color = System.Drawing.SystemColors.Control;
            this.cpDefaultBackground.Label = "Default background";
            this.cpDefaultBackground.Location = new System.Drawing.Point(12, 257);
            this.cpDefaultBackground.Name = "cpDefaultBackground";
            this.cpDefaultBackground.Size = new System.Drawing.Size(488, 37);
            this.cpDefaultBackground.TabIndex = 7;
            this.cpDefaultBackground.ColorChanged += new System.EventHandler(this.controlPanel_ColorChanged);
            // 
            // cpDefaultLetter
            // 
            this.cpDefaultLetter.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cpDefaultLetter.Color = System.Drawing.SystemColors.Control;
            this.cpDefaultLetter.Label = "Default letter";
            this.cpDefaultLetter.Location = new System.Drawing.Point(12, 214);
            this.cpDefaultLetter.Name = "cpDefaultLetter";
            this.cpDefaultLetter.Size = new System.Drawing.Size(488, 37);
            this.cpDefaultLetter.TabIndex = 6;
            this.cpDefaultLetter.ColorChanged += new System.EventHandler(this.controlPanel_ColorChanged);
            // 
            // cpBackground
            // 
            this.cpBackground.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cpBackground.Color = System.Drawing.SystemColors.Control;
            this.cpBackground.Label = "Background";
            this.cpBackground.Location = new System.Drawing.Point(12, 171);
            this.cpBackground.Name = "cpBackground";
            this.cpBackground.Size = new System.Drawing.Size(488, 37);
            this.cpBackground.TabIndex = 5;
            this.cpBackground.ColorChanged += new System.EventHandler(this.controlPanel_ColorChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(325, 702);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(94, 35);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // cpInactiveLetter
            // 
            this.cpInactiveLetter.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cpInactiveLetter.Color = System.Drawing.SystemColors.Control;
            this.cpInactiveLetter.Label = "Inactive letter";
            this.cpInactiveLetter.Location = new System.Drawing.Point(12, 644);
            this.cpInactiveLetter.Name = "cpInactiveLetter";
            this.cpInactiveLetter.Size = new System.Drawing.Size(488, 37);
            this.cpInactiveLetter.TabIndex = 17;
            // 
            // GazeKeyboardColorsSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(512, 749);
            this.Controls.Add(this.cpInactiveLetter);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.cpSuggestionBackground);
            this.Controls.Add(this.cpSuggestionLetter);
            this.Controls.Add(this.cpReactionBackground);
            this.Controls.Add(this.cpReactionLetter);
            this.Controls.Add(this.cpActivatedBackground);
            this.Controls.Add(this.cpActivatedLetter);
            this.Controls.Add(this.cpVowelBackground);
            this.Controls.Add(this.cpVowelLetter);
            this.Controls.Add(this.cpDefaultBackground);
            this.Controls.Add(this.cpDefaultLetter);
            this.Controls.Add(this.cpBackground);
            this.Controls.Add(this.btnUseDarkColors);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnUseDefaultColors);
            this.Controls.Add(this.panel);
            this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            this.Name = "GazeKeyboardColorsSettingsForm";
            this.Text = "Gaze Keyboard Colors";
            this.Shown += new System.EventHandler(this.arrangeControls);
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Panel panel;
        private System.Windows.Forms.Button btnSuggestion;
        private System.Windows.Forms.Button btnVowel;
        private System.Windows.Forms.Button btnUseDefaultColors;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnUseDarkColors;
        private System.Windows.Forms.Button btnDefault;
        private _ColorPanel cpBackground;
        private _ColorPanel cpDefaultLetter;
        private _ColorPanel cpDefaultBackground;
        private _ColorPanel cpVowelBackground;
        private _ColorPanel cpVowelLetter;
        private System.Windows.Forms.Button btnReaction;
        private System.Windows.Forms.Button btnActivated;
        private _ColorPanel cpActivatedBackground;
        private _ColorPanel cpActivatedLetter;
        private _ColorPanel cpReactionBackground;
        private _ColorPanel cpReactionLetter;
        private _ColorPanel cpSuggestionBackground;
        private _ColorPanel cpSuggestionLetter;
        private System.Windows.Forms.Button btnCancel;
        private _ColorPanel cpInactiveLetter;
    }
}
