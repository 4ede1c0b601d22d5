/*
 * Declares the persisted user settings as typed properties over the name-keyed store of
 * ApplicationSettingsBase, reached through the single Default instance. Each getter reads
 * this[name] and unboxes it to the property's type, and each setter writes it back; the key string
 * must equal the property name, because the base class registers each setting under its property's
 * name. Every property is user-scoped, so changed values are stored per user when Save is called,
 * and a setting never saved returns its DefaultSettingValue text converted to the property type.
 */
using System.Configuration;

namespace BrivaRix.Eyetracking.YouTube.Properties
{
	/// <summary>
	/// The user's settings of the program, kept from one run to the next. Times are in milliseconds; the
	/// defaults are those of the settings window.
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		/// <summary>
		/// Synchronized wraps the instance so that reads and writes from several threads are
		/// serialized; the field initializer builds it once per application domain.
		/// </summary>
		private static Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default
		{
			get { return defaultInstance; }
		}

		/// <summary>
		/// Each default is text parsed into the property type, so "0" becomes int 0 here, and the
		/// getter's unboxing cast needs the stored object to be exactly that type.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("0")]
		public int EyetrackerIndex { get { return (int)this["EyetrackerIndex"]; } set { this["EyetrackerIndex"] = value; } }

		[UserScopedSetting, DefaultSettingValue("127.0.0.1")]
		public string LocalIpAddress { get { return (string)this["LocalIpAddress"]; } set { this["LocalIpAddress"] = value; } }

		[UserScopedSetting, DefaultSettingValue("0")]
		public int LocalPortNumber { get { return (int)this["LocalPortNumber"]; } set { this["LocalPortNumber"] = value; } }

		[UserScopedSetting, DefaultSettingValue("127.0.0.1")]
		public string RemoteIpAddress { get { return (string)this["RemoteIpAddress"]; } set { this["RemoteIpAddress"] = value; } }

		[UserScopedSetting, DefaultSettingValue("0")]
		public int RemotePortNumber { get { return (int)this["RemotePortNumber"]; } set { this["RemotePortNumber"] = value; } }

		/// <summary>
		/// Decimal, unlike the doubles used for the gesture times below; a boxed int or double
		/// written here would fail to unbox as decimal in the getter. 5000 ms is 5 seconds.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("5000")]
		public decimal DwellTime { get { return (decimal)this["DwellTime"]; } set { this["DwellTime"] = value; } }

		/// <summary>
		/// 10000 ms, twice the default dwell time above.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("10000")]
		public decimal MoviesDwellTime { get { return (decimal)this["MoviesDwellTime"]; } set { this["MoviesDwellTime"] = value; } }

		[UserScopedSetting, DefaultSettingValue("0")]
		public int EyeSideIndex { get { return (int)this["EyeSideIndex"]; } set { this["EyeSideIndex"] = value; } }

		[UserScopedSetting, DefaultSettingValue("True")]
		public bool GazeCursorVisible { get { return (bool)this["GazeCursorVisible"]; } set { this["GazeCursorVisible"] = value; } }

		[UserScopedSetting, DefaultSettingValue("False")]
		public bool Smoothing { get { return (bool)this["Smoothing"]; } set { this["Smoothing"] = value; } }

		[UserScopedSetting, DefaultSettingValue("0")]
		public int DisplayDeviceIndex { get { return (int)this["DisplayDeviceIndex"]; } set { this["DisplayDeviceIndex"] = value; } }

		[UserScopedSetting, DefaultSettingValue("0")]
		public int PlaybackControlModeIndex { get { return (int)this["PlaybackControlModeIndex"]; } set { this["PlaybackControlModeIndex"] = value; } }

		[UserScopedSetting, DefaultSettingValue("-9ESBUx-YXU")]
		public string VideoId { get { return (string)this["VideoId"]; } set { this["VideoId"] = value; } }

		[UserScopedSetting, DefaultSettingValue("10")]
		public int SoundVolume { get { return (int)this["SoundVolume"]; } set { this["SoundVolume"] = value; } }

		[UserScopedSetting, DefaultSettingValue("False")]
		public bool EnableKeyboardControl { get { return (bool)this["EnableKeyboardControl"]; } set { this["EnableKeyboardControl"] = value; } }

		/// <summary>
		/// True matches the default of 3 in GazeInteractionSettings.RelatedVideosPerScreen, where
		/// the search button takes the fourth tile's place.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("True")]
		public bool SearchButtonVisible { get { return (bool)this["SearchButtonVisible"]; } set { this["SearchButtonVisible"] = value; } }

		[UserScopedSetting, DefaultSettingValue("False")]
		public bool ButtonsOnTop { get { return (bool)this["ButtonsOnTop"]; } set { this["ButtonsOnTop"] = value; } }

		[UserScopedSetting, DefaultSettingValue("True")]
		public bool BrightnessControlEnabled { get { return (bool)this["BrightnessControlEnabled"]; } set { this["BrightnessControlEnabled"] = value; } }

		[UserScopedSetting, DefaultSettingValue("False")]
		public bool ColorIcons { get { return (bool)this["ColorIcons"]; } set { this["ColorIcons"] = value; } }

		/// <summary>
		/// The gesture times below are plain millisecond doubles, not TimeSpan; the settings dialog
		/// also shows times in milliseconds, capped at 60000, so 5000 here means 5 seconds.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("5000")]
		public double InitialGestureAnalysisSuppressionTime { get { return (double)this["InitialGestureAnalysisSuppressionTime"]; } set { this["InitialGestureAnalysisSuppressionTime"] = value; } }

		[UserScopedSetting, DefaultSettingValue("5000")]
		public double PauseDelay { get { return (double)this["PauseDelay"]; } set { this["PauseDelay"] = value; } }

		/// <summary>
		/// A translation in pixels; 200 exceeds the default NumericUpDown Maximum of 100, and the
		/// dialog's cap of 5000 leaves room for it.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("200")]
		public int GazeWindTranslationThreshold { get { return (int)this["GazeWindTranslationThreshold"]; } set { this["GazeWindTranslationThreshold"] = value; } }

		[UserScopedSetting, DefaultSettingValue("100")]
		public int GazeSoundVolumeTranslationThreshold { get { return (int)this["GazeSoundVolumeTranslationThreshold"]; } set { this["GazeSoundVolumeTranslationThreshold"] = value; } }

		[UserScopedSetting, DefaultSettingValue("100")]
		public int GazeBrightnessTranslationThreshold { get { return (int)this["GazeBrightnessTranslationThreshold"]; } set { this["GazeBrightnessTranslationThreshold"] = value; } }

		/// <summary>
		/// 2000 ms for wind against 1000 ms for volume and brightness, the same 2 to 1 ratio as the
		/// translation defaults of 200 px and 100 px.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("2000")]
		public double GazeWindDurationThreshold { get { return (double)this["GazeWindDurationThreshold"]; } set { this["GazeWindDurationThreshold"] = value; } }

		[UserScopedSetting, DefaultSettingValue("1000")]
		public double GazeSoundVolumeDurationThreshold { get { return (double)this["GazeSoundVolumeDurationThreshold"]; } set { this["GazeSoundVolumeDurationThreshold"] = value; } }

		[UserScopedSetting, DefaultSettingValue("1000")]
		public double GazeBrightnessDurationThreshold { get { return (double)this["GazeBrightnessDurationThreshold"]; } set { this["GazeBrightnessDurationThreshold"] = value; } }

		/// <summary>
		/// 500 ms, half the volume and brightness duration thresholds.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("500")]
		public double BlinkingResetDurationThreshold { get { return (double)this["BlinkingResetDurationThreshold"]; } set { this["BlinkingResetDurationThreshold"] = value; } }

		/// <summary>
		/// The dialog's spin box for this count takes 0 to 10.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("2")]
		public int NumberOfBlinksToBeginGestures { get { return (int)this["NumberOfBlinksToBeginGestures"]; } set { this["NumberOfBlinksToBeginGestures"] = value; } }

		/// <summary>
		/// Degrees; the dialog allows up to 180.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("60")]
		public double EalAngleThreshold { get { return (double)this["EalAngleThreshold"]; } set { this["EalAngleThreshold"] = value; } }

		/// <summary>
		/// This minimal time of 0 ms and the maximal time of 1000 ms below bound a range of one
		/// second.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("0")]
		public double EalMinimalTimeThreshold { get { return (double)this["EalMinimalTimeThreshold"]; } set { this["EalMinimalTimeThreshold"] = value; } }

		[UserScopedSetting, DefaultSettingValue("1000")]
		public double EalMaximalTimeThreshold { get { return (double)this["EalMaximalTimeThreshold"]; } set { this["EalMaximalTimeThreshold"] = value; } }

		/// <summary>
		/// The Experiment settings mirror the members of MovEyeExperimentSettings except
		/// SubjectName, which has no setting here.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("False")]
		public bool ExperimentEnabled { get { return (bool)this["ExperimentEnabled"]; } set { this["ExperimentEnabled"] = value; } }

		[UserScopedSetting, DefaultSettingValue("False")]
		public bool ExperimentSetBrightnessTo50Percent { get { return (bool)this["ExperimentSetBrightnessTo50Percent"]; } set { this["ExperimentSetBrightnessTo50Percent"] = value; } }

		/// <summary>
		/// A verbatim string, so the backslash stays a literal path separator.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue(@"D:\MovEye")]
		public string ExperimentRemoteGazeDataStoringFolder { get { return (string)this["ExperimentRemoteGazeDataStoringFolder"]; } set { this["ExperimentRemoteGazeDataStoringFolder"] = value; } }

		[UserScopedSetting, DefaultSettingValue("False")]
		public bool ExperimentEnabledLocalGazeDataStoring { get { return (bool)this["ExperimentEnabledLocalGazeDataStoring"]; } set { this["ExperimentEnabledLocalGazeDataStoring"] = value; } }

		[UserScopedSetting, DefaultSettingValue("False")]
		public bool UseDefaultLongVideo { get { return (bool)this["UseDefaultLongVideo"]; } set { this["UseDefaultLongVideo"] = value; } }
	}
}
