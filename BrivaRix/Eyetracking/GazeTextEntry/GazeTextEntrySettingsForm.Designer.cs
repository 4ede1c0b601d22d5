namespace BrivaRix.Eyetracking.GazeTextEntry
{
    partial class GazeTextEntrySettingsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GazeTextEntrySettingsForm));
            this.cbButtonsLayout = new System.Windows.Forms.ComboBox();
            this.cbKeyboardType = new System.Windows.Forms.ComboBox();
            this.gbExperiment = new System.Windows.Forms.GroupBox();
            this.cbHardwareKeyboardEnabled = new System.Windows.Forms.CheckBox();
            this.cbMouseClickingEnabled = new System.Windows.Forms.CheckBox();
            this.btnKeyboardColors = new System.Windows.Forms.Button();
            this.btnAdditionalKeyboardSettings = new System.Windows.Forms.Button();
            this.btnEditorSettings = new System.Windows.Forms.Button();
            this.cbUseVoiceFeedback = new System.Windows.Forms.CheckBox();
            this.nudNumberOfSuggestedLetters = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.cbUseSupervowel = new System.Windows.Forms.CheckBox();
            this.lbOpacity = new System.Windows.Forms.Label();
            this.tbOpacity = new System.Windows.Forms.TrackBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbRoundButtons = new System.Windows.Forms.CheckBox();
            this.label11 = new System.Windows.Forms.Label();
            this.nudInitialIInactivityTime = new System.Windows.Forms.NumericUpDown();
            this.cbHighlightVowels = new System.Windows.Forms.CheckBox();
            this.cbPreferFixationOverDwellTime = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.nudMaximalLevensteinDistance = new System.Windows.Forms.NumericUpDown();
            this.nudNumberOfFixedLetters = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.cbSearchMethod = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cbSuggestionsBelowKeyboard = new System.Windows.Forms.CheckBox();
            this.cbShowButtonsProgressBars = new System.Windows.Forms.CheckBox();
            this.cbSuggestionsEnabled = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.lbKeyboardType = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbExperiment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumberOfSuggestedLetters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbOpacity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInitialIInactivityTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaximalLevensteinDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumberOfFixedLetters)).BeginInit();
            this.SuspendLayout();
            // 
            // cbButtonsLayout
            // 
            this.cbButtonsLayout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbButtonsLayout.FormattingEnabled = true;
            this.cbButtonsLayout.Items.AddRange(new object[] {
            "Qwerty EN",
            "Qwerty PL",
            "Alphabetic",
            "Dvorak",
            "Colemak",
            "Workman"});
            this.cbButtonsLayout.Location = new System.Drawing.Point(17, 108);
            this.cbButtonsLayout.Name = "cbButtonsLayout";
            this.cbButtonsLayout.Size = new System.Drawing.Size(227, 24);
            this.cbButtonsLayout.TabIndex = 48;
            // 
            // cbKeyboardType
            // 
            this.cbKeyboardType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKeyboardType.FormattingEnabled = true;
            this.cbKeyboardType.Items.AddRange(new object[] {
            "Qwerty keyboard",
            "Double Qwerty keyboard (E&L)",
            "QuickWriting keyboard",
            "EyeWrite keyboard",
            "Molecular keyboard",
            "Blob keyboard",
            "TwoStep keyboard",
            "Short messages keyboard",
            "Circle keyboard"});
            this.cbKeyboardType.Location = new System.Drawing.Point(17, 52);
            this.cbKeyboardType.Name = "cbKeyboardType";
            this.cbKeyboardType.Size = new System.Drawing.Size(227, 24);
            this.cbKeyboardType.TabIndex = 46;
            this.cbKeyboardType.SelectedIndexChanged += new System.EventHandler(this.cbKeyboardType_SelectedIndexChanged);
            // 
            // gbExperiment
            // 
            this.gbExperiment.Controls.Add(this.cbHardwareKeyboardEnabled);
            this.gbExperiment.Controls.Add(this.cbMouseClickingEnabled);
            this.gbExperiment.Controls.Add(this.btnKeyboardColors);
            this.gbExperiment.Controls.Add(this.btnAdditionalKeyboardSettings);
            this.gbExperiment.Controls.Add(this.btnEditorSettings);
            this.gbExperiment.Controls.Add(this.cbUseVoiceFeedback);
            this.gbExperiment.Controls.Add(this.nudNumberOfSuggestedLetters);
            this.gbExperiment.Controls.Add(this.label12);
            this.gbExperiment.Controls.Add(this.cbUseSupervowel);
            this.gbExperiment.Controls.Add(this.lbOpacity);
            this.gbExperiment.Controls.Add(this.tbOpacity);
            this.gbExperiment.Controls.Add(this.panel1);
            this.gbExperiment.Controls.Add(this.cbRoundButtons);
            this.gbExperiment.Controls.Add(this.label11);
            this.gbExperiment.Controls.Add(this.nudInitialIInactivityTime);
            this.gbExperiment.Controls.Add(this.cbHighlightVowels);
            this.gbExperiment.Controls.Add(this.cbPreferFixationOverDwellTime);
            this.gbExperiment.Controls.Add(this.label9);
            this.gbExperiment.Controls.Add(this.nudMaximalLevensteinDistance);
            this.gbExperiment.Controls.Add(this.nudNumberOfFixedLetters);
            this.gbExperiment.Controls.Add(this.label10);
            this.gbExperiment.Controls.Add(this.cbSearchMethod);
            this.gbExperiment.Controls.Add(this.label8);
            this.gbExperiment.Controls.Add(this.cbSuggestionsBelowKeyboard);
            this.gbExperiment.Controls.Add(this.cbShowButtonsProgressBars);
            this.gbExperiment.Controls.Add(this.cbSuggestionsEnabled);
            this.gbExperiment.Controls.Add(this.label7);
            this.gbExperiment.Controls.Add(this.cbButtonsLayout);
            this.gbExperiment.Controls.Add(this.lbKeyboardType);
            this.gbExperiment.Controls.Add(this.cbKeyboardType);
            this.gbExperiment.Location = new System.Drawing.Point(12, 12);
            this.gbExperiment.Name = "gbExperiment";
            this.gbExperiment.Size = new System.Drawing.Size(570, 473);
            this.gbExperiment.TabIndex = 49;
            this.gbExperiment.TabStop = false;
            this.gbExperiment.Text = "Gaze text entry settings";
            // 
            // cbHardwareKeyboardEnabled
            // 
            this.cbHardwareKeyboardEnabled.AutoSize = true;
            this.cbHardwareKeyboardEnabled.Location = new System.Drawing.Point(297, 322);
            this.cbHardwareKeyboardEnabled.Name = "cbHardwareKeyboardEnabled";
            this.cbHardwareKeyboardEnabled.Size = new System.Drawing.Size(209, 21);
            this.cbHardwareKeyboardEnabled.TabIndex = 77;
            this.cbHardwareKeyboardEnabled.Text = "Hardware keyboard enabled";
            this.cbHardwareKeyboardEnabled.UseVisualStyleBackColor = true;
            // 
            // cbMouseClickingEnabled
            // 
            this.cbMouseClickingEnabled.AutoSize = true;
            this.cbMouseClickingEnabled.Location = new System.Drawing.Point(297, 295);
            this.cbMouseClickingEnabled.Name = "cbMouseClickingEnabled";
            this.cbMouseClickingEnabled.Size = new System.Drawing.Size(256, 21);
            this.cbMouseClickingEnabled.TabIndex = 76;
            this.cbMouseClickingEnabled.Text = "Mouse clicking and tapping enabled";
            this.cbMouseClickingEnabled.UseVisualStyleBackColor = true;
            // 
            // btnKeyboardColors
            // 
            this.btnKeyboardColors.Location = new System.Drawing.Point(297, 354);
            this.btnKeyboardColors.Name = "btnKeyboardColors";
            this.btnKeyboardColors.Size = new System.Drawing.Size(250, 30);
            this.btnKeyboardColors.TabIndex = 75;
            this.btnKeyboardColors.Text = "Keyboard colors settings";
            this.btnKeyboardColors.UseVisualStyleBackColor = true;
            this.btnKeyboardColors.Click += new System.EventHandler(this.btnKeyboardColors_Click);
            // 
            // btnAdditionalKeyboardSettings
            // 
            this.btnAdditionalKeyboardSettings.Location = new System.Drawing.Point(297, 390);
            this.btnAdditionalKeyboardSettings.Name = "btnAdditionalKeyboardSettings";
            this.btnAdditionalKeyboardSettings.Size = new System.Drawing.Size(250, 30);
            this.btnAdditionalKeyboardSettings.TabIndex = 74;
            this.btnAdditionalKeyboardSettings.Text = "Additional keyboard settings";
            this.btnAdditionalKeyboardSettings.UseVisualStyleBackColor = true;
            this.btnAdditionalKeyboardSettings.Click += new System.EventHandler(this.btnAdditionalKeyboardSettings_Click);
            // 
            // btnEditorSettings
            // 
            this.btnEditorSettings.Location = new System.Drawing.Point(297, 426);
            this.btnEditorSettings.Name = "btnEditorSettings";
            this.btnEditorSettings.Size = new System.Drawing.Size(250, 30);
            this.btnEditorSettings.TabIndex = 73;
            this.btnEditorSettings.Text = "Editor settings";
            this.btnEditorSettings.UseVisualStyleBackColor = true;
            this.btnEditorSettings.Click += new System.EventHandler(this.btnEditorSettings_Click);
            // 
            // cbUseVoiceFeedback
            // 
            this.cbUseVoiceFeedback.AutoSize = true;
            this.cbUseVoiceFeedback.Checked = true;
            this.cbUseVoiceFeedback.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbUseVoiceFeedback.Location = new System.Drawing.Point(297, 268);
            this.cbUseVoiceFeedback.Name = "cbUseVoiceFeedback";
            this.cbUseVoiceFeedback.Size = new System.Drawing.Size(154, 21);
            this.cbUseVoiceFeedback.TabIndex = 72;
            this.cbUseVoiceFeedback.Text = "Use voice feedback";
            this.cbUseVoiceFeedback.UseVisualStyleBackColor = true;
            // 
            // nudNumberOfSuggestedLetters
            // 
            this.nudNumberOfSuggestedLetters.Location = new System.Drawing.Point(17, 238);
            this.nudNumberOfSuggestedLetters.Name = "nudNumberOfSuggestedLetters";
            this.nudNumberOfSuggestedLetters.Size = new System.Drawing.Size(91, 22);
            this.nudNumberOfSuggestedLetters.TabIndex = 71;
            this.nudNumberOfSuggestedLetters.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(14, 218);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(191, 17);
            this.label12.TabIndex = 70;
            this.label12.Text = "Number of suggested letters:";
            // 
            // cbUseSupervowel
            // 
            this.cbUseSupervowel.AutoSize = true;
            this.cbUseSupervowel.Location = new System.Drawing.Point(297, 229);
            this.cbUseSupervowel.Name = "cbUseSupervowel";
            this.cbUseSupervowel.Size = new System.Drawing.Size(130, 21);
            this.cbUseSupervowel.TabIndex = 51;
            this.cbUseSupervowel.Text = "Use supervowel";
            this.cbUseSupervowel.UseVisualStyleBackColor = true;
            // 
            // lbOpacity
            // 
            this.lbOpacity.AutoSize = true;
            this.lbOpacity.Location = new System.Drawing.Point(294, 32);
            this.lbOpacity.Name = "lbOpacity";
            this.lbOpacity.Size = new System.Drawing.Size(56, 17);
            this.lbOpacity.TabIndex = 68;
            this.lbOpacity.Text = "Opacity";
            // 
            // tbOpacity
            // 
            this.tbOpacity.Location = new System.Drawing.Point(297, 52);
            this.tbOpacity.Maximum = 100;
            this.tbOpacity.Name = "tbOpacity";
            this.tbOpacity.Size = new System.Drawing.Size(236, 56);
            this.tbOpacity.TabIndex = 67;
            this.tbOpacity.TickFrequency = 10;
            this.tbOpacity.Value = 90;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Location = new System.Drawing.Point(271, 32);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(5, 430);
            this.panel1.TabIndex = 66;
            // 
            // cbRoundButtons
            // 
            this.cbRoundButtons.AutoSize = true;
            this.cbRoundButtons.Checked = true;
            this.cbRoundButtons.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRoundButtons.Location = new System.Drawing.Point(297, 138);
            this.cbRoundButtons.Name = "cbRoundButtons";
            this.cbRoundButtons.Size = new System.Drawing.Size(123, 21);
            this.cbRoundButtons.TabIndex = 65;
            this.cbRoundButtons.Text = "Round buttons";
            this.cbRoundButtons.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(14, 414);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(132, 17);
            this.label11.TabIndex = 64;
            this.label11.Text = "Initial inactivity time:";
            // 
            // nudInitialIInactivityTime
            // 
            this.nudInitialIInactivityTime.Location = new System.Drawing.Point(17, 434);
            this.nudInitialIInactivityTime.Name = "nudInitialIInactivityTime";
            this.nudInitialIInactivityTime.Size = new System.Drawing.Size(136, 22);
            this.nudInitialIInactivityTime.TabIndex = 63;
            this.nudInitialIInactivityTime.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cbHighlightVowels
            // 
            this.cbHighlightVowels.AutoSize = true;
            this.cbHighlightVowels.Checked = true;
            this.cbHighlightVowels.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbHighlightVowels.Location = new System.Drawing.Point(297, 202);
            this.cbHighlightVowels.Name = "cbHighlightVowels";
            this.cbHighlightVowels.Size = new System.Drawing.Size(131, 21);
            this.cbHighlightVowels.TabIndex = 62;
            this.cbHighlightVowels.Text = "Highlight vowels";
            this.cbHighlightVowels.UseVisualStyleBackColor = true;
            // 
            // cbPreferFixationOverDwellTime
            // 
            this.cbPreferFixationOverDwellTime.AutoSize = true;
            this.cbPreferFixationOverDwellTime.Location = new System.Drawing.Point(297, 165);
            this.cbPreferFixationOverDwellTime.Name = "cbPreferFixationOverDwellTime";
            this.cbPreferFixationOverDwellTime.Size = new System.Drawing.Size(215, 21);
            this.cbPreferFixationOverDwellTime.TabIndex = 59;
            this.cbPreferFixationOverDwellTime.Text = "Prefer fixation over dwell-time";
            this.cbPreferFixationOverDwellTime.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(125, 339);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(119, 17);
            this.label9.TabIndex = 57;
            this.label9.Text = "Maximal distance:";
            // 
            // nudMaximalLevensteinDistance
            // 
            this.nudMaximalLevensteinDistance.Location = new System.Drawing.Point(128, 360);
            this.nudMaximalLevensteinDistance.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.nudMaximalLevensteinDistance.Name = "nudMaximalLevensteinDistance";
            this.nudMaximalLevensteinDistance.Size = new System.Drawing.Size(113, 22);
            this.nudMaximalLevensteinDistance.TabIndex = 56;
            this.nudMaximalLevensteinDistance.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // nudNumberOfFixedLetters
            // 
            this.nudNumberOfFixedLetters.Location = new System.Drawing.Point(17, 360);
            this.nudNumberOfFixedLetters.Name = "nudNumberOfFixedLetters";
            this.nudNumberOfFixedLetters.Size = new System.Drawing.Size(91, 22);
            this.nudNumberOfFixedLetters.TabIndex = 55;
            this.nudNumberOfFixedLetters.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(14, 339);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(84, 17);
            this.label10.TabIndex = 54;
            this.label10.Text = "Fixed letters";
            // 
            // cbSearchMethod
            // 
            this.cbSearchMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSearchMethod.FormattingEnabled = true;
            this.cbSearchMethod.Items.AddRange(new object[] {
            "Starts with",
            "Contains",
            "Levenstein distance",
            "BCM"});
            this.cbSearchMethod.Location = new System.Drawing.Point(17, 300);
            this.cbSearchMethod.Name = "cbSearchMethod";
            this.cbSearchMethod.Size = new System.Drawing.Size(136, 24);
            this.cbSearchMethod.TabIndex = 53;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(14, 280);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(108, 17);
            this.label8.TabIndex = 52;
            this.label8.Text = "Search method:";
            // 
            // cbSuggestionsBelowKeyboard
            // 
            this.cbSuggestionsBelowKeyboard.AutoSize = true;
            this.cbSuggestionsBelowKeyboard.Location = new System.Drawing.Point(17, 184);
            this.cbSuggestionsBelowKeyboard.Name = "cbSuggestionsBelowKeyboard";
            this.cbSuggestionsBelowKeyboard.Size = new System.Drawing.Size(247, 21);
            this.cbSuggestionsBelowKeyboard.TabIndex = 51;
            this.cbSuggestionsBelowKeyboard.Text = "Show suggestions below keyboard";
            this.cbSuggestionsBelowKeyboard.UseVisualStyleBackColor = true;
            // 
            // cbShowButtonsProgressBars
            // 
            this.cbShowButtonsProgressBars.AutoSize = true;
            this.cbShowButtonsProgressBars.Checked = true;
            this.cbShowButtonsProgressBars.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbShowButtonsProgressBars.Location = new System.Drawing.Point(297, 111);
            this.cbShowButtonsProgressBars.Name = "cbShowButtonsProgressBars";
            this.cbShowButtonsProgressBars.Size = new System.Drawing.Size(210, 21);
            this.cbShowButtonsProgressBars.TabIndex = 50;
            this.cbShowButtonsProgressBars.Text = "Show button\'s progress bars";
            this.cbShowButtonsProgressBars.UseVisualStyleBackColor = true;
            // 
            // cbSuggestionsEnabled
            // 
            this.cbSuggestionsEnabled.AutoSize = true;
            this.cbSuggestionsEnabled.Checked = true;
            this.cbSuggestionsEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSuggestionsEnabled.Location = new System.Drawing.Point(17, 157);
            this.cbSuggestionsEnabled.Name = "cbSuggestionsEnabled";
            this.cbSuggestionsEnabled.Size = new System.Drawing.Size(163, 21);
            this.cbSuggestionsEnabled.TabIndex = 49;
            this.cbSuggestionsEnabled.Text = "Suggestions enabled";
            this.cbSuggestionsEnabled.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(14, 88);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(105, 17);
            this.label7.TabIndex = 48;
            this.label7.Text = "Buttons\' layout:";
            // 
            // lbKeyboardType
            // 
            this.lbKeyboardType.AutoSize = true;
            this.lbKeyboardType.Location = new System.Drawing.Point(14, 32);
            this.lbKeyboardType.Name = "lbKeyboardType";
            this.lbKeyboardType.Size = new System.Drawing.Size(104, 17);
            this.lbKeyboardType.TabIndex = 47;
            this.lbKeyboardType.Text = "Keyboard type:";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnOK.Location = new System.Drawing.Point(507, 501);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 30);
            this.btnOK.TabIndex = 50;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(426, 500);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 30);
            this.btnCancel.TabIndex = 51;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // GazeTextEntrySettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(594, 543);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gbExperiment);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GazeTextEntrySettingsForm";
            this.Text = "Gaze Keyboard Settings";
            this.gbExperiment.ResumeLayout(false);
            this.gbExperiment.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumberOfSuggestedLetters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbOpacity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInitialIInactivityTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaximalLevensteinDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumberOfFixedLetters)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.ComboBox cbButtonsLayout;
        private System.Windows.Forms.ComboBox cbKeyboardType;
        private System.Windows.Forms.GroupBox gbExperiment;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lbKeyboardType;
        private System.Windows.Forms.CheckBox cbSuggestionsEnabled;
        private System.Windows.Forms.CheckBox cbShowButtonsProgressBars;
        private System.Windows.Forms.CheckBox cbSuggestionsBelowKeyboard;
        private System.Windows.Forms.ComboBox cbSearchMethod;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown nudMaximalLevensteinDistance;
        private System.Windows.Forms.NumericUpDown nudNumberOfFixedLetters;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox cbPreferFixationOverDwellTime;
        private System.Windows.Forms.CheckBox cbHighlightVowels;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown nudInitialIInactivityTime;
        private System.Windows.Forms.CheckBox cbRoundButtons;
        private System.Windows.Forms.Label lbOpacity;
        private System.Windows.Forms.TrackBar tbOpacity;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox cbUseSupervowel;
        private System.Windows.Forms.NumericUpDown nudNumberOfSuggestedLetters;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.CheckBox cbUseVoiceFeedback;
        private System.Windows.Forms.Button btnAdditionalKeyboardSettings;
        private System.Windows.Forms.Button btnEditorSettings;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnKeyboardColors;
        private System.Windows.Forms.CheckBox cbMouseClickingEnabled;
        private System.Windows.Forms.CheckBox cbHardwareKeyboardEnabled;
    }
}
