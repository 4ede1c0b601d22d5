// Stand-in for System.Speech.Synthesis (absent under Mono): only the members that
// BrivaRix.Eyetracking.GazeTextEntry.Speaker calls. The text is spoken by Debian's espeak-ng
// (voice of the chosen culture, Polish by default) in a separate process; without espeak-ng nothing is said.
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Text;

namespace System.Speech.Synthesis
{
    public enum VoiceGender { Male }

    public enum VoiceAge { Adult }

    public class SpeakStartedEventArgs : EventArgs { }

    public class SpeakCompletedEventArgs : EventArgs { }

    public class SpeechSynthesizer
    {
        readonly object sync = new object();
        Process current;
        string voice = "pl";

        /// <summary>
        /// Speaking rate, -10 (slowest) to 10 (fastest).
        /// </summary>
        public int Rate { get; set; }

        /// <summary>
        /// Volume, 0 to 100.
        /// </summary>
        public int Volume { get; set; } = 100;

        public event EventHandler<SpeakStartedEventArgs> SpeakStarted;
        public event EventHandler<SpeakCompletedEventArgs> SpeakCompleted;

        /// <summary>
        /// espeak-ng voices are picked by language only; gender and age are not used.
        /// </summary>
        public void SelectVoiceByHints(VoiceGender gender, VoiceAge age, int voiceAlternate, CultureInfo culture)
        {
            voice = culture.TwoLetterISOLanguageName;
        }

        public void SpeakAsync(string textToSpeak)
        {
            // espeak-ng speaks 175 words a minute by default; each rate step changes it by a tenth.
            int wordsPerMinute = Math.Max(80, 175 + Rate * 175 / 10);
            var process = new Process
            {
                StartInfo = new ProcessStartInfo("espeak-ng", "-b 1 -v " + voice + " -s " + wordsPerMinute + " -a " + Volume)
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                },
                EnableRaisingEvents = true,
            };
            process.Exited += (s, e) => SpeakCompleted?.Invoke(this, new SpeakCompletedEventArgs());
            try
            {
                process.Start();
            }
            catch (Win32Exception)
            {
                return; // espeak-ng is not installed
            }
            lock (sync) current = process;
            SpeakStarted?.Invoke(this, new SpeakStartedEventArgs());
            byte[] text = Encoding.UTF8.GetBytes(textToSpeak);
            try
            {
                process.StandardInput.BaseStream.Write(text, 0, text.Length);
                process.StandardInput.Close();
            }
            catch (IO.IOException) { } // espeak-ng has already ended
        }

        public void SpeakAsyncCancelAll()
        {
            lock (sync)
            {
                try
                {
                    if (current != null && !current.HasExited) current.Kill();
                }
                catch (InvalidOperationException) { }
                current = null;
            }
        }
    }
}
