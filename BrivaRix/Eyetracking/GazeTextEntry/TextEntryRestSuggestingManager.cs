/*
 * Estimates user fatigue while text is typed on a gaze keyboard and raises RestNeeded when a break
 * is advised. Each TextChanged event is sorted by its change in length into a deletion, a single
 * typed character or a multi-character insertion, and its time is recorded. validateFatigueStatus
 * then adds up a backspace-rate subscore, a long-pause subscore and a velocity-drop subscore, and
 * compares the total with thresholds chosen by the last character of the text. The timestamp lists
 * are static, so every instance adds to and clears the same data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrivaRix;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    /// <summary>
    /// Klasa obliczająca stopień zmęczenia analizując algorytmem parametry wprowadzania tekstu
    /// przez użytkownika.
    /// </summary>
    public class TextEntryRestSuggestingManager
    {
        /// <summary>
        /// Obiekt klawiatury używany do wprowadzania tekstu.
        /// </summary>
        IGazeKeyboard keyboard;
        TextEntryRestManagerSettings settings;
        public event RestNeededEventHandler RestNeeded;
        /// <summary>
        /// Publiczny debug info String wykorzystywany przez klasę wyższego poziomu do podglądu wyników pośrednich w celach
        /// badawczych
        /// </summary>
        public string DebugInfo { get; private set; }
        /// <summary>
        /// Static, so timestamps from every manager instance accumulate in one shared list.
        /// </summary>
        static List<DateTime> backspaceTimestamps = new List<DateTime>();
        static List<DateTime> charsEnteredTimestamps = new List<DateTime>();
        static List<DateTime> suggestionUsedTimestamps = new List<DateTime>();
        static List<Tuple<DateTime, TimeSpan>> longTextEntryPausesTimestamspAndDurations = new List<Tuple<DateTime,TimeSpan>>();

        /// <summary>
        /// Null when there is no keyboard, no text or an empty text, so the end-of-word and
        /// end-of-sentence checks are skipped.
        /// </summary>
        private char? lastChar { get { if (keyboard == null || keyboard.Text == null || keyboard.Text.Length == 0)
            { return null; } return keyboard.Text.Last(); } }
        
        protected void onRestNeeded()
        {
            if(RestNeeded!=null)
            {
                // The break length comes from fatigueScore, which validateFatigueStatus sets to
                // the current total just before calling; a score of 400 with coefficient 1 gives
                // 400 seconds.
                RestNeededEventArgs e = new RestNeededEventArgs("Zalecana przerwa", calculateBreakTime(fatigueScore));
                RestNeeded(this, e);
            }
        }

        public TextEntryRestSuggestingManager(IGazeKeyboard keyboard, TextEntryRestManagerSettings settings)
        {
            // A null settings argument falls back to the defaults; the keyboard is dereferenced at
            // once, so it must not be null.
            if (settings == null) settings = TextEntryRestManagerSettings.Default;
            this.settings = settings;
            this.keyboard = keyboard;
            this.keyboard.TextChanged += keyboard_TextChanged;
        }

        /// <summary>
        /// Makes a run of consecutive deletions count as a single backspace event.
        /// </summary>
        bool lastCharWasBackspace = false;
        public int succesiveBackspaceCounter = 0;
        TimeSpan longPauseTotalDuration = TimeSpan.Zero;
        /// <summary>
        /// The highest velocity seen so far; Reset leaves it unchanged, so the peak carries over
        /// across breaks.
        /// </summary>
        private double maximalVelocity;
        int previousTextLength = 0;
        private int fatigueScore;

        void keyboard_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (e.Text == null) return;
            // Length difference from the previous text.
            int delta = e.Text.Length - previousTextLength;
            // Any shrink counts, including removing several characters at once, but only the first
            // shrink in a run adds a timestamp.
            if (delta < 0)
            {
                previousTextLength = e.Text.Length;
                if (!lastCharWasBackspace)
                {
                    backspaceTimestamps.Add(DateTime.Now);
                }
                lastCharWasBackspace = true;
            }
            else
            {
                lastCharWasBackspace = false;
                // A change with delta 0 records nothing, but it still ends a backspace run.
                if (delta == 1)//użytkownik dodał jeden znak
                {
                    charsEnteredTimestamps.Add(DateTime.Now);
                }
                // For example, a length change from 5 to 12 is recorded as an accepted suggestion,
                // not as seven typed characters.
                if (delta > 1)//użytkownik użył wyrazu z podpowiedzi
                {
                    suggestionUsedTimestamps.Add(DateTime.Now);
                }
                // Long pauses are checked only when a character is typed, since only then is there
                // a new character timestamp.
                if (delta == 1) checkLongPause();
                previousTextLength = e.Text.Length;
            }
            // Recomputed after every change, deletions included, so a rest can be requested right
            // after a backspace.
            validateFatigueStatus();
        }

        private void checkLongPause()
        {
            if (charsEnteredTimestamps.Count < 2) return;
            // With the default of 10, no pause counts until ten characters have been typed; the
            // check above still matters when this setting is below 2.
            if (charsEnteredTimestamps.Count < settings.MinimalCharsEnteredForCountingLongPauses) return;
            DateTime previousCharEntered = charsEnteredTimestamps[charsEnteredTimestamps.Count - 2];
            DateTime newCharEntered = charsEnteredTimestamps[charsEnteredTimestamps.Count - 1];
            TimeSpan betweenCharTime = newCharEntered - previousCharEntered;
            // The gap must strictly exceed the minimum (30 s by default). It is stored with the
            // time of the character before it and is added to the total that calculateVelocity
            // subtracts.
            if (betweenCharTime > settings.LongPauseMinimalDuration)
            {
                longTextEntryPausesTimestamspAndDurations.Add(new Tuple<DateTime, TimeSpan>(previousCharEntered, betweenCharTime));
                longPauseTotalDuration += betweenCharTime;
            }
        }

        public void Reset()
        {
            charsEnteredTimestamps.Clear();
            backspaceTimestamps.Clear();
            longTextEntryPausesTimestamspAndDurations.Clear();
            longPauseTotalDuration = TimeSpan.Zero;
            succesiveBackspaceCounter = 0;
            // The score is set here until validateFatigueStatus replaces it with the total it
            // computes.
            fatigueScore = settings.InitialFatigueScoreAfterBreak;
        }

        private int calculateBackspaceSubscore()
        {
            if (!backspaceTimestamps.Any()) return 0;
            backspaceTimestamps = backspaceTimestamps.ToList();
            TimeSpan timeWindow = backspaceTimestamps.Last() - backspaceTimestamps.First();
            // The rate is measured from the first to the last backspace, and it gives 0 until that
            // span reaches the window (5 minutes by default).
            if (timeWindow < settings.MinimalBackspaceScoreCalculationTimeWindow) return 0;
            // Events per second times 1000; 10 events over 300 s give 33.
            return (int)Math.Round(backspaceTimestamps.Count / timeWindow.TotalSeconds * 1000);
        }

        private int calculateTextEntryLongPauseSubscore()
        {
            int score = 0;
            foreach (Tuple<DateTime, TimeSpan> longPause in longTextEntryPausesTimestamspAndDurations)
            {
                // Each pause scores its length in multiples of the minimum pause, times the
                // weight, truncated. A 45 s pause gives 5*45/30 = 7.5, which becomes 7, and the
                // count bonus of 2 brings it to 9.
                score += (int)(settings.LongPauseDurationWeight * longPause.Item2.TotalSeconds / settings.LongPauseMinimalDuration.TotalSeconds);
            }
            int bonusForPausesCount = (int)(longTextEntryPausesTimestamspAndDurations.Count * settings.LongPauseCountWeight);
            return score + bonusForPausesCount;
        }

        private int calculateVelocitySubscore()
        {
            double? velocity = calculateVelocity();
            if (velocity == null)
            {
                return 0;
            }
            // The peak is updated before the comparison, so the first measurable velocity becomes
            // the peak and scores 0.
            if (velocity.Value > maximalVelocity) { maximalVelocity = velocity.Value; }
            if (velocity < (settings.VelocityDropdownThreshold * maximalVelocity))
            {
                // Scores only below half the peak by default; the score grows as velocity drops,
                // e.g. 0.4 of the peak with weight 10 gives 25.
                return (int)(((settings.TextEntryVelocityWeight * maximalVelocity) / velocity).Value);
            }
            return 0;
        }

        private double? calculateVelocity()
        {
            if (charsEnteredTimestamps.Count < 2) return null;
            TimeSpan timeSpan = charsEnteredTimestamps.Last() - charsEnteredTimestamps.First();
            timeSpan -= longPauseTotalDuration;
            if (timeSpan < settings.MinimalDurationForCountingVelocityScore) return null;
            // Characters per second, with long pauses left out of the time. For example, 120
            // characters over 5 minutes with 60 s of long pauses gives 120/240 = 0.5.
            return charsEnteredTimestamps.Count / timeSpan.TotalSeconds;
        }

        TimeSpan calculateBreakTime(int totalScore)
        {
            return TimeSpan.FromSeconds(totalScore*settings.BreakLengthFromFatigueScoreCoefficient);
        }

        void validateFatigueStatus()
        {
            int backspaceScore = calculateBackspaceSubscore();
            int longPauseScore = calculateTextEntryLongPauseSubscore();
            int velocityScore = calculateVelocitySubscore();
            bool restNeeded = false;
            int totalScore = backspaceScore + longPauseScore + velocityScore;
            if (lastChar != null)
            {
                // Ending a word needs 700 by default, while ending a sentence below needs only
                // 350. A score of 500 triggers after '.' but not after ' '.
                if(lastChar.Equals(' ') && totalScore >= settings.FatigueScoreEndWordThreshold)
                {
                    restNeeded = true;
                }
            }

            if (lastChar != null)
            {
                if (lastChar.Equals('.') && totalScore >= settings.FatigueScoreEndSentenceThreshold)
                {
                    restNeeded = true;
                }
            }

            // This check is strictly greater and applies whatever the last character is.
            if (totalScore > settings.FatigueScoreInstantThreshold)
            {
                restNeeded = true;
            }

            // Stored before onRestNeeded so that the break length reflects this total.
            fatigueScore = totalScore;
            if(restNeeded)
            {
                onRestNeeded();
            }

            DebugInfo = "BS=" + backspaceScore +
                ", LPS=" + longPauseScore +
                ", VS=" + velocityScore +
                ", S=" + totalScore +
                ", RN=" + restNeeded.ToString();
        }
    }
}
