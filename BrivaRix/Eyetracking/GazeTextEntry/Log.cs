using System;
using System.Collections.Generic;
using System.Linq;
using BrivaRix.Eyetracking.GazeTextEntry;
using BrivaRix;
using System.IO;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
	/// <summary>
	/// Klasa statyczna służąca tylko do zapisywania do logu wiadomości powstałych w toku 
	/// przebiegu eksperymentu.
	/// </summary>
	public static class Log
	{
		/// <summary>
		/// The "pl" culture fixes how times and dates are printed, so millisecond values carry a
		/// comma as decimal separator regardless of the machine's locale.
		/// </summary>
		private static readonly IFormatProvider formatProvider;
		static Log()
		{
			formatProvider = new System.Globalization.CultureInfo("pl");
			// Every program run starts with a fresh log whose clock begins here; callers need not
			// call Reset before the first entry.
			Reset();
		}

		/// <summary>
		/// Dodaje linie z polskimi nazwami kolumn.
		/// </summary>
		public static void AddColumnNames()
		{
			log.Add("#Czas[ms];Zadanie;Entered string;Liczba wprowadzonych znaków;Poprawny");
		}

		/// <summary>
		/// Dodaje informację o ustawieniach przebiegu eksperymentu do logu zdarzeń eksperymentu.
		/// </summary>
		public static void AddExperimentInfo(ExperimentSettings experimentSettings)
		{
			log.Add("#ProgramVersion: " + experimentSettings.ProgramVersion);
			log.Add("#ExperimentType: " + experimentSettings.Type.ToString());
			log.Add("#ExperimentString: " + experimentSettings.CurrentTaskText);
			log.Add("#SubjectName: " + experimentSettings.SubjectName);
			log.Add("#EyetrackerName: " + experimentSettings.EyetrackerName);
			log.Add("#KeyboardType: " + experimentSettings.KeyboardType);
			log.Add("#UseSupervowel: " + experimentSettings.UseSupervowel.ToString());
			log.Add("#DwellTime: " + (experimentSettings.DwellTime.ToString()));
			log.Add("#LeftEyeCalibrationAccuracyDescription: " + (experimentSettings.LeftEyeCalibrationAccuracyDescription));
			log.Add("#RightEyeCalibrationAccuracyDescription: " + (experimentSettings.RightEyeCalibrationAccuracyDescription));
		}

		/// <summary>
		/// Zwraca liczbę milisekund, które upłynęły od uruchomienia aplikacji lub resetowania logu.
		/// </summary>
		private static string getMilisecondsString()
		{
			// Measured against startTime, so the value restarts from zero after each Reset.
			return ((DateTime.Now - startTime).TotalMilliseconds).ToString(formatProvider);
		}

		/// <summary>
		/// Dodaje nowy wiersz do logu zdarzeń eksperymentu, sprawdzając dodatkowo 
		/// czy wprowadzony tekst jest poprawny.
		/// </summary>
		public static void Add(string enteredText, string task, bool useSupervowel)
		{
			// Correctness is decided by ExperimentSettings.IsCorrect, which takes the supervowel
			// mode into account.
			bool isCorrect = ExperimentSettings.IsCorrect(enteredText, task, useSupervowel);

			// Fields are joined with "; " to match the column header; a task or entered text
			// containing ';' would shift the columns of that row.
			log.Add(getMilisecondsString() + "; " + task + "; " + enteredText +
				"; " + enteredText.Length.ToString() + "; " + (isCorrect ? 1 : 0).ToString());
		}

		/// <summary>
		/// Dodaje wiersz informujący o zmianie zadania.
		/// </summary>
		/// <param name="taskIndex">Indeks nowego zadania.</param>
		public static void NextTask(int taskIndex)
		{
			log.Add("#Zmiana zadania: " + DateTime.Now.ToString(formatProvider) +
				" (" + getMilisecondsString() + "), task indeks: " + taskIndex.ToString(formatProvider));
		}
		
		/// <summary>
		/// Throws if the log is empty, though Reset always leaves at least two lines.
		/// </summary>
		public static string LastRecord { get { return log.Last(); } }

		/// <summary>
		/// Zapisuje log zdarzeń eksperymentu do pliku.
		/// </summary>
		public static void Save(string subjectName)
		{
			// The end marker is appended to the in-memory log, so saving twice records two end
			// lines.
			log.Add("#Data zakończenia rejestracji: " + DateTime.Now.ToString(formatProvider) +
				" (" + getMilisecondsString() + ")");
			// Characters invalid in file names, dots, apostrophes and backslashes in the subject
			// name become dashes so the name cannot change the extension or directory; the file
			// goes to the current working directory.
			File.WriteAllLines("GazeKeyboardsExperiment " +
				FileNamePart(subjectName).Replace('.', '-').Replace('\'', '-').Replace('\\', '-') + " "
                + DateTimeHelper.CurrentDateTimePathString + ".csv", log.ToArray());
		}

		/// <summary>
		/// The name with the characters invalid in file names turned into dashes
		/// </summary>
		internal static string FileNamePart(string name)
		{
			return string.Join("-", name.Split(Path.GetInvalidFileNameChars()));
		}

		/// <summary>
		/// Resetuje log zdarzeń eksperymentu.
		/// </summary>
		public static void Reset()
		{
			// The start time is set before the first line is written, so that line's elapsed time
			// is close to zero.
			startTime = DateTime.Now;
			log = new List<string>();
			log.Add("#Data początku rejestracji: " + DateTime.Now.ToString(formatProvider) +
				" (" + getMilisecondsString() + ")");
			log.Add("#Nazwa komputera: " + Environment.MachineName);
		}

		/// <summary>
		/// Chwila uruchomienia aplikacji lub resetowania logu, od której mierzony jest czas eksperymentu.
		/// </summary>
		private static DateTime startTime;

		/// <summary>
		/// Interfejs do logu wiadomości wygenerowanych podczas przebiegu eksperymentu.
		/// </summary>
		private static List<string> log = null;
	}
}
