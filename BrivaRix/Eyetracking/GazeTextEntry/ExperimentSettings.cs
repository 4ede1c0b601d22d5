using System;
using System.Collections.Generic;
using System.Linq;
using BrivaRix.Eyetracking.GazeTextEntry;
using QuariLix.Collections;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    /// <summary>
    /// Holds one experiment's settings. Only WritingPerformance generates Tasks and starts
    /// CurrentTaskIndex at 0. For KeyboardParametersAdjustment, Tasks stays null and the index
    /// stays -1.
    /// </summary>
    public class ExperimentSettings
    {
        public enum ExperimentType {KeyboardParametersAdjustment, WritingPerformance }
        public ExperimentType Type { get; private set; }
        public string SubjectName;
        public string RecordedDataServerFolder;
        public string EyetrackerName;
        public string KeyboardType;
        public bool UseSupervowel;
        public string LeftEyeCalibrationAccuracyDescription;
        public string RightEyeCalibrationAccuracyDescription;
        public string ProgramVersion;
        public TimeSpan? TimeLimit;
        public bool SaveGazeDataLocally;
        public bool RunReconstruction;
        public ReconstructionRecord[] ReconstructionRecords;

        #region 1. Keyboard Adjustment Experiment
        private string constantSentence = "Ludzie sądzący, że wiedzą wszystko, są bardzo irytujący dla tych z nas, którzy naprawdę wiedzą.";
        /// <summary>
        /// WritingPerformance reads Tasks at CurrentTaskIndex, so that index must stay within
        /// Tasks. The adjustment type always shows the fixed sentence.
        /// </summary>
        public string CurrentTaskText { get { switch (Type) { case ExperimentType.KeyboardParametersAdjustment: return constantSentence; case ExperimentType.WritingPerformance: return Tasks[CurrentTaskIndex]; default: throw new Exception("Unrecognized gaze keyboard experiment type"); } } }

        public class ReconstructionRecord
        {
            public string ExperimentString;
            public string EnteredText;
        }
        #endregion

        #region 2. Gaze Writing Experiment

        public bool TakeScreenshotsOnTextChanged = true;
        public bool TakeScreenshotsOnNextTask = true;

        public string[] Tasks;
        /// <summary>
        /// Stays -1 unless the constructor sets up WritingPerformance. Without Tasks, NextTask
        /// returns false: the fixed sentence is the only task.
        /// </summary>
        public int CurrentTaskIndex = -1;
        public TimeSpan DwellTime { get; set; }

        public ExperimentSettings(ExperimentType experimentType, int numberOfTasks = 5)
        {
            Type = experimentType;
            if (experimentType==ExperimentType.WritingPerformance)
            {
                Tasks = GenerateTasks(numberOfTasks);
                CurrentTaskIndex = 0;
            }
        }

        //Call this method to determine if entered text is equal to task text
        //Typed text is first converted to lower case, trailing punctuation and spaces are removed and double spaces are collapsed for comparison purposes
        public static bool IsCorrect(string enteredText,string task, bool useSupervowel)
        {
            // The task is lowercased and trimmed as well, so the fixed sentence keeps no final
            // period that the typed text loses. Space collapsing applies to the typed text alone.
            task = task.ToLower().TrimEnd('.', '!', '?', ',', ' ');

            enteredText = enteredText.ToLower();
            // Example: "Ala ma kota!  " becomes "ala ma kota".
            enteredText = enteredText.TrimEnd('.', '!', '?', ',', ' ');
            // A single Replace pass is not enough: three spaces become two, so repeat until none
            // are left.
            while (enteredText.Contains("  "))
                enteredText = enteredText.Replace("  ", " ");

            if (useSupervowel)
                return QuariLix.TextHelper.EqualsUsingSupervowel(task, enteredText);
            else
                return enteredText.Equals(task);
        }

        //Generates a list of tasks of 3 words each
        //Each word has from 3 to 10 characters and the sentence has from 12 to 20 characters
        //All characters are lower case
        public static string[] GenerateTasks(int numberOfTasks)
        {
            List<int> usedNumbers = new List<int>();
            Random numberGenerator = new Random();
            int numberOfWords;
            string[] words;
            var prompter = new Prompter();
            numberOfWords = prompter.Vocabulary.Count;
            words = prompter.Vocabulary.Words;

            List<string> tasks = new List<string>();

            // i advances only when a task is accepted; a rejected draw retries. Words are never
            // reused across tasks, so the vocabulary must hold at least 3 × numberOfTasks
            // qualifying words or this loop never ends.
            for (int i = 0; i < numberOfTasks;)
            {
                int index1 = numberGenerator.Next(numberOfWords);
                int index2 = numberGenerator.Next(numberOfWords);
                int index3 = numberGenerator.Next(numberOfWords);
                if (index1 == index2 || index1 == index3 || index2 == index3 ||
                    usedNumbers.Contains(index1) || usedNumbers.Contains(index2) || usedNumbers.Contains(index3)) continue;

                var word1 = words[index1]; var word2 = words[index2]; var word3 = words[index3];
                var task = word1 + " " + word2 + " " + word3;
                // Three 3-letter words make 11 characters with spaces, below the 12 minimum. Such
                // a draw is rejected even though each word passes.
                if (word1.Length < 3 || word1.Length > 10 || word2.Length < 3 || word2.Length > 10 || word3.Length < 3 || word3.Length > 10 || task.Length < 12 || task.Length > 20)
                    continue;

                usedNumbers.Add(index1); usedNumbers.Add(index2); usedNumbers.Add(index3);
                tasks.Add(task.ToLower());
                i++;
            }
            return tasks.ToArray();
        }

        //Sets the current task index to the next index in the list and returns true if it exists
        //If the current task is the last one and task index is move further then false is returned
        public bool NextTask() { if (Tasks != null && CurrentTaskIndex < Tasks.Length - 1) { CurrentTaskIndex++; return true; } else return false; }

        #endregion
    }
}
