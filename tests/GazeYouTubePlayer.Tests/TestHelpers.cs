using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrivaRix.Eyetracking;
using BrivaRix.Eyetracking.GazeRuntimeAnalysis;
using BrivaRix.Eyetracking.GazeTextEntry;
using BrivaRix.Eyetracking.YouTube;
using BrivaRix.Eyetracking.YouTube.UI;
using Xunit;
using Button = System.Windows.Forms.Button;
using Point = System.Drawing.Point;
using PointF = BrivaRix.Geometry.PointF;
using Rectangle = System.Drawing.Rectangle;
using Mode = BrivaRix.Eyetracking.YouTube.GazeGestureSettings.LevelCalculatingMode;

namespace GazeYouTubePlayer.Tests
{
    /// <summary>
    /// Pumps the WinForms message loop, where the trackers' and managers' timers tick
    /// </summary>
    static class Gui
    {
        public static void PumpUntil(Func<bool> done, int timeoutMiliseconds)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < timeoutMiliseconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
        }

        public static void Pump(int miliseconds)
        {
            PumpUntil(() => false, miliseconds);
        }
    }

    /// <summary>
    /// The settings window as Program starts it, and the answers to the message boxes and dialogs it shows
    /// </summary>
    static class App
    {
        public static SettingsForm Start()
        {
            var form = new SettingsForm();
            form.Show();
            return form;
        }

        /// <summary>
        /// The program's saved settings (its Properties.Settings.Default, internal to it)
        /// </summary>
        public static System.Configuration.ApplicationSettingsBase Settings
        {
            get { return (System.Configuration.ApplicationSettingsBase)typeof(SettingsForm).Assembly.GetType("BrivaRix.Eyetracking.YouTube.Properties.Settings").GetProperty("Default").GetValue(null); }
        }

        /// <summary>
        /// Starts the settings window again as a new run of the program does, with the settings read from their file
        /// </summary>
        public static SettingsForm Restart()
        {
            Settings.Reload();
            return Start();
        }

        public static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Clicks the button and returns the texts of the message boxes it shows, each closed with OK. Any
        /// other modal dialog is handed to answer, which must close it.
        /// </summary>
        public static List<string> Click(Control form, string buttonName, Action<Form> answer = null)
        {
            var messages = new List<string>();
            Exception failure = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                if (dialog == null) return;
                FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                try
                {
                    if (text != null) messages.Add((string)text.GetValue(dialog));
                    else answer(dialog);
                }
                catch (Exception ex) { failure = ex; }
                dialog.Close();
            };
            timer.Start();
            Find<Button>(form, buttonName).PerformClick();
            timer.Dispose();
            if (failure != null) throw failure;
            return messages;
        }

        /// <summary>
        /// The failure of the action of the last WhenShown, if any
        /// </summary>
        public static Exception DialogFailure;

        /// <summary>
        /// Runs the action on the dialog of type T once it is shown (modal dialogs block the caller);
        /// a failure closes the dialog and is kept in DialogFailure.
        /// </summary>
        public static void WhenShown<T>(Action<T> action) where T : Form
        {
            DialogFailure = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog == null) return;
                timer.Dispose();
                try { action(dialog); }
                catch (Exception ex) { DialogFailure = ex; dialog.Close(); }
            };
            timer.Start();
        }
    }

    /// <summary>
    /// The player forms, created as SettingsForm.btnRun_Click creates them behind its trial check, with the mouse
    /// standing in for the eye tracker (a held button closes its eye) and short dwell and gesture times
    /// </summary>
    static class Player
    {
        public const string FirstTitle = "Morning in the mountains: a relaxing nature walk";

        /// <param name="mode">The index of the settings window's playback control mode; 7 is the one-eye form</param>
        public static YouTubeVideoForm Open(int mode, MovEyeExperimentSettings experimentSettings = null, bool searchButtonVisible = false, Mode levelMode = Mode.FromTranslation, bool brightnessButtonsVisible = true, bool buttonsOnTop = false)
        {
            GazeInteractionSettings.RelatedVideosPerScreen = searchButtonVisible ? 3 : 4;
            IEyetracker eyetracker = new ImitationEyetracker(true, false);
            string errorMsg = "";
            eyetracker.Connect(new EyetrackerConnectionSettings(), ref errorMsg);
            var filter = new GazeSmoothingFilter(SmoothingType.None, 10);
            TimeSpan dwellTime = TimeSpan.FromMilliseconds(300), moviesDwellTime = TimeSpan.FromMilliseconds(600);
            var gestures = new GazeGestureSettings(
                new GazeGestureSettings.GazeGesturesCharacteristicTimes() { InitialGestureAnalysisSuppressionTime = TimeSpan.FromMilliseconds(500), PauseDelay = TimeSpan.FromSeconds(1) },
                GazeGestureSettings.GazeGesturesThresholdsSettings.Default, levelMode, GazeEnterAndLeaveSettings.Default);
            GazeTextEntrySettings textEntry = GazeTextEntrySettings.Default;
            GazeTextEditorSettings editor = GazeTextEditorSettings.Default;
            experimentSettings = experimentSettings ?? new MovEyeExperimentSettings();
            YouTubeVideoForm form;
            try
            {
                switch (mode)
                {
                    case 0:
                        form = new DwellTimeButtonsVideoForm("-9ESBUx-YXU", eyetracker, filter, dwellTime, TimeSpan.Zero, moviesDwellTime, EyeSide.Left, true, UIColorScheme.SystemColors,
                            brightnessButtonsVisible, searchButtonVisible, 10, true, textEntry, editor, buttonsOnTop, false, experimentSettings);
                        break;
                    case 1:
                        form = new FixationButtonsVideoForm("-9ESBUx-YXU", eyetracker, filter, dwellTime, TimeSpan.Zero, moviesDwellTime, EyeSide.Left, GazeEventsRuntimeAnalysisSettings.Default, 100.0, TimeSpan.Zero,
                            true, UIColorScheme.DarkColors, brightnessButtonsVisible, searchButtonVisible, 10, true, textEntry, editor, buttonsOnTop, false, experimentSettings);
                        break;
                    case 2:
                    case 3:
                        form = new DwellTimeRegionsVideoForm("-9ESBUx-YXU", eyetracker, filter, mode == 2 ? DwellTimeRegionsVideoForm.RegionsControlMode.DwellTime : DwellTimeRegionsVideoForm.RegionsControlMode.EnterAndLeave,
                            dwellTime, TimeSpan.Zero, moviesDwellTime, gestures.EnterAndLeaveSettings, EyeSide.Left, true, UIColorScheme.LightColors, searchButtonVisible, 10, true, textEntry, editor, false, false, experimentSettings);
                        break;
                    case 7:
                        form = new OneEyeGesturesVideoForm("-9ESBUx-YXU", eyetracker, filter, dwellTime, TimeSpan.Zero, moviesDwellTime, EyeSide.Left, true, gestures, UIColorScheme.SystemColors,
                            searchButtonVisible, 10, true, textEntry, editor, experimentSettings);
                        break;
                    default:
                        form = new GesturesVideoForm("-9ESBUx-YXU", eyetracker, filter, dwellTime, TimeSpan.Zero, moviesDwellTime, EyeSide.Left, true, gestures, UIColorScheme.SystemColors,
                            searchButtonVisible, 10, true, textEntry, editor, false, experimentSettings);
                        break;
                }
            }
            catch
            {
                eyetracker.Disconnect(ref errorMsg);
                throw;
            }
            form.FormClosed += (s, e) => eyetracker.Disconnect(ref errorMsg);

            Rectangle screen = Screen.PrimaryScreen.Bounds;
            form.StartPosition = FormStartPosition.Manual;
            form.Bounds = screen;
            form.WindowState = FormWindowState.Maximized;
            Look(screen.Width / 3, screen.Height / 3);
            form.Show();
            Gui.PumpUntil(() => Playback(form).GetPlayerState() == 1 && !Field<System.ComponentModel.BackgroundWorker>(form, "backgroundWorker").IsBusy, 10000);
            Assert.Equal(1, Playback(form).GetPlayerState());
            return form;
        }

        /// <summary>
        /// Closes the form and waits until it is gone
        /// </summary>
        public static void Close(Form form)
        {
            form.Close();
            Gui.PumpUntil(() => form.IsDisposed, 5000);
            Assert.True(form.IsDisposed);
        }

        public static PlaybackHandling Playback(YouTubeVideoForm form)
        {
            return Field<PlaybackHandling>(form, "playbackManager");
        }

        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (field != null) return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(name);
        }

        public static void Look(int x, int y)
        {
            Cursor.Position = new Point(x, y);
        }

        public static void Look(Form form, string controlName)
        {
            Control control = App.Find<Control>(form, controlName);
            Point center = control.PointToScreen(new Point(control.Width / 2, control.Height / 2));
            Look(center.X, center.Y);
        }

        /// <summary>
        /// How far the action wound the video: the change of its time less the time that passed meanwhile
        /// </summary>
        public static double Wound(PlaybackHandling playback, Action action)
        {
            var watch = Stopwatch.StartNew();
            double before = playback.GetCurrentTime();
            action();
            return playback.GetCurrentTime() - before - watch.Elapsed.TotalSeconds;
        }

        /// <summary>
        /// A key pressed while the player has the focus
        /// </summary>
        public static void Press(Form form, Keys key)
        {
            var message = new Message();
            typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { message, key });
        }

        /// <summary>
        /// Mouse buttons through xdotool (Mono sees them only as real X events): 1 is the left eye, 3 the right one
        /// </summary>
        public static void Mouse(string upOrDown, params int[] buttons)
        {
            foreach (int button in buttons)
            {
                Process.Start("xdotool", "mouse" + upOrDown + " " + button).WaitForExit();
            }
            Gui.Pump(250);
        }

        /// <summary>
        /// Two blinks of one eye, which begin or end a gesture
        /// </summary>
        public static void DoubleBlink(int button)
        {
            for (int i = 0; i < 2; i++)
            {
                Mouse("down", button);
                Mouse("up", button);
            }
        }
    }

    /// <summary>
    /// A tracker whose gaze the test sets; every set is a new sample
    /// </summary>
    class TestEyetracker : IEyetracker
    {
        private EyeDataSample sample;
        public PointF Gaze { set { sample = new EyeDataSample(value, EyeSide.Averaged); } }
        public string Name { get { return "test"; } }
        public bool Connect(EyetrackerConnectionSettings connectionSettings, ref string message) { return true; }
        public bool Disconnect(ref string message) { return true; }
        public EyeDataSample LeftEyeData { get { return sample; } }
        public EyeDataSample RightEyeData { get { return sample; } }
        public EyeDataSample AveragedEyeData { get { return sample; } }
        public event EyeDataUpdatedEventHandler AveragedEyeDataUpdated { add { } remove { } }
        public bool LeftEyeDetected { get { return true; } }
        public bool RightEyeDetected { get { return true; } }
        public PointF LeftEyeOffset { get; set; }
        public PointF RightEyeOffset { get; set; }
        public PointF AveragedEyeOffset { get; set; }
    }

    /// <summary>
    /// Tests that change the process's current directory; they run alone
    /// </summary>
    [CollectionDefinition("Current directory", DisableParallelization = true)]
    public class CurrentDirectoryCollection
    {
    }

    /// <summary>
    /// A test class whose every test gets its own empty temporary folder
    /// </summary>
    public abstract class TempDirectoryTest : IDisposable
    {
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "gyp-tests-" + Guid.NewGuid().ToString("N"));
        private string previousDirectory;

        protected TempDirectoryTest()
        {
            Directory.CreateDirectory(Dir);
        }

        /// <summary>
        /// Writes the lines (ending each with "\n") to a file in the folder and returns its path
        /// </summary>
        protected string WriteFile(string name, params string[] lines)
        {
            string path = Path.Combine(Dir, name);
            File.WriteAllText(path, string.Join("\n", lines) + "\n");
            return path;
        }

        /// <summary>
        /// Makes the folder (by default the test's own) the working directory, where the program reads and
        /// writes its files, until the test ends
        /// </summary>
        protected void RunIn(string folder = null)
        {
            previousDirectory = previousDirectory ?? Environment.CurrentDirectory;
            Environment.CurrentDirectory = folder ?? Dir;
        }

        public virtual void Dispose()
        {
            if (previousDirectory != null) Environment.CurrentDirectory = previousDirectory;
            Directory.Delete(Dir, true);
        }
    }
}
