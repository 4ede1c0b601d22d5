using System;
using BrivaRix.Geometry;

namespace BrivaRix.Eyetracking.YouTube
{
    /// <summary>
    /// Bundles the gesture settings and turns pairs of gaze samples into gesture levels and a
    /// movement direction. Levels are always whole numbers rounded toward zero, so a movement
    /// shorter than one threshold gives level 0.
    /// </summary>
    public class GazeGestureSettings
    {
        /// <summary>
        /// The structure containing all of the settings relating to the gaze translation and duration thresholds
        /// that change the level of a gaze gesture, and to the blinking that begins gestures.
        /// </summary>
        public struct GazeGesturesThresholdsSettings
        {
            /// <summary>
            /// The static, used only once field containing the default values for all consecutive 
            /// settings objects if user does not change the defaults
            /// </summary>
            public static readonly GazeGesturesThresholdsSettings Default = new GazeGesturesThresholdsSettings()
            {
                GazeWindTranslationThreshold = 200,
                GazeSoundVolumeTranslationThreshold = 100,
                GazeBrightnessTranslationThreshold = 100,
                GazeWindDurationThreshold = TimeSpan.FromSeconds(2),
                GazeSoundVolumeDurationThreshold = TimeSpan.FromSeconds(1),
                GazeBrightnessDurationThreshold = TimeSpan.FromSeconds(1),                
                BlinkingResetDurationThreshold = TimeSpan.FromMilliseconds(500),
                NumberOfBlinksToBeginGestures = 2

            };

            /// <summary>
            /// Gaze movement threshold (in pixels) which triggers wind change one level          
            /// </summary>       
            public int GazeWindTranslationThreshold;

            /// <summary>
            /// Gaze movement threshold (in pixels) which triggers the player sound volume change one level          
            /// </summary>     
            public int GazeSoundVolumeTranslationThreshold;

            /// <summary>
            /// Gaze movement threshold (in pixels) which triggers the player brightness change one level          
            /// </summary>      
            public int GazeBrightnessTranslationThreshold;

            /// <summary>
            /// Gaze duration which triggers the wind change one level
            /// </summary>          
            public TimeSpan GazeWindDurationThreshold;

            /// <summary>
            /// Gaze duration which triggers the player sound volume change one level
            /// </summary>         
            public TimeSpan GazeSoundVolumeDurationThreshold;

            /// <summary>
            /// Gaze duration which triggers the player brightness change one level
            /// </summary>
            public TimeSpan GazeBrightnessDurationThreshold;

            /// <summary>
            /// Defaults to 500 ms in Default.
            /// </summary>
            public TimeSpan BlinkingResetDurationThreshold;
            /// <summary>
            /// The number of blinks needed to begin gaze gestures.
            /// </summary>
            public int NumberOfBlinksToBeginGestures;
        }

        /// <summary>
        /// Different modes to calculate levels of gaze gestures
        /// </summary>
        public enum LevelCalculatingMode
        {
            /// <summary>
            /// Levels depend on how far the user translates her/his gaze over the 
            /// screen surface to make a gesture.
            /// </summary>
            FromTranslation,

            /// <summary>
            /// The default mode: levels from the gaze translation.
            /// </summary>
            Default = FromTranslation,

            /// <summary>
            /// Levels depend on how long the user focuses his/her gaze above one point in 
            /// the screen to make a gesture.
            /// </summary>
            FromDuration,
            /// <summary>
            /// Levels depend on a position of the user gaze in the screen. 
            /// NotImplemented. 
            /// </summary>
            FromPosition,
            /// <summary>
            /// Levels depend on mouse buttons press.
            /// Mode is NotApplicable for gaze gestures. 
            /// </summary>
            NotApplicable
        }

        /// <summary>
        /// Timing settings for gesture analysis. Default gives 5 s for both the initial suppression
        /// time and the pause delay.
        /// </summary>
        public struct GazeGesturesCharacteristicTimes
        {
            /// <summary>
            /// The static, used only once field containing the default values for all consecutive 
            /// settings objects if user does not change the defaults
            /// </summary>
            public static readonly GazeGesturesCharacteristicTimes Default = new GazeGesturesCharacteristicTimes()
            {
                InitialGestureAnalysisSuppressionTime = TimeSpan.FromSeconds(5),
                PauseDelay=TimeSpan.FromSeconds(5)

            };

            public TimeSpan InitialGestureAnalysisSuppressionTime;
            public TimeSpan  PauseDelay;
        }


        /// <summary>
        /// Result of GetDirectionFromEyeData. Still means the two samples are at exactly the same
        /// position.
        /// </summary>
        public enum EyeTranslationDirection
        {
            Still,
            Up,
            Down,
            Left,
            Right
        }


        /// <summary>
        /// Returns the characteristic times of gesture analysis.
        /// </summary>
        public GazeGesturesCharacteristicTimes CharacteristicTimes { get; private set; }
        /// <summary>
        /// Returns the sensitivity for recognition of different levels of a particular gesture.
        /// </summary>
        public GazeGesturesThresholdsSettings Thresholds;// { get; private set; }
        /// <summary>
        /// Defines what kind of data to use to calculate levels. 
        /// </summary>
        public LevelCalculatingMode Mode;

        /// <summary>
        /// Returns the gaze enter and leave settings.
        /// </summary>
        public GazeEnterAndLeaveSettings EnterAndLeaveSettings { get; private set; }
        /// <summary>
        /// Settings for gesture recognition
        /// </summary>
        /// <param name="characteristicTimes">Characteristic times of gesture analysis.</param>
        /// <param name="thresholds">sensitivity for recognition of different levels of a particular gesture.</param>
        /// <param name="mode">The mode used to calculate gesture levels</param>
        /// <param name="enterAndLeaveSettings">Gaze enter and leave settings</param>
        public GazeGestureSettings(
            GazeGesturesCharacteristicTimes characteristicTimes, GazeGesturesThresholdsSettings thresholds,
            LevelCalculatingMode mode,
            GazeEnterAndLeaveSettings enterAndLeaveSettings)
        {
            CharacteristicTimes = characteristicTimes;
            // The thresholds struct is stored by value, so later edits to the caller's copy do not
            // reach these settings.
            Thresholds = thresholds;
            Mode = mode;
            EnterAndLeaveSettings = enterAndLeaveSettings;
        }

        /// <summary>
        /// Builds the settings from the Default instances of each settings type, with levels
        /// measured by translation.
        /// </summary>
        public GazeGestureSettings() : this(
            GazeGesturesCharacteristicTimes.Default, GazeGesturesThresholdsSettings.Default,
            LevelCalculatingMode.FromTranslation,
            GazeEnterAndLeaveSettings.Default)
        {
        }

        /// <summary>
        /// Calculates input level for a gesture based on a gaze translation 
        /// </summary>
        /// <param name="startPoint">The gaze begging point</param>
        /// <param name="endPoint">The gaze ending point</param>
        /// <param name="threshold">a number of points that equals one level</param>
        /// <returns>The calculated level</returns>
        private int getLevelFromGazeTranslation(PointF startPoint, PointF endPoint, float threshold)
        {
            // Only the straight-line distance counts, so the direction of travel has no effect on
            // the level.
            float gazeTranslation = (endPoint - startPoint).Length;
            // The cast drops the fraction, so 250 px of travel with a threshold of 100 gives level
            // 2, and 99 px gives 0. The threshold must be positive for the division to give a
            // meaningful level.
            return (int)(gazeTranslation / threshold);
        }

        /// <summary>
        /// Calculates input level for a gesture based on a gaze duration 
        /// </summary>
        /// <param name="startTime">The gaze begging time</param>
        /// <param name="endTime">The gaze ending time</param>
        /// <param name="threshold">a duration that equals one level</param>
        /// <returns>The calculated level</returns>
        private int getLevelFromGazeDuration(DateTime startTime, DateTime endTime, TimeSpan threshold)
        {
            double gazeDuration = (endTime - startTime).TotalSeconds;
            // Works in seconds on both sides, so precision below a second is kept. For example,
            // 2.5 s of dwell with the 1 s default gives level 2. If endTime is earlier than
            // startTime, the level is zero or negative.
            return (int)(gazeDuration / threshold.TotalSeconds);
        }

        /// <summary>
        /// Calculates input level for a wind gesture, based on a gaze difference measured between 
        /// the beginning and the ending gaze data samples.
        /// </summary>
        /// <param name="startEyeData">Beginning gaze (eye) data sample</param>
        /// <param name="endEyeData">Ending gaze (eye) data sample</param>
        /// <returns>The calculated gesture level, at most 3</returns>
        public int GetWindLevelFromEyeData(GesturesEyeDataSample startEyeData, GesturesEyeDataSample endEyeData)
        {
            int level;
            switch (Mode)
            {
                case LevelCalculatingMode.FromTranslation:
                    // The int threshold widens to float, so with the default of 200 px, 650 px of
                    // travel gives level 3.
                    level = getLevelFromGazeTranslation(startEyeData.PositionF, endEyeData.PositionF, Thresholds.GazeWindTranslationThreshold);
                    break;
                case LevelCalculatingMode.FromDuration:
                    level = getLevelFromGazeDuration(startEyeData.Time, endEyeData.Time, Thresholds.GazeWindDurationThreshold);
                    break;
                // FromPosition and NotApplicable fall back to translation, so every mode yields a
                // level.
                default: level = getLevelFromGazeTranslation(startEyeData.PositionF, endEyeData.PositionF, Thresholds.GazeWindTranslationThreshold);
                    break;
            }
            // Only the wind level is capped at 3. Sound volume and brightness levels have no upper
            // bound here.
            if (level > 3)
            {
                level = 3;
            }
            return level;
        }

        /// <summary>
        /// Calculates input level for a sound volume gesture, based on a gaze difference measured between 
        /// the beginning and the ending gaze data samples.
        /// </summary>
        /// <param name="startEyeData">Beginning gaze (eye) data sample</param>
        /// <param name="endEyeData">Ending gaze (eye) data sample</param>
        /// <returns>The calculated gesture level</returns>
        public int GetSoundVolumeLevelFromEyeData(
            GesturesEyeDataSample startEyeData, GesturesEyeDataSample endEyeData)
        {
            int level;
            switch (Mode)
            {
                case LevelCalculatingMode.FromTranslation:
                    level = getLevelFromGazeTranslation(startEyeData.PositionF, endEyeData.PositionF, Thresholds.GazeSoundVolumeTranslationThreshold);
                    break;
                case LevelCalculatingMode.FromDuration:
                    level = getLevelFromGazeDuration(startEyeData.Time, endEyeData.Time, Thresholds.GazeSoundVolumeDurationThreshold);
                    break;
                // Same fallback as for wind: any mode other than FromDuration measures
                // translation.
                default: level = getLevelFromGazeTranslation(startEyeData.PositionF, endEyeData.PositionF, Thresholds.GazeSoundVolumeTranslationThreshold);
                    break;
            }
            return level;
        }

        /// <summary>
        /// Calculates input level for a brightness  gesture, based on a gaze difference measured between 
        /// the beginning and the ending gaze data samples.
        /// </summary>
        /// <param name="startEyeData">Beginning gaze (eye) data sample</param>
        /// <param name="endEyeData">Ending gaze (eye) data sample</param>
        /// <returns>The calculated gesture level</returns>
        public int GetBrightnessLevelFromEyeData(
           GesturesEyeDataSample startEyeData, GesturesEyeDataSample endEyeData)
        {
            int level;
            switch (Mode)
            {
                case LevelCalculatingMode.FromTranslation:
                    level = getLevelFromGazeTranslation(startEyeData.PositionF, endEyeData.PositionF, Thresholds.GazeBrightnessTranslationThreshold);
                    break;
                case LevelCalculatingMode.FromDuration:
                    level = getLevelFromGazeDuration(startEyeData.Time, endEyeData.Time, Thresholds.GazeBrightnessDurationThreshold);
                    break;
                // Same fallback as for wind: any mode other than FromDuration measures
                // translation.
                default: level = getLevelFromGazeTranslation(startEyeData.PositionF, endEyeData.PositionF, Thresholds.GazeBrightnessTranslationThreshold);
                    break;
            }
            return level;
        }

        public EyeTranslationDirection GetDirectionFromEyeData(
            GesturesEyeDataSample startEyeData, GesturesEyeDataSample endEyeData)
        {
            PointF gazeTranslation = endEyeData.PositionF - startEyeData.PositionF;
            // Still is returned only for an exactly zero length. Any nonzero offset, however
            // small, is reported as a direction.
            if (gazeTranslation.Length == 0)
            {
                return EyeTranslationDirection.Still;
            }
            else if (Math.Abs(gazeTranslation.X) > Math.Abs(gazeTranslation.Y))//eyes moved horizontally more
            {
                // A zero X cannot reach here, because |X| > |Y| with |Y| >= 0 forces |X| > 0.
                if (gazeTranslation.X > 0)
                {
                    return EyeTranslationDirection.Right;
                }
                else
                {
                    return EyeTranslationDirection.Left;
                }
            }
            else
            {
                // Ties where |X| equals |Y| land in this branch, so a pure diagonal is reported as
                // vertical.
                if (gazeTranslation.Y > 0)
                {
                    // A positive Y maps to Down and a negative Y to Up. Swapping these would
                    // invert vertical gestures.
                    return EyeTranslationDirection.Down;
                }
                else
                {
                    return EyeTranslationDirection.Up;
                }
            }
        }
    }
}
