namespace BrivaRix.Eyetracking.YouTube
{
	partial class SettingsForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
			this.btnRun = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.nudDwellTime = new System.Windows.Forms.NumericUpDown();
			this.cbPlaybackControlMode = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.btnAbout = new System.Windows.Forms.Button();
			this.cbDisplayDevice = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.cbEyeSide = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.lbVersion = new System.Windows.Forms.Label();
			this.cbGazeCursorVisible = new System.Windows.Forms.CheckBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.btnGazeGesturesSettings = new System.Windows.Forms.Button();
			this.label7 = new System.Windows.Forms.Label();
			this.cbColorScheme = new System.Windows.Forms.ComboBox();
			this.cbExperiment = new System.Windows.Forms.CheckBox();
			this.label8 = new System.Windows.Forms.Label();
			this.lbYouTubeAddress = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.tbSearchKeywords = new System.Windows.Forms.TextBox();
			this.btnSearch = new System.Windows.Forms.Button();
			this.cbSearchButtonVisible = new System.Windows.Forms.CheckBox();
			this.cbBrightnessControlEnabled = new System.Windows.Forms.CheckBox();
			this.cbButtonsOnTop = new System.Windows.Forms.CheckBox();
			this.btnKeyboardSettings = new System.Windows.Forms.Button();
			this.eyetrackerConnectionSettingsPanel = new BrivaRix.Eyetracking.EyetrackerControls.EyetrackerConnectionSettingsPanel();
			this.tbSoundVolume = new System.Windows.Forms.TrackBar();
			this.label10 = new System.Windows.Forms.Label();
			this.tbVideoId = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.tbRemoteGazeDataStoringFolder = new System.Windows.Forms.TextBox();
			this.cbEnableKeyboardControl = new System.Windows.Forms.CheckBox();
			this.cbSmoothing = new System.Windows.Forms.CheckBox();
			this.label12 = new System.Windows.Forms.Label();
			this.nudMoviesDwellTime = new System.Windows.Forms.NumericUpDown();
			this.label13 = new System.Windows.Forms.Label();
			this.nudGazeOffsetX = new System.Windows.Forms.NumericUpDown();
			this.label14 = new System.Windows.Forms.Label();
			this.nudGazeOffsetY = new System.Windows.Forms.NumericUpDown();
			this.cbColorIcons = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbSubjectName = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.cbUseDefaultLongVideo = new System.Windows.Forms.CheckBox();
			this.cbEnabledLocalGazeDataStoring = new System.Windows.Forms.CheckBox();
			this.cbSetBrightnessTo50Percent = new System.Windows.Forms.CheckBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.nudDwellTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbSoundVolume)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMoviesDwellTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudGazeOffsetX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudGazeOffsetY)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// btnRun
			// 
			this.btnRun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRun.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.btnRun.Location = new System.Drawing.Point(451, 613);
			this.btnRun.Name = "btnRun";
			this.btnRun.Size = new System.Drawing.Size(382, 53);
			this.btnRun.TabIndex = 5;
			this.btnRun.Text = "Run";
			this.btnRun.UseVisualStyleBackColor = true;
			this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(17, 254);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(155, 17);
			this.label1.TabIndex = 1;
			this.label1.Text = "Default dwell-time (ms):";
			// 
			// nudDwellTime
			// 
			this.nudDwellTime.Location = new System.Drawing.Point(20, 274);
			this.nudDwellTime.Maximum = new decimal(new int[] {
			10000,
			0,
			0,
			0});
			this.nudDwellTime.Name = "nudDwellTime";
			this.nudDwellTime.Size = new System.Drawing.Size(149, 22);
			this.nudDwellTime.TabIndex = 2;
			this.nudDwellTime.Value = new decimal(new int[] {
			5000,
			0,
			0,
			0});
			// 
			// cbPlaybackControlMode
			// 
			this.cbPlaybackControlMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cbPlaybackControlMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPlaybackControlMode.FormattingEnabled = true;
			this.cbPlaybackControlMode.Items.AddRange(new object[] {
			"Gaze-aware dwell-time buttons",
			"Gaze-aware fixation buttons",
			"Gaze-aware regions (dwell-time)",
			"Gaze-aware regions (enter and leave)",
			"Gaze gestures (blinking, translation)",
			"Gaze gestures (blinking, duration)",
			"Gaze gestures (blinking, absolute position)",
			"//Gaze gestures (one eye, translation)",
			"//Gaze gestures (one eye, duration)",
			"//Gaze gestures (one eye, absolute position)"});
			this.cbPlaybackControlMode.Location = new System.Drawing.Point(451, 583);
			this.cbPlaybackControlMode.Name = "cbPlaybackControlMode";
			this.cbPlaybackControlMode.Size = new System.Drawing.Size(382, 24);
			this.cbPlaybackControlMode.TabIndex = 4;
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(448, 563);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(155, 17);
			this.label2.TabIndex = 3;
			this.label2.Text = "Playback control mode:";
			// 
			// btnAbout
			// 
			this.btnAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAbout.Location = new System.Drawing.Point(707, 672);
			this.btnAbout.Name = "btnAbout";
			this.btnAbout.Size = new System.Drawing.Size(126, 33);
			this.btnAbout.TabIndex = 6;
			this.btnAbout.Text = "About";
			this.btnAbout.UseVisualStyleBackColor = true;
			this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
			// 
			// cbDisplayDevice
			// 
			this.cbDisplayDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDisplayDevice.FormattingEnabled = true;
			this.cbDisplayDevice.Location = new System.Drawing.Point(20, 426);
			this.cbDisplayDevice.Name = "cbDisplayDevice";
			this.cbDisplayDevice.Size = new System.Drawing.Size(383, 24);
			this.cbDisplayDevice.TabIndex = 7;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(17, 406);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(103, 17);
			this.label3.TabIndex = 8;
			this.label3.Text = "Display device:";
			// 
			// cbEyeSide
			// 
			this.cbEyeSide.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbEyeSide.FormattingEnabled = true;
			this.cbEyeSide.Items.AddRange(new object[] {
			"Left eye",
			"Right eye",
			"Averaged or best eye"});
			this.cbEyeSide.Location = new System.Drawing.Point(193, 326);
			this.cbEyeSide.Name = "cbEyeSide";
			this.cbEyeSide.Size = new System.Drawing.Size(210, 24);
			this.cbEyeSide.TabIndex = 9;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(190, 306);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(66, 17);
			this.label4.TabIndex = 10;
			this.label4.Text = "Eye side:";
			// 
			// lbVersion
			// 
			this.lbVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.lbVersion.AutoSize = true;
			this.lbVersion.Location = new System.Drawing.Point(449, 688);
			this.lbVersion.Name = "lbVersion";
			this.lbVersion.Size = new System.Drawing.Size(64, 17);
			this.lbVersion.TabIndex = 11;
			this.lbVersion.Text = "Version: ";
			// 
			// cbGazeCursorVisible
			// 
			this.cbGazeCursorVisible.AutoSize = true;
			this.cbGazeCursorVisible.Checked = true;
			this.cbGazeCursorVisible.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbGazeCursorVisible.Location = new System.Drawing.Point(20, 316);
			this.cbGazeCursorVisible.Name = "cbGazeCursorVisible";
			this.cbGazeCursorVisible.Size = new System.Drawing.Size(108, 21);
			this.cbGazeCursorVisible.TabIndex = 12;
			this.cbGazeCursorVisible.Text = "Gaze cursor";
			this.cbGazeCursorVisible.UseVisualStyleBackColor = true;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("Arial Rounded MT Bold", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label5.Location = new System.Drawing.Point(4, 11);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(258, 70);
			this.label5.TabIndex = 13;
			this.label5.Text = "MovEye";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(254, 55);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(66, 17);
			this.label6.TabIndex = 14;
			this.label6.Text = "YouTube";
			// 
			// btnGazeGesturesSettings
			// 
			this.btnGazeGesturesSettings.Location = new System.Drawing.Point(193, 356);
			this.btnGazeGesturesSettings.Name = "btnGazeGesturesSettings";
			this.btnGazeGesturesSettings.Size = new System.Drawing.Size(210, 33);
			this.btnGazeGesturesSettings.TabIndex = 15;
			this.btnGazeGesturesSettings.Text = "Gaze gestures settings...";
			this.btnGazeGesturesSettings.UseVisualStyleBackColor = true;
			this.btnGazeGesturesSettings.Click += new System.EventHandler(this.btnGazeGesturesSettings_Click);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.label7.Location = new System.Drawing.Point(17, 460);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(98, 17);
			this.label7.TabIndex = 16;
			this.label7.Text = "Color scheme:";
			// 
			// cbColorScheme
			// 
			this.cbColorScheme.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbColorScheme.FormattingEnabled = true;
			this.cbColorScheme.Items.AddRange(new object[] {
			"System colors",
			"Light colors",
			"Dark colors"});
			this.cbColorScheme.Location = new System.Drawing.Point(20, 480);
			this.cbColorScheme.Name = "cbColorScheme";
			this.cbColorScheme.Size = new System.Drawing.Size(383, 24);
			this.cbColorScheme.TabIndex = 17;
			// 
			// cbExperiment
			// 
			this.cbExperiment.AutoSize = true;
			this.cbExperiment.Location = new System.Drawing.Point(20, 30);
			this.cbExperiment.Name = "cbExperiment";
			this.cbExperiment.Size = new System.Drawing.Size(266, 21);
			this.cbExperiment.TabIndex = 18;
			this.cbExperiment.Text = "Enabled (logging, volume set to 50%)";
			this.cbExperiment.UseVisualStyleBackColor = true;
			this.cbExperiment.CheckedChanged += new System.EventHandler(this.cbExperiment_CheckedChanged);
			// 
			// label8
			// 
			this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(450, 149);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(140, 17);
			this.label8.TabIndex = 21;
			this.label8.Text = "Initial movie address:";
			// 
			// lbYouTubeAddress
			// 
			this.lbYouTubeAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lbYouTubeAddress.AutoSize = true;
			this.lbYouTubeAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lbYouTubeAddress.ForeColor = System.Drawing.SystemColors.Highlight;
			this.lbYouTubeAddress.Location = new System.Drawing.Point(451, 167);
			this.lbYouTubeAddress.Name = "lbYouTubeAddress";
			this.lbYouTubeAddress.Size = new System.Drawing.Size(242, 18);
			this.lbYouTubeAddress.TabIndex = 22;
			this.lbYouTubeAddress.Text = "https://www.youtube.com/watch?v=";
			// 
			// label9
			// 
			this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(448, 94);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(139, 17);
			this.label9.TabIndex = 23;
			this.label9.Text = "Searching keywords:";
			// 
			// tbSearchKeywords
			// 
			this.tbSearchKeywords.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbSearchKeywords.Location = new System.Drawing.Point(451, 114);
			this.tbSearchKeywords.Name = "tbSearchKeywords";
			this.tbSearchKeywords.Size = new System.Drawing.Size(236, 22);
			this.tbSearchKeywords.TabIndex = 24;
			// 
			// btnSearch
			// 
			this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSearch.Location = new System.Drawing.Point(708, 109);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(126, 33);
			this.btnSearch.TabIndex = 25;
			this.btnSearch.Text = "Search";
			this.btnSearch.UseVisualStyleBackColor = true;
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// cbSearchButtonVisible
			// 
			this.cbSearchButtonVisible.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cbSearchButtonVisible.AutoSize = true;
			this.cbSearchButtonVisible.Checked = true;
			this.cbSearchButtonVisible.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbSearchButtonVisible.Location = new System.Drawing.Point(451, 228);
			this.cbSearchButtonVisible.Name = "cbSearchButtonVisible";
			this.cbSearchButtonVisible.Size = new System.Drawing.Size(162, 21);
			this.cbSearchButtonVisible.TabIndex = 26;
			this.cbSearchButtonVisible.Text = "Search button visible";
			this.cbSearchButtonVisible.UseVisualStyleBackColor = true;
			this.cbSearchButtonVisible.CheckedChanged += new System.EventHandler(this.cbSearchButtonVisible_CheckedChanged);
			// 
			// cbBrightnessControlEnabled
			// 
			this.cbBrightnessControlEnabled.AutoSize = true;
			this.cbBrightnessControlEnabled.Checked = true;
			this.cbBrightnessControlEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbBrightnessControlEnabled.Location = new System.Drawing.Point(20, 524);
			this.cbBrightnessControlEnabled.Name = "cbBrightnessControlEnabled";
			this.cbBrightnessControlEnabled.Size = new System.Drawing.Size(199, 21);
			this.cbBrightnessControlEnabled.TabIndex = 27;
			this.cbBrightnessControlEnabled.Text = "Brightness control enabled";
			this.cbBrightnessControlEnabled.UseVisualStyleBackColor = true;
			// 
			// cbButtonsOnTop
			// 
			this.cbButtonsOnTop.AutoSize = true;
			this.cbButtonsOnTop.Location = new System.Drawing.Point(225, 524);
			this.cbButtonsOnTop.Name = "cbButtonsOnTop";
			this.cbButtonsOnTop.Size = new System.Drawing.Size(122, 21);
			this.cbButtonsOnTop.TabIndex = 29;
			this.cbButtonsOnTop.Text = "Buttons on top";
			this.cbButtonsOnTop.UseVisualStyleBackColor = true;
			// 
			// btnKeyboardSettings
			// 
			this.btnKeyboardSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnKeyboardSettings.Location = new System.Drawing.Point(624, 221);
			this.btnKeyboardSettings.Name = "btnKeyboardSettings";
			this.btnKeyboardSettings.Size = new System.Drawing.Size(209, 33);
			this.btnKeyboardSettings.TabIndex = 30;
			this.btnKeyboardSettings.Text = "Gaze keyboard settings...";
			this.btnKeyboardSettings.UseVisualStyleBackColor = true;
			this.btnKeyboardSettings.Click += new System.EventHandler(this.btnKeyboardSettings_Click);
			// 
			// eyetrackerConnectionSettingsPanel
			// 
			this.eyetrackerConnectionSettingsPanel.EyetrackerConnectionSettings.ClientIp = "127.0.0.1";
			this.eyetrackerConnectionSettingsPanel.EyetrackerConnectionSettings.ClientPort = 0;
			this.eyetrackerConnectionSettingsPanel.EyetrackerConnectionSettings.ServerIp = "127.0.0.1";
			this.eyetrackerConnectionSettingsPanel.EyetrackerConnectionSettings.ServerPort = 0;
			this.eyetrackerConnectionSettingsPanel.EyetrackerType = BrivaRix.Eyetracking.EyetrackerType.Mouse;
			this.eyetrackerConnectionSettingsPanel.Location = new System.Drawing.Point(13, 85);
			this.eyetrackerConnectionSettingsPanel.Name = "eyetrackerConnectionSettingsPanel";
			this.eyetrackerConnectionSettingsPanel.Size = new System.Drawing.Size(390, 162);
			this.eyetrackerConnectionSettingsPanel.TabIndex = 0;
			// 
			// tbSoundVolume
			// 
			this.tbSoundVolume.Location = new System.Drawing.Point(13, 607);
			this.tbSoundVolume.Maximum = 100;
			this.tbSoundVolume.Name = "tbSoundVolume";
			this.tbSoundVolume.Size = new System.Drawing.Size(395, 56);
			this.tbSoundVolume.TabIndex = 31;
			this.tbSoundVolume.TickFrequency = 10;
			this.tbSoundVolume.Value = 10;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(17, 587);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(102, 17);
			this.label10.TabIndex = 32;
			this.label10.Text = "Sound volume:";
			// 
			// tbVideoId
			// 
			this.tbVideoId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbVideoId.Location = new System.Drawing.Point(707, 166);
			this.tbVideoId.Name = "tbVideoId";
			this.tbVideoId.Size = new System.Drawing.Size(125, 22);
			this.tbVideoId.TabIndex = 33;
			this.tbVideoId.Text = "-9ESBUx-YXU";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(17, 89);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(351, 17);
			this.label11.TabIndex = 34;
			this.label11.Text = "Directory for remote data storing by eyetracker server:";
			// 
			// tbRemoteGazeDataStoringFolder
			// 
			this.tbRemoteGazeDataStoringFolder.Location = new System.Drawing.Point(20, 109);
			this.tbRemoteGazeDataStoringFolder.Name = "tbRemoteGazeDataStoringFolder";
			this.tbRemoteGazeDataStoringFolder.Size = new System.Drawing.Size(343, 22);
			this.tbRemoteGazeDataStoringFolder.TabIndex = 35;
			this.tbRemoteGazeDataStoringFolder.Text = "D:\\MovEye";
			// 
			// cbEnableKeyboardControl
			// 
			this.cbEnableKeyboardControl.AutoSize = true;
			this.cbEnableKeyboardControl.Location = new System.Drawing.Point(20, 551);
			this.cbEnableKeyboardControl.Name = "cbEnableKeyboardControl";
			this.cbEnableKeyboardControl.Size = new System.Drawing.Size(173, 21);
			this.cbEnableKeyboardControl.TabIndex = 36;
			this.cbEnableKeyboardControl.Text = "Enable control by keys";
			this.cbEnableKeyboardControl.UseVisualStyleBackColor = true;
			// 
			// cbSmoothing
			// 
			this.cbSmoothing.AutoSize = true;
			this.cbSmoothing.Location = new System.Drawing.Point(20, 343);
			this.cbSmoothing.Name = "cbSmoothing";
			this.cbSmoothing.Size = new System.Drawing.Size(97, 21);
			this.cbSmoothing.TabIndex = 37;
			this.cbSmoothing.Text = "Smoothing";
			this.cbSmoothing.UseVisualStyleBackColor = true;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(190, 254);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(154, 17);
			this.label12.TabIndex = 38;
			this.label12.Text = "Movies dwell-time (ms):";
			// 
			// nudMoviesDwellTime
			// 
			this.nudMoviesDwellTime.Location = new System.Drawing.Point(193, 274);
			this.nudMoviesDwellTime.Maximum = new decimal(new int[] {
			10000,
			0,
			0,
			0});
			this.nudMoviesDwellTime.Name = "nudMoviesDwellTime";
			this.nudMoviesDwellTime.Size = new System.Drawing.Size(149, 22);
			this.nudMoviesDwellTime.TabIndex = 39;
			this.nudMoviesDwellTime.Value = new decimal(new int[] {
			10000,
			0,
			0,
			0});
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(17, 680);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(106, 17);
			this.label13.TabIndex = 40;
			this.label13.Text = "Gaze offset   X:";
			// 
			// nudGazeOffsetX
			// 
			this.nudGazeOffsetX.Location = new System.Drawing.Point(128, 678);
			this.nudGazeOffsetX.Name = "nudGazeOffsetX";
			this.nudGazeOffsetX.Size = new System.Drawing.Size(84, 22);
			this.nudGazeOffsetX.TabIndex = 41;
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(226, 680);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(21, 17);
			this.label14.TabIndex = 42;
			this.label14.Text = "Y:";
			// 
			// nudGazeOffsetY
			// 
			this.nudGazeOffsetY.Location = new System.Drawing.Point(253, 678);
			this.nudGazeOffsetY.Name = "nudGazeOffsetY";
			this.nudGazeOffsetY.Size = new System.Drawing.Size(84, 22);
			this.nudGazeOffsetY.TabIndex = 43;
			// 
			// cbColorIcons
			// 
			this.cbColorIcons.AutoSize = true;
			this.cbColorIcons.Location = new System.Drawing.Point(225, 551);
			this.cbColorIcons.Name = "cbColorIcons";
			this.cbColorIcons.Size = new System.Drawing.Size(100, 21);
			this.cbColorIcons.TabIndex = 44;
			this.cbColorIcons.Text = "Color icons";
			this.cbColorIcons.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.tbSubjectName);
			this.groupBox1.Controls.Add(this.label15);
			this.groupBox1.Controls.Add(this.cbUseDefaultLongVideo);
			this.groupBox1.Controls.Add(this.cbEnabledLocalGazeDataStoring);
			this.groupBox1.Controls.Add(this.cbSetBrightnessTo50Percent);
			this.groupBox1.Controls.Add(this.cbExperiment);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Controls.Add(this.tbRemoteGazeDataStoringFolder);
			this.groupBox1.Location = new System.Drawing.Point(449, 277);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(383, 269);
			this.groupBox1.TabIndex = 45;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Experiment";
			// 
			// tbSubjectName
			// 
			this.tbSubjectName.Location = new System.Drawing.Point(20, 233);
			this.tbSubjectName.Name = "tbSubjectName";
			this.tbSubjectName.Size = new System.Drawing.Size(343, 22);
			this.tbSubjectName.TabIndex = 42;
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(17, 214);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(98, 17);
			this.label15.TabIndex = 41;
			this.label15.Text = "Subject name:";
			// 
			// cbUseDefaultLongVideo
			// 
			this.cbUseDefaultLongVideo.AutoSize = true;
			this.cbUseDefaultLongVideo.Location = new System.Drawing.Point(20, 177);
			this.cbUseDefaultLongVideo.Name = "cbUseDefaultLongVideo";
			this.cbUseDefaultLongVideo.Size = new System.Drawing.Size(267, 21);
			this.cbUseDefaultLongVideo.TabIndex = 40;
			this.cbUseDefaultLongVideo.Text = "Use default long video (j4XpSxP6wfE)";
			this.cbUseDefaultLongVideo.UseVisualStyleBackColor = true;
			this.cbUseDefaultLongVideo.CheckedChanged += new System.EventHandler(this.cbExperiment_CheckedChanged);
			// 
			// cbEnabledLocalGazeDataStoring
			// 
			this.cbEnabledLocalGazeDataStoring.AutoSize = true;
			this.cbEnabledLocalGazeDataStoring.Location = new System.Drawing.Point(20, 150);
			this.cbEnabledLocalGazeDataStoring.Name = "cbEnabledLocalGazeDataStoring";
			this.cbEnabledLocalGazeDataStoring.Size = new System.Drawing.Size(221, 21);
			this.cbEnabledLocalGazeDataStoring.TabIndex = 39;
			this.cbEnabledLocalGazeDataStoring.Text = "Enable local gaze data storing";
			this.cbEnabledLocalGazeDataStoring.UseVisualStyleBackColor = true;
			// 
			// cbSetBrightnessTo50Percent
			// 
			this.cbSetBrightnessTo50Percent.AutoSize = true;
			this.cbSetBrightnessTo50Percent.Location = new System.Drawing.Point(20, 57);
			this.cbSetBrightnessTo50Percent.Name = "cbSetBrightnessTo50Percent";
			this.cbSetBrightnessTo50Percent.Size = new System.Drawing.Size(166, 21);
			this.cbSetBrightnessTo50Percent.TabIndex = 19;
			this.cbSetBrightnessTo50Percent.Text = "Set brightnest to 50%";
			this.cbSetBrightnessTo50Percent.UseVisualStyleBackColor = true;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox1.ErrorImage = null;
			this.pictureBox1.Image = global::BrivaRix.Eyetracking.YouTube.Properties.Resources.YouTube;
			this.pictureBox1.InitialImage = null;
			this.pictureBox1.Location = new System.Drawing.Point(570, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(264, 64);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 46;
			this.pictureBox1.TabStop = false;
			// 
			// SettingsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(853, 719);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.cbColorIcons);
			this.Controls.Add(this.nudGazeOffsetY);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.nudGazeOffsetX);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.nudMoviesDwellTime);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.cbSmoothing);
			this.Controls.Add(this.cbEnableKeyboardControl);
			this.Controls.Add(this.tbVideoId);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.tbSoundVolume);
			this.Controls.Add(this.btnKeyboardSettings);
			this.Controls.Add(this.cbButtonsOnTop);
			this.Controls.Add(this.cbBrightnessControlEnabled);
			this.Controls.Add(this.cbSearchButtonVisible);
			this.Controls.Add(this.btnSearch);
			this.Controls.Add(this.tbSearchKeywords);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.lbYouTubeAddress);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.cbColorScheme);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.btnGazeGesturesSettings);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.cbGazeCursorVisible);
			this.Controls.Add(this.lbVersion);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.cbEyeSide);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.cbDisplayDevice);
			this.Controls.Add(this.btnAbout);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cbPlaybackControlMode);
			this.Controls.Add(this.nudDwellTime);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnRun);
			this.Controls.Add(this.eyetrackerConnectionSettingsPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingsForm";
			this.Text = "BrivaRix - Gaze YouTube Player";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SettingsForm_FormClosed);
			((System.ComponentModel.ISupportInitialize)(this.nudDwellTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbSoundVolume)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMoviesDwellTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudGazeOffsetX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudGazeOffsetY)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private BrivaRix.Eyetracking.EyetrackerControls.EyetrackerConnectionSettingsPanel eyetrackerConnectionSettingsPanel;
		private System.Windows.Forms.Button btnRun;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown nudDwellTime;
		private System.Windows.Forms.ComboBox cbPlaybackControlMode;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnAbout;
		private System.Windows.Forms.ComboBox cbDisplayDevice;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cbEyeSide;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label lbVersion;
		private System.Windows.Forms.CheckBox cbGazeCursorVisible;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button btnGazeGesturesSettings;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox cbColorScheme;
		private System.Windows.Forms.CheckBox cbExperiment;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label lbYouTubeAddress;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox tbSearchKeywords;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.CheckBox cbSearchButtonVisible;
		private System.Windows.Forms.CheckBox cbBrightnessControlEnabled;
		private System.Windows.Forms.CheckBox cbButtonsOnTop;
		private System.Windows.Forms.Button btnKeyboardSettings;
		private System.Windows.Forms.TrackBar tbSoundVolume;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox tbVideoId;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox tbRemoteGazeDataStoringFolder;
		private System.Windows.Forms.CheckBox cbEnableKeyboardControl;
		private System.Windows.Forms.CheckBox cbSmoothing;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.NumericUpDown nudMoviesDwellTime;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.NumericUpDown nudGazeOffsetX;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.NumericUpDown nudGazeOffsetY;
		private System.Windows.Forms.CheckBox cbColorIcons;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox cbSetBrightnessTo50Percent;
		private System.Windows.Forms.CheckBox cbEnabledLocalGazeDataStoring;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.CheckBox cbUseDefaultLongVideo;
		private System.Windows.Forms.TextBox tbSubjectName;
		private System.Windows.Forms.Label label15;
	}
}
