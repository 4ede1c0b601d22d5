/*
 * Wraps one shared SpeechSynthesizer that the static constructor sets up with a Polish adult male
 * voice hint, a slower rate and a reduced volume. Handlers on SpeakStarted and SpeakCompleted
 * track whether speech is running. Speak and SpeakLetter cancel running or queued speech first, so
 * the newest utterance replaces older ones. The number methods only queue and never cancel.
 */
using System;
using System.Linq;
using System.Speech.Synthesis;
using System.Globalization;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public static class Speaker
    {
        static SpeechSynthesizer synthesizer;
        static bool isSpeakingNow = false;

        const char supervowelSymbol = '◊';

        static Speaker()
        {
            synthesizer = new SpeechSynthesizer();
            synthesizer.SelectVoiceByHints(VoiceGender.Male, VoiceAge.Adult, 0, new CultureInfo("pl"));
            // Rate ranges from -10 to 10 and Volume from 0 to 100, so speech is slightly slower
            // and quieter than the defaults.
            synthesizer.Rate = -2;
            synthesizer.Volume = 60;

            synthesizer.SpeakStarted += (s, e) => { isSpeakingNow = true; };
            synthesizer.SpeakCompleted += (s, e) => { isSpeakingNow = false; };
        }

        static string[] pochwały = { "Dobrze!", "Świetnie!", "Bardzo dobrze!", "Rewelacyjnie!", "Wyśmienicie", "Wspaniale!" };
        public static void SpeakLetter(char letter)
        {
            if (isSpeakingNow) //speaking synchronously would cause bug with "speak_letter_by_letter"
                synthesizer.SpeakAsyncCancelAll();
            synthesizer.SpeakAsync(letter.ToString());
        }
        public static void Speak(string s)
        {
            // The whole string is skipped, not only the symbol, so a word or sentence containing
            // it is never spoken.
            if (s.Contains(supervowelSymbol))
                return;

            if (isSpeakingNow) //speaking synchronously would cause bug with "speak_letter_by_letter"
                synthesizer.SpeakAsyncCancelAll();
            synthesizer.SpeakAsync(s);
        }
        private static void speakNumber(int i)
        {
            synthesizer.SpeakAsync(i.ToString());
        }
        public static void SpeakNumber(int i, bool byDigits = false)
        {
            if (byDigits == false)
                speakNumber(i);
            else
                SpeakNumberByDigits(i);
        }
        /// <summary>
        /// Inserts spaces so each digit is read separately: 305 becomes "3 0 5" and -7 becomes "-
        /// 7".
        /// </summary>
        public static void SpeakNumberByDigits(int i)
        {
            string s = i.ToString();
            string spoken = "";
            foreach (var item in s.ToCharArray())
                spoken += item.ToString() + " ";
            spoken = spoken.TrimEnd();
            synthesizer.SpeakAsync(spoken);
        }

        /// <summary>
        /// Picks one phrase uniformly and sends it through Speak, so it interrupts any speech in
        /// progress.
        /// </summary>
        public static void Pochwała()
        {
            Random r = new Random();
            var i = r.Next(pochwały.Length);
            Speaker.Speak(pochwały[i]);
        }
    }
}
