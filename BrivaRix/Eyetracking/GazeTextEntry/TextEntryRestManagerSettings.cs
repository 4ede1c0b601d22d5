/*
 * Holds the tuning values for fatigue scoring: pause and velocity weights, the windows a subscore
 * needs before it counts, and the score thresholds that trigger a rest request.
 */
using System;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public class TextEntryRestManagerSettings
    {
        public TimeSpan LongPauseMinimalDuration;
        public double LongPauseDurationWeight;
        public double LongPauseCountWeight;
        public double TextEntryVelocityWeight;
        public double VelocityDropdownThreshold;
        public int FatigueScoreEndSentenceThreshold;
        public int FatigueScoreEndWordThreshold;
        public int FatigueScoreInstantThreshold;
        public int MinimalCharsEnteredForCountingLongPauses;
        /// <summary>
        /// This is the only field with an initializer, and Default does not overwrite it, so by
        /// default each fatigue point means one second of break.
        /// </summary>
        public double BreakLengthFromFatigueScoreCoefficient = 1;
        public TimeSpan MinimalBackspaceScoreCalculationTimeWindow;
        public TimeSpan MinimalDurationForCountingVelocityScore;
        public int InitialFatigueScoreAfterBreak;

        /// <summary>
        /// Each read builds a new instance, so a caller can change the returned values without
        /// affecting other users of Default.
        /// </summary>
        public static TextEntryRestManagerSettings Default
        {
            get
            {
                TextEntryRestManagerSettings ret = new TextEntryRestManagerSettings();
                ret.LongPauseMinimalDuration = TimeSpan.FromSeconds(30);
                ret.LongPauseDurationWeight = 5;
                ret.LongPauseCountWeight = 2;
                ret.TextEntryVelocityWeight = 10;
                ret.VelocityDropdownThreshold = 0.5;
                ret.MinimalCharsEnteredForCountingLongPauses = 10;
                ret.MinimalBackspaceScoreCalculationTimeWindow = TimeSpan.FromMinutes(5);
                ret.MinimalDurationForCountingVelocityScore = TimeSpan.FromMinutes(1);
                // The thresholds rise from end of sentence (350) to end of word (700) to instant
                // (1400), so a rest is advised at a lower score when a natural stopping point is
                // reached.
                ret.FatigueScoreEndSentenceThreshold = 350;
                ret.FatigueScoreEndWordThreshold = 700;
                ret.FatigueScoreInstantThreshold = 1400;
                ret.InitialFatigueScoreAfterBreak = 20;
                return ret;
            }
        }
    }
}
