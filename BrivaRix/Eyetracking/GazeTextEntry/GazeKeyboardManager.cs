/*
 * Hosts a gaze-driven on-screen keyboard in its own fading form and mirrors the keyboard's text
 * into a named property of a target control through reflection. It can also run a timed typing
 * experiment with a task label, a countdown bar, logging, screenshots and eye-data recording. The
 * constructor builds the window and wires keyboard, control and eyetracker events, then starts the
 * countdown worker and the corner dwell regions. Each text change then flows through
 * keyboard_TextChanged to the control, the log and the task switcher. Closing the window is the
 * teardown path: it stops and saves recordings, nulls the keyboard field that the countdown loop
 * and several handlers test as a stop signal, and clears the static Running flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BrivaRix.Eyetracking.Data;
using BrivaRix.Geometry.WindowsForms;
using QuariLix.Controls;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public class GazeKeyboardManager
    {
        #region fileds
        /// <summary>
        /// Start of the current task's countdown. The constructor, the countdown worker after its
        /// initial wait, and switchToNextTask all reset it. The worker's completion handler
        /// compares it with TimeLimit to tell a real timeout from a task that has just changed.
        /// </summary>
        private DateTime startTime;
        /// <summary>Text entry control associated with the gaze keyboard.</summary>
        private Control control;

        /// <summary>Text property name used to synchronize the text entry control and the gaze keyboard.</summary>
        private string textPropertyName;

        /// <summary>Gaze keyboard object connected to the text entry control.</summary>
        private IGazeKeyboard keyboard;

        /// <summary>
        /// When set, the paint handler marks the current gaze point with a small dot.
        /// </summary>
        private bool useGazeCursor;
        /// <summary>
        /// When set, the window fades in during construction and fades out while closing, in steps
        /// of 0.01 opacity at least 3 ms apart.
        /// </summary>
        private bool useAnimations;
        /// <summary>
        /// When set, the constructor creates the four corner dwell regions and the paint handler
        /// draws their icons.
        /// </summary>
        private bool useCornerSpecialRegions;

        /// <summary>
        /// The form the keyboard draws into. Its FormClosed handler is the teardown, whether the
        /// close comes from a corner region, the keyboard's ClosingRequired event, the last
        /// experiment task or the end of a reconstruction.
        /// </summary>
        private Form keyboardWindow;
        /// <summary>
        /// Null unless corner regions are enabled, and each use checks for that. It is disposed
        /// when the window closes.
        /// </summary>
        private GazeDwellTimeControlsManager cornerSpecialRegionManager;
        /// <summary>
        /// Highlight flags for the corner icons. The second and third callbacks given to each
        /// corner region set and clear them, and the paint handler draws the reaction bitmap while
        /// a flag is set.
        /// </summary>
        private bool closing;
        private bool copying;
        private bool editing;
        private bool coloring;

        /// <summary>
        /// Built on the keyboard. Its DebugInfo text feeds the debug label after each logged text
        /// change.
        /// </summary>
        private TextEntryRestSuggestingManager restManager;
        /// <summary>
        /// Assigned only when the constructor receives experiment settings, and null otherwise.
        /// Inside the constructor the parameter of the same name hides this field, so the
        /// constructor's lambdas capture the parameter, not the field.
        /// </summary>
        private ExperimentSettings experimentSettings;
        /// <summary>
        /// Averaged gaze samples collected while SaveGazeDataLocally is on. They are written to a
        /// file once, when the window closes.
        /// </summary>
        private List<SimpleGazePositionSample> gazeHistory = new List<SimpleGazePositionSample>();

        /// <summary>
        /// Experiment widgets on the keyboard window. The labels exist only when experiment
        /// settings with non-blank task text are given, and the progress bar only when a time limit
        /// is also set.
        /// </summary>
        private ColorProgressBar pbExperimentTime;
        private Label lbExperimentString;
        private Label lbDebugString;

        /// <summary>
        /// The eyetracker viewed as a recording device. It is null when the eyetracker does not
        /// implement that interface, and then starting, marking, stopping and saving the recording
        /// are all skipped.
        /// </summary>
        private IDataRecordingDevice drd;

        /// <summary>
        /// Corner icons in a normal form, a reaction form and, for editing, an inactive form; each
        /// one is a Bitmap copy of a resource image.
        /// </summary>
        private Bitmap bmpEdit = new Bitmap(Properties.Resources.Edit);
        private Bitmap bmpEditReaction = new Bitmap(Properties.Resources.Edit_Reaction);
        private Bitmap bmpEditInactive = new Bitmap(Properties.Resources.Edit_Inactive);

        private Bitmap bmpClose = new Bitmap(Properties.Resources.Close);
        private Bitmap bmpCloseReaction = new Bitmap(Properties.Resources.Close_Reaction);

        private Bitmap bmpCopy = new Bitmap(Properties.Resources.Copy);
        private Bitmap bmpCopyReaction = new Bitmap(Properties.Resources.Copy_Reaction);

        private Bitmap bmpColors = new Bitmap(Properties.Resources.Colors);
        private Bitmap bmpColorsReaction = new Bitmap(Properties.Resources.Colors_Reaction);
        #endregion

        /// <summary>
        /// Remembers whether the constructor hid the system cursor, so that FormClosed shows it
        /// again under the same condition.
        /// </summary>
        private bool hideSystemCursor;

        /// <summary>
        /// A DateTime tick is 100 ns, so ten ticks make one microsecond.
        /// </summary>
        private const long ticksPerMicrosecond = 10;

        /// <summary>
        /// Static, so one flag covers every instance. The constructor throws while it is set and
        /// FormClosed clears it, which allows one open keyboard at a time.
        /// </summary>
        public static bool Running { get; private set; }

        /// <summary>Initializes a new instance of the GazeKeyboardManager class.</summary>
        /// <param name="control">Text entry control associated with the gaze keyboard.</param>
        /// <param name="textPropertyName">Text property name used to synchronize the text entry control and the gaze keyboard.</param>
        /// <param name="keyboard">Gaze keyboard object connected to the text entry control.</param>
        /// <param name="screen">The parent screen of the keyboard.</param>
        public GazeKeyboardManager(Control control, string textPropertyName, IGazeKeyboard keyboard, Screen screen,
            bool useGazeCursor, bool hideSystemCursor, bool useAnimations, bool useCornerSpecialRegions,
            GazeTextEditorSettings editorSettings, ExperimentSettings experimentSettings = null)
        {
            if (Running) throw new Exception("Instance of gaze keyboard is already running");
            Running = true;

            this.control = control;
            this.textPropertyName = textPropertyName;
            this.keyboard = keyboard;
            GazeKeyboardSettings keyboardSettings = keyboard.Settings;

            this.useGazeCursor = useGazeCursor;
            this.useAnimations = useAnimations;
            this.useCornerSpecialRegions = useCornerSpecialRegions;

            // The form is placed 100 px right of and below the screen's top-left corner, and all
            // event handlers are attached before it is shown.
            keyboardWindow = new DrawingForm();
            keyboardWindow.StartPosition = FormStartPosition.Manual;
            keyboardWindow.Left = screen.Bounds.Left + 100;
            keyboardWindow.Top = screen.Bounds.Top + 100;
            keyboardWindow.KeyDown += keyboardWindow_KeyDown;
            keyboardWindow.Paint += keyboardWindow_Paint;
            // Mouse clicks reach the keyboard only when the settings allow mouse and tapping
            // input; otherwise MouseDown is never subscribed.
            if (keyboardSettings.MouseAndTappingEnabled) keyboardWindow.MouseDown += keyboardWindow_MouseDown;
            keyboardWindow.FormClosed += keyboardWindow_FormClosed;
            keyboardWindow.BackColor = keyboardSettings.BackgroundColor;
            // Zero opacity keeps the window invisible until the fade-in or the direct opacity
            // assignment below.
            keyboardWindow.Opacity = 0;

            // The keyboard may request a redraw from another thread. Such requests are marshalled
            // to the window's thread, and any exception thrown by Invoke is swallowed so that a
            // late request cannot escape this handler.
            this.keyboard.RedrawRequired += (_sender, _e) =>
            {
                if (keyboardWindow.InvokeRequired)
                {
                    try
                    {
                        keyboardWindow.Invoke((Action)(() => keyboardWindow.Refresh()));
                    }
                    catch { }
                }
                else
                {
                    keyboardWindow.Refresh();
                }
            };

            // Focus changes of the target control show and hide the keyboard window; both handlers
            // stop once the keyboard field is null.
            this.control.GotFocus += control_GotFocus;
            this.control.LostFocus += control_LostFocus;
            // A close request from the keyboard closes the form, and its text changes drive
            // synchronization, logging and task switching.
            this.keyboard.ClosingRequired += keyboard_ClosingRequired;
            this.keyboard.TextChanged += keyboard_TextChanged;

            this.hideSystemCursor = hideSystemCursor;
            // Paired with Cursor.Show in FormClosed, which is guarded by the same flag.
            if (hideSystemCursor) Cursor.Hide();

            // The keyboard is drawn from the start, also for a control that never gets the focus.
            this.keyboard.KeyboardVisible = true;
            // Shown before the fade, so the opacity changes act on a visible window.
            keyboardWindow.Show();
            if (this.useAnimations)
            {
                keyboardWindow.Refresh(); // it increases responsiveness of the fade in

                keyboardWindow.Opacity = 0;
                // The loop ends on the first step that reaches the target, so the final opacity can
                // exceed the setting by up to 0.01 (the form caps it at 1).
                while (keyboardWindow.Opacity < keyboardSettings.Opacity)
                {
                    // The fade runs on the constructor's thread and blocks it. Reaching opacity
                    // 0.9 takes 90 steps, so at least 270 ms.
                    Thread.Sleep(3);
                    keyboardWindow.Opacity += 0.01;
                }
            }
            else
            {
                keyboardWindow.Opacity = keyboardSettings.Opacity;
            }

            // create experiment strings
            if(experimentSettings!=null && !string.IsNullOrWhiteSpace(experimentSettings.CurrentTaskText))
            {
                // The task label spans the window with a 100 px margin on each side and sits just
                // above the progress bar, which starts at 130 px.
                lbExperimentString = new Label();
                lbExperimentString.Left = 100;
                lbExperimentString.Top = 90;
                // 30 px are less than a line of the 20 pt font, which Mono then leaves undrawn.
                lbExperimentString.Height = 35;
                // For a window 1000 px wide: 1000 - 2*100 = 800, so the label runs from x 100 to x
                // 900.
                lbExperimentString.Width = keyboardWindow.Width - 2*lbExperimentString.Left;
                lbExperimentString.Text = experimentSettings.CurrentTaskText;
                lbExperimentString.ForeColor = Color.White;
                // Alpha 127 makes the label background a half-transparent version of the window
                // colour.
                lbExperimentString.BackColor = Color.FromArgb(127, keyboardWindow.BackColor);
                lbExperimentString.Font = new Font(lbExperimentString.Font.FontFamily, 20, FontStyle.Regular);
                lbExperimentString.Parent = keyboardWindow;
                lbExperimentString.Visible = !string.IsNullOrWhiteSpace(experimentSettings.CurrentTaskText);
                lbExperimentString.BringToFront();

                // lbDebugString
                lbDebugString = new Label();
                // The debug label covers the right third of the window: a 900 px window gives Left
                // 600 and Width 300. It starts hidden, but keyboard_TextChanged still updates its
                // text.
                lbDebugString.Left = 2*keyboardWindow.Width/3;
                lbDebugString.Top = 90;
                lbDebugString.Height = 30;
                lbDebugString.Width = keyboardWindow.Width/3;
                lbDebugString.Text = "---";
                lbDebugString.ForeColor = Color.Magenta;
                lbDebugString.Font = new Font(lbExperimentString.Font.FontFamily, 20, FontStyle.Regular);
                lbDebugString.Parent = keyboardWindow;
                lbDebugString.Visible = false;
                lbDebugString.BringToFront();

                if (experimentSettings.TimeLimit.HasValue)
                {
                    // progress bar
                    pbExperimentTime = new ColorProgressBar();
                    pbExperimentTime.Left = 100;
                    pbExperimentTime.Top = 130;
                    pbExperimentTime.Height = 10;
                    // The chained assignment sets the label's width again, to the same value
                    // computed for it above.
                    pbExperimentTime.Width = lbExperimentString.Width = keyboardWindow.Width - 2*lbExperimentString.Left;
                    // Value is the percentage of time left, so 100 is a full bar; the worker
                    // lowers it.
                    pbExperimentTime.Value = 100;
                    pbExperimentTime.BackColor = keyboardSettings.BackgroundColor;
                    pbExperimentTime.ForeColor = keyboardSettings.ReactionLetterColor;
                    pbExperimentTime.BorderStyle = BorderStyle.FixedSingle;
                    pbExperimentTime.Smooth = true;
                    pbExperimentTime.TickStyle = TickStyle.None;
                    pbExperimentTime.ColorBegin = keyboardSettings.ActivatedLetterColor;
                    pbExperimentTime.ColorEnd = keyboardSettings.DefaultLetterColor;
                    pbExperimentTime.Parent = keyboardWindow;
                    pbExperimentTime.BringToFront();

                    // DoWork runs on a thread-pool thread. ProgressChanged and RunWorkerCompleted
                    // are posted to the synchronization context of the thread that called
                    // RunWorkerAsync, which is the UI thread when the constructor runs there.
                    var bw = new BackgroundWorker();

                    // Set here as well as inside DoWork, so the field already has a value before
                    // the first worker tick.
                    startTime = DateTime.Now;
                    bw.DoWork += (sender, e) =>
                    {
                        // When the current task index is 0, the countdown first waits
                        // InitialInactivityTime, so that delay is not charged to the task's limit.
                        if (experimentSettings.CurrentTaskIndex == 0)
                            Thread.Sleep((int)keyboardSettings.InitialInactivityTime.TotalMilliseconds);

                        startTime = DateTime.Now;

                        int totalValue = 100;
                        int value = totalValue;
                        do
                        {
                            var elapsed = DateTime.Now - startTime;
                            // value is the percentage of time left. With a 60 s limit and 15 s
                            // elapsed: 100 - 100*15000/60000 = 75. It can go negative on the last
                            // tick. The loop stops once value <= 0, which ends the countdown, or
                            // once the keyboard window has closed.
                            value = totalValue - (int)(totalValue * elapsed.TotalMilliseconds / experimentSettings.TimeLimit.Value.TotalMilliseconds);
                            // Each percentage goes to ProgressChanged, which sets and redraws the
                            // bar.
                            bw.ReportProgress(value);
                            // Ten updates per second. After the window closes, the loop sees the
                            // null keyboard within about one tick.
                            Thread.Sleep(100);
                        } while (value > 0 && this.keyboard != null);
                    };

                    bw.WorkerReportsProgress = true;
                    bw.ProgressChanged += (sender, e) =>
                    {
                        pbExperimentTime.Value = e.ProgressPercentage;
                        pbExperimentTime.Refresh();
                    };

                    // The worker restarts itself on completion, so a fresh countdown runs for each
                    // task while the window is open.
                    bw.RunWorkerCompleted += (sender, e) =>
                    {
                        // The countdown ends with the keyboard window.
                        if (this.keyboard == null) return;
                        // The bar is refilled before any task switch or restart.
                        pbExperimentTime.Value = pbExperimentTime.Maximum;
                        // A timeout advances to the next task in the same way as a correct entry. A
                        // countdown that ran out in the pause after a correct entry ends no task.
                        if (DateTime.Now - startTime >= experimentSettings.TimeLimit.Value) switchToNextTask(3000);
                        // A restarted worker resets startTime in DoWork and skips the initial wait
                        // unless the current task index is 0.
                        bw.RunWorkerAsync();
                    };

                    bw.RunWorkerAsync();
                }
            }

            // eyetracker corner specific regions
            if (useCornerSpecialRegions)
            {

                // The dwell manager gets the keyboard's eyetracker and eye side; its other
                // arguments are fixed values here.
                cornerSpecialRegionManager = new GazeDwellTimeControlsManager(keyboardSettings.Eyetracker,
                    new GazeSmoothingFilter(SmoothingType.Average, 5), TimeSpan.FromSeconds(3), TimeSpan.Zero,
                    keyboardSettings.EyeSide, TimeSpan.FromSeconds(1),
                    GazeDwellTimeControlsManager.ManagerControlType.RegionsOnlyNotCallibrator);

                // Each region is a window-sized rectangle, shifted so that it overlaps the window
                // only in a 50 px square at one corner and reaches outward past that corner. With
                // the window at (100,100) and 800×600, the close region starts at (850,-450) and
                // covers x 850 to 1650 and y -450 to 150. It meets the window in the square x 850
                // to 900, y 100 to 150.
                int regionSize = 50;

                BrivaRix.Geometry.Size regionsSize = keyboardWindow.Size.ToBrivaRixSize();

                // top right - closing regions
                var closingRegionTopRightLoc = new BrivaRix.Geometry.Point(keyboardWindow.Right - regionSize, keyboardWindow.Top + regionSize - regionsSize.Height);
                var closingRegionTopRight = new BrivaRix.Geometry.Rectangle(closingRegionTopRightLoc, regionsSize);
                // The first callback closes the window, which runs the full teardown. The second
                // and third set and clear the close icon's highlight and repaint.
                cornerSpecialRegionManager.AddRegion(closingRegionTopRight, false,
                    (_regionId, _e) => { keyboardWindow.Close(); },
                    (_regionId, _e) => { closing = true; keyboardWindow.Refresh(); },
                    (_regionId, _e) => { closing = false; keyboardWindow.Refresh(); });

                // bottom left - coppy regions
                BrivaRix.Geometry.Point copyingRegionBottomLeftLoc = new BrivaRix.Geometry.Point(keyboardWindow.Left+ regionSize - regionsSize.Width, keyboardWindow.Bottom - regionSize);
                BrivaRix.Geometry.Rectangle copyingRegionBottomLeft = new BrivaRix.Geometry.Rectangle(copyingRegionBottomLeftLoc, regionsSize);
                cornerSpecialRegionManager.AddRegion(copyingRegionBottomLeft, false,
                    (_regionId, _e) =>
                    {
                        // Clipboard.SetText rejects null or empty strings, and blank text is
                        // skipped here as well.
                        if(!string.IsNullOrWhiteSpace(this.keyboard.Text))
                            Clipboard.SetText(this.keyboard.Text);
                    },
                    (_regionId, _e) => { copying = true; keyboardWindow.Refresh(); },
                    (_regionId, _e) => { copying = false; keyboardWindow.Refresh(); });

                // top left - regions for modification of the text entered
                BrivaRix.Geometry.Point modifyingRegionTopLeftLoc = new BrivaRix.Geometry.Point(keyboardWindow.Left + regionSize - regionsSize.Width, keyboardWindow.Top + regionSize - regionsSize.Height);
                BrivaRix.Geometry.Rectangle modifyingRegionTopLeft = new BrivaRix.Geometry.Rectangle(modifyingRegionTopLeftLoc, regionsSize);
                cornerSpecialRegionManager.AddRegion(modifyingRegionTopLeft, false,
                    (_regionId, _e) =>
                    {
                        // The keyboard is disabled while the modal editor is open. The edited text
                        // replaces the keyboard text only after ShowDialog returns.
                        if (this.keyboard != null && !string.IsNullOrWhiteSpace(this.keyboard.Text))
                        {
                            this.keyboard.Enabled = false;
                            EditorForm editor = new EditorForm(this.keyboard.Text, editorSettings, this.keyboard.Settings.Eyetracker);
                            editor.ShowDialog();
                            this.keyboard.Text = editor.EditedText;
                            this.keyboard.Enabled = true;
                        }
                    },
                    (_regionId, _e) => { editing = true; keyboardWindow.Refresh(); },
                    (_regionId, _e) => { editing = false; keyboardWindow.Refresh(); });

                // bottom right - colors changing dialog
                BrivaRix.Geometry.Point colorsRegionBottomRightLoc = new BrivaRix.Geometry.Point(keyboardWindow.Right - regionSize, keyboardWindow.Bottom - regionSize);
                BrivaRix.Geometry.Rectangle colorsRegionBottomRight = new BrivaRix.Geometry.Rectangle(colorsRegionBottomRightLoc, regionsSize);
                cornerSpecialRegionManager.AddRegion(colorsRegionBottomRight, false,
                    (_regionId, _e) =>
                    {
                        if (this.keyboard != null)
                        {
                            this.keyboard.Enabled = false;
                            // The bare keyboard here is the constructor parameter, the same object
                            // as the field that the null check reads. The dialog works on the
                            // keyboard settings; after it closes, the window takes their
                            // BackgroundColor and repaints.
                            var dlg = new KeyboardColorsDialog(keyboard.Settings,
                                keyboard.Settings.DefaultLetterColor, keyboard.Settings.BackgroundColor);
                            dlg.ShowDialog();
                            keyboardWindow.BackColor = keyboard.Settings.BackgroundColor;
                            keyboardWindow.Refresh();
                            this.keyboard.Enabled = true;
                        }
                    },
                    (_regionId, _e) => { coloring = true; keyboardWindow.Refresh(); },
                    (_regionId, _e) => { coloring = false; keyboardWindow.Refresh(); });
            }

            // One extra repaint, run on a thread-pool task about 1.1 s after construction.
            Task.Factory.StartNew(() => { Thread.Sleep(1100); keyboardWindow.Invalidate(); });

            restManager = new TextEntryRestSuggestingManager(keyboard, TextEntryRestManagerSettings.Default);
            restManager.RestNeeded += restManager_RestNeeded;

            // The field is assigned before the log starts and before the gaze handler below is
            // subscribed, because that handler reads the field. The log is reset, then gets the
            // experiment info and the column names, and then task 0 begins.
            if (experimentSettings != null)
            {
                this.experimentSettings = experimentSettings;
                Log.Reset();
                Log.AddExperimentInfo(this.experimentSettings);
                Log.AddColumnNames();
                Log.NextTask(0);
            }

            // Gaze samples are collected only when saving locally; FormClosed unsubscribes under
            // the same condition before writing them.
            if (experimentSettings != null && experimentSettings.SaveGazeDataLocally)
            {
                keyboardSettings.Eyetracker.AveragedEyeDataUpdated += et_AveragedEyeDataUpdated;
            }

            // initialize eye data recording
            drd = keyboardSettings.Eyetracker as IDataRecordingDevice;
            if (drd != null)
            {
                string message = "";
                // A failed start fills message and only shows it in a box, and construction goes
                // on without recording.
                if (!drd.BeginDataRecording(ref message))
                {
                    MessageBox.Show("Błąd inicjacji nagrywania danych: " + message);
                }
            }
            // Reconstruction runs synchronously here and closes the window when it is done, so in
            // that mode the constructor returns after the whole teardown has run.
            if (experimentSettings != null && experimentSettings.RunReconstruction && experimentSettings.ReconstructionRecords != null)
                runReconstruction();
        }

        private void et_AveragedEyeDataUpdated(EyeDataSample eyeData)
        {
            // Only the averaged eye sample is stored. It is stamped with the local clock in
            // microseconds and the current task index, so the rows can be grouped by task.
            if (eyeData.EyeSide == EyeSide.Averaged)
            {
                SimpleGazePositionSample record = new SimpleGazePositionSample(getMicroseconds(),
                    experimentSettings.CurrentTaskIndex, new GazePositionCoordinates(eyeData.PositionF.X, eyeData.PositionF.Y));
                gazeHistory.Add(record);
            }
        }

        private long getMicroseconds()
        {
            // Integer division of local-time ticks, counted from year 1 rather than from the start
            // of the session: 25 ticks become 2 µs.
            return DateTime.Now.Ticks / ticksPerMicrosecond;
        }

        private string saveGazeData()
        {
            string fileName;
            try
            {
                // The sheet takes the collected samples and the window's width and height.
                SimpleGazePositionsSheet sheet = new SimpleGazePositionsSheet(this.gazeHistory, this.keyboardWindow.Bounds.Width,
                    this.keyboardWindow.Bounds.Height, null);
                DateTime now = DateTime.Now;
                // The name uses the subject part and unpadded date and time fields, so month 3
                // appears as 3 rather than 03. With no folder in the name, the file goes to the
                // current working directory.
                fileName = "GazeData_" + Log.FileNamePart(experimentSettings.SubjectName) + "_" + now.Year + "-" + now.Month + "-" +
                                   now.Day + " " + now.Hour + "-" + now.Minute + "-" + now.Second + ".txt";
                sheet.Save(fileName);
            }
            catch (Exception ex)
            {
                // Any failure is rethrown with a descriptive message, keeping the original
                // exception as the inner exception.
                throw new Exception("Error while saving the gaze data: " + ex.Message, ex);
            }

            return fileName;
        }

        private void restManager_RestNeeded(object sender, RestNeededEventArgs e)
        {
        }

        /// <summary>Gets the character from the key model.</summary>
        /// <param name="key">The key model.</param>
        /// <returns>Character from the key.</returns>
        private static char? getCharFromKey(Keys key)
        {
            // Keys values A to Z equal the character codes 65 to 90, and D0 to D9 equal 48 to 57,
            // so the conversion gives an uppercase letter or a digit: Keys.D7 gives '7'. Any key
            // not listed here gives null, which the caller ignores.
            if (key >= Keys.A && key <= Keys.Z) // letters from A to Z
            {
                return Convert.ToChar(key);
            }
            else if (key >= Keys.D0 && key <= Keys.D9) // all numbers
            {
                return Convert.ToChar(key);
            }
            else if (key == Keys.Space) return ' ';
            else if (key == Keys.OemPeriod) return '.';
            else if (key == Keys.Oemcomma) return ',';
            else if (key == Keys.OemQuotes) return '\'';
            else if (key == Keys.OemMinus) return '-';
            else if (key == Keys.Oemplus) return '=';
            else if (key == Keys.OemPipe) return '\\';
            else return null;
        }

        /// <summary>
        /// Raised as the last step of FormClosed, after Running has been cleared, so subscribers
        /// may create a new manager.
        /// </summary>
        protected void onKeyboardClosed()
        {
            if (KeyboardClosed != null)
            {
                KeyboardClosed(this, EventArgs.Empty);
            }
        }

        private static KeysConverter keyConverter = new KeysConverter();

        /// <summary>Event triggered when the key is pressed.</summary>
        /// <param name="sender">The keyboard window.</param>
        /// <param name="e">Key event argument.</param>
        private void keyboardWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // Alt+N advances the experiment task before any other handling, even when hardware
            // keyboard input is off. switchToNextTask does nothing when no task label exists.
            if (e.Alt && e.KeyCode == Keys.N)
            {
                switchToNextTask(3000);
                return;
            }
            if (keyboard == null) return;
            // Uses the keyboard entry
            if (keyboard.Settings.HardwareKeyboardEnabled)
            {
                // backspace
                if (e.KeyCode == Keys.Back && keyboard.Text.Length > 0)
                {
                    // Ctrl+Backspace removes the last word and plain Backspace one character; on
                    // empty text neither does anything. Back maps to no character below, so
                    // nothing is appended.
                    if (e.Control)
                    {
                        keyboard.Text = QuariLix.TextHelper.RemoveLastWord(keyboard.Text);
                    }
                    else
                    {
                        keyboard.Text = keyboard.Text.Substring(0, keyboard.Text.Length - 1);
                    }
                }
                // normal character
                char? newChar = getCharFromKey(e.KeyCode);
                // Only keys that map to a character get here. Alt with A, C, E, L, O, S, Z or X
                // then swaps in a Polish letter, and the case step below applies to it, so
                // Shift+Alt+L gives 'Ł'.
                if (newChar != null)
                {
                    // national polish characters
                    if (e.Alt && e.KeyCode == Keys.A) newChar = 'ą';
                    if (e.Alt && e.KeyCode == Keys.C) newChar = 'ć';
                    if (e.Alt && e.KeyCode == Keys.E) newChar = 'ę';
                    if (e.Alt && e.KeyCode == Keys.L) newChar = 'ł';
                    if (e.Alt && e.KeyCode == Keys.N) newChar = 'ń';
                    if (e.Alt && e.KeyCode == Keys.O) newChar = 'ó';
                    if (e.Alt && e.KeyCode == Keys.S) newChar = 'ś';
                    if (e.Alt && e.KeyCode == Keys.Z) newChar = 'ż';
                    if (e.Alt && e.KeyCode == Keys.X) newChar = 'ź';
                    // shift and capslock
                    if (e.Shift || Control.IsKeyLocked(Keys.CapsLock))
                    {
                        // Shift and Caps Lock together still give uppercase rather than cancelling
                        // each other out. Digits and punctuation are unaffected by either, so
                        // Shift+1 appends '1'.
                        newChar = Char.ToUpper(newChar.Value);
                    }
                    else
                    {
                        newChar = Char.ToLower(newChar.Value);
                    }
                    keyboard.Text += newChar;
                }
            }
        }

        /// <summary>Event triggered when the mouse was clicked on key.</summary>
        /// <param name="sender">The keyboard window.</param>
        /// <param name="e">Mouse event argument.</param>
        private void keyboardWindow_MouseDown(object sender, MouseEventArgs e)
        {
            // Passes the click position in window client coordinates; this handler is subscribed
            // only when mouse and tapping input is enabled.
            keyboard.MouseClicked(e.Location);
        }

        /// <summary>Event triggered when the keyboard requests closing.</summary>
        /// <param name="sender">The gaze keyboard.</param>
        /// <param name="e">Empty event args.</param>
        private void keyboard_ClosingRequired(object sender, EventArgs e)
        {
            // Closing the form starts the teardown in keyboardWindow_FormClosed.
            keyboardWindow.Close();
        }

        /// <summary>Event triggered when the keyboard window was closed.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="FormClosedEventArgs"/> instance containing the event data.</param>
        private void keyboardWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            // EyeTracking system stop
            if (drd != null)
            {
                // Recording stops first, because the data is saved from the device only after it
                // has ended. A failure is shown in a message box and teardown continues.
                string message = "";
                if (!drd.EndDataRecording(ref message))
                {
                    MessageBox.Show("Błąd przy zatrzymywaniu nagrywania danych: " + message);
                }

                // Without experiment settings the recording is stopped but not saved. The file
                // goes to the configured server folder, named by a fixed prefix ending in a space,
                // the current date-time path string and the .idf extension.
                if(this.experimentSettings != null)
                {
                    string fileName = Path.Combine(this.experimentSettings.RecordedDataServerFolder, "GazeKeyboardExperiment ");
                    fileName += BrivaRix.DateTimeHelper.CurrentDateTimePathString;
                    fileName += ".idf";
                    if (!drd.SaveData(fileName,  this.experimentSettings.SubjectName, "Nazwa komputera: " + Environment.MachineName, ref message))
                    {
                        MessageBox.Show("Błąd przy zapisywaniu danych do pliku " + fileName +": " + message);
                    }
                }
            }

            if (experimentSettings != null && experimentSettings.SaveGazeDataLocally)
            {
                this.keyboard.Settings.Eyetracker.AveragedEyeDataUpdated -= et_AveragedEyeDataUpdated; // to avoid cross exception warning
                // The pause gives an eye-data callback that is already running time to finish
                // appending before the history is written.
                Thread.Sleep(100);
                // A save failure propagates out of this handler before the remaining teardown
                // steps run.
                saveGazeData();
            }

            // The corner regions end with the window (their actions use it and the keyboard).
            if (cornerSpecialRegionManager != null) cornerSpecialRegionManager.Dispose();

            // Disabling and then nulling the keyboard is the stop signal. The countdown loop and
            // its completion handler check for null, as do the paint, focus, key and text handlers
            // and the corner edit and colour actions.
            if (keyboard != null)
                this.keyboard.Enabled = false;
            keyboard = null;
            if (hideSystemCursor)
                Cursor.Show();

            GC.Collect();

            if (useAnimations)
            {
                // The local variable hides the field and refers to the closing form itself. The
                // fade-out blocks this handler for at least 3 ms per 0.01 step, about 270 ms from
                // opacity 0.9.
                Form keyboardWindow = sender as Form;
                while (keyboardWindow.Opacity > 0)
                {
                    Thread.Sleep(3);
                    keyboardWindow.Opacity -= 0.01;
                }
            }

            if (experimentSettings != null)
            {
                // The experiment log is saved under the subject name after the recording and the
                // gaze data.
                Log.Save(experimentSettings.SubjectName);
            }

            Running = false;
            onKeyboardClosed();
        }

        /// <summary>
        /// Called after a correct entry, on Alt+N and on a countdown timeout. It returns silently
        /// when no task label exists; otherwise it announces the switch and blocks the calling
        /// thread for sleepTimeMs, which is 3000 at every call shown. A caller on the UI thread
        /// leaves the window unresponsive during that pause.
        /// </summary>
        private void switchToNextTask(int sleepTimeMs)
        {
            if (lbExperimentString == null) return;
            if (keyboard == null) throw new BrivaRixException("No gaze keyboard defined");

            Action announceNextTask = () =>
            {
                lbExperimentString.ForeColor = Color.Lime;
                lbExperimentString.Refresh();
                Speaker.Speak("Następne zadanie");
            };

            // Invoke runs the announcement synchronously on the label's thread when the caller is
            // on another thread.
            if (lbExperimentString.InvokeRequired)
                lbExperimentString.Invoke(announceNextTask);
            else
                announceNextTask();
            Thread.Sleep(sleepTimeMs); // indicate switch to next sentence

            // get next task and check if is 0 (no more tasks)
            bool taskDepleted = !experimentSettings.NextTask();
            
            // should i take screenshot
            if (experimentSettings != null && experimentSettings.TakeScreenshotsOnNextTask)
                takeScreenshot();

            // request closing
            if (!taskDepleted)
            {
                // if we have task we should reset the log file, folder, text and start timer again
                Log.NextTask(experimentSettings.CurrentTaskIndex);
                // Resetting startTime restarts the running countdown for the new task. The next
                // worker tick measures from here, so the bar jumps back to full.
                startTime = DateTime.Now;

                // clear text
                keyboard.Text = "";

                // inform recording device about change of task
                if (drd != null)
                {
                    // The marker carries the new task text, so the recorded data is split at each
                    // task boundary; a failure only shows a message.
                    string message = "";
                    if (!drd.SetMarker(experimentSettings.CurrentTaskText, ref message))
                    {
                        MessageBox.Show("Błąd przy ustawianiu znacznika: " + message);
                    }
                }

                Action showNextTask = () =>
                {
                    lbExperimentString.ForeColor = Color.White;
                    lbExperimentString.Text = experimentSettings.CurrentTaskText;
                    lbExperimentString.Refresh();
                };

                if (lbExperimentString.InvokeRequired)
                    lbExperimentString.Invoke(showNextTask);
                else
                    showNextTask();
            }
            else
            {
                // With no task left, the window is closed, which runs the full teardown and ends
                // the countdown.
                Speaker.Speak("Koniec zadania. Dziękuję!");
                // close window
                Action closeWindow = () =>
                {
                    keyboardWindow.Close();
                };

                if (keyboardWindow.InvokeRequired)
                    keyboardWindow.Invoke(closeWindow);
                else
                    closeWindow();
            }
        }

        /// <summary>Text in the keyboard text box was changed.</summary>
        /// <param name="sender">The gaze keyboard.</param>
        /// <param name="e">Empty event args.</param>
        private void keyboard_TextChanged(object sender, EventArgs e)
        {
            if (keyboard == null)
            {
                return;
            }

            // The public snapshot is updated first, before any other effect of the change.
            EnteredText = keyboard.Text;

            // actualize the textCotrol text
            if (control != null)
            {
                // textPropertyName must name a public instance property of the control's runtime
                // type that accepts a string. GetProperty returns null otherwise, and SetValue
                // then fails.
                PropertyInfo pi = control.GetType().GetProperty(textPropertyName);
                if (control.InvokeRequired)
                {
                    // When the control belongs to another thread, the assignment is marshalled
                    // there and waits until it is done.
                    control.Invoke((Action)(() => pi.SetValue(control, keyboard.Text, null)));
                }
                else
                {
                    pi.SetValue(control, keyboard.Text, null);
                }
            }
            
            // refresh UI
            if (keyboardWindow.InvokeRequired)
                keyboardWindow.Invoke((Action)(() => keyboardWindow.Refresh()));
            else
                keyboardWindow.Refresh();

            // log file saving
            if (experimentSettings != null)
            {
                // Every change is logged before the correctness check, so the final correct text
                // appears in the log under the old task.
                Log.Add(keyboard.Text, experimentSettings.CurrentTaskText, keyboard.Settings.UseSupervowel);
                
                // A correct entry switches tasks inside this handler, including the 3 s pause,
                // before the debug label is updated.
                if(ExperimentSettings.IsCorrect(keyboard.Text, experimentSettings.CurrentTaskText, keyboard.Settings.UseSupervowel))
                {
                    switchToNextTask(3000);
                }

                Action showDebugInfo = () => { lbDebugString.Text = restManager.DebugInfo; };
                if (lbDebugString.InvokeRequired)
                    lbDebugString.Invoke(showDebugInfo);
                else
                    showDebugInfo();
            }

            // Screenshots on text change are taken after any task switch that the change caused.
            if (experimentSettings != null && experimentSettings.TakeScreenshotsOnTextChanged)
            {
                takeScreenshot();
            }
        }

        #region graphics
        private Point getGazePosition()
        {
            // Uses the eye named in the settings; any other eye side uses the averaged sample.
            // Without an eyetracker the point is Point.Empty, so the dot is drawn at the window's
            // top-left.
            if (keyboard.Settings.Eyetracker != null)
            {
                BrivaRix.Geometry.Point point;
                switch (keyboard.Settings.EyeSide)
                {
                    case EyeSide.Left:
                        point = keyboard.Settings.Eyetracker.LeftEyeData.Position;
                        break;
                    case EyeSide.Right:
                        point = keyboard.Settings.Eyetracker.RightEyeData.Position;
                        break;
                    default:
                        point = keyboard.Settings.Eyetracker.AveragedEyeData.Position;
                        break;
                }

                return point.ToSystemDrawingPoint();

            }
            else
                return Point.Empty;
        }

        /// <summary>Drawes the gaze position.</summary>
        /// <param name="g">The grpahics object.</param>
        private void drawGazePosition(Graphics g)
        {
            Point p = getGazePosition();
            // Radius 3 draws a 6×6 dot centred on the gaze point: gaze at (200,150) gives a box
            // starting at (197,147).
            int r = 3;
            g.FillEllipse(Brushes.Navy, p.X - r, p.Y - r, 2*r, 2*r);
        }
        #endregion

        #region event handlers
        /// <summary>Event triggered when the keyboard widnow should be refreshed.</summary>
        /// <param name="sender">The form that triggered the event.</param>
        /// <param name="e">Paint event argument.</param>
        private void keyboardWindow_Paint(object sender, PaintEventArgs e)
        {
            if (keyboard == null) return;
            // The keyboard is drawn first, then the gaze dot and the corner icons on top of it.
            keyboard.DrawKeyboard(e.Graphics, keyboardWindow.ClientRectangle);
            if (useGazeCursor)
            {
                drawGazePosition(e.Graphics);
            }

            // Icons appear only when the corner manager exists and is no longer initially
            // inactive.
            if (useCornerSpecialRegions && cornerSpecialRegionManager != null && !cornerSpecialRegionManager.IsInitiallyInactive)
            {
                // Icons are 20 px squares inset 10 px from each corner of the window's outer size,
                // so an 800 px wide window puts the right-hand icons at x 770.
                int marg = 10;
                int regionSize = 20;
                e.Graphics.DrawImage(
                    string.IsNullOrWhiteSpace(keyboard.Text) ? bmpEditInactive : (editing ? bmpEditReaction : bmpEdit),
                    new Rectangle(marg, marg, regionSize, regionSize));
                e.Graphics.DrawImage((closing ? bmpCloseReaction : bmpClose),
                    new Rectangle(keyboardWindow.Width - marg - regionSize, marg, regionSize, regionSize));
                e.Graphics.DrawImage((copying ? bmpCopyReaction : bmpCopy),
                    new Rectangle(marg, keyboardWindow.Height - marg - regionSize, regionSize, regionSize));
                e.Graphics.DrawImage(coloring ? bmpColorsReaction : bmpColors,
                    new Rectangle(keyboardWindow.Width - marg - regionSize, keyboardWindow.Height - marg - regionSize, regionSize, regionSize));

                // The closing and copying highlights are cleared after each paint, so they last
                // only until the next repaint. The editing and colouring highlights stay until
                // their region clears them.
                closing = false;
                copying = false;
            }
        }

        /// <summary>Text entry control got fokus.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void control_GotFocus(object sender, EventArgs e)
        {
            if (keyboard == null) return;
            keyboard.KeyboardVisible = true;
            keyboardWindow.Visible = true;
        }

        /// <summary>Text entry control loosed fokus.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void control_LostFocus(object sender, EventArgs e)
        {
            if (keyboard == null) return;
            keyboardWindow.Visible = false;
            keyboard.KeyboardVisible = false;
        }
        #endregion

        private void takeScreenshot()
        {
            if (experimentSettings != null && keyboard != null)
            {
                // Captures the client area into a PNG in the working directory, named by the
                // subject part, the task index and a date-time string; the bitmap is disposed
                // after saving.
                Rectangle bounds = keyboardWindow.ClientRectangle;
                using (Bitmap bmp = new Bitmap(bounds.Width, bounds.Height))
                {
                    keyboardWindow.DrawToBitmap(bmp, bounds);
                    string fileName = "GazeKeyboardExperiment " + Log.FileNamePart(experimentSettings.SubjectName) + " ";
                    fileName += experimentSettings.CurrentTaskIndex + " ";
                    fileName += BrivaRix.DateTimeHelper.CurrentDateTimePathString;
                    fileName += ".png";
                    bmp.Save(fileName, System.Drawing.Imaging.ImageFormat.Png);
                }
            }
        }

        /// <summary>
        /// Replays the recorded entries. For each one it sets the task label and the keyboard text,
        /// repaints and pumps messages; keyboard types whose name starts with Molecular get 100
        /// more pump-and-repaint rounds. The window is closed at the end.
        /// </summary>
        private void runReconstruction()
        {
            foreach (var r in experimentSettings.ReconstructionRecords)
            {
                lbExperimentString.Text = r.ExperimentString;
                // Application.DoEvents may process a close, after which the keyboard is null and
                // the replay stops.
                if (keyboard == null) return;
                keyboard.Text = r.EnteredText;
                keyboardWindow.Refresh();
                Application.DoEvents();
                if(experimentSettings.KeyboardType.StartsWith("Molecular"))
                {
                    for (int i = 0; i < 100; i++)
                    {
                        Application.DoEvents();
                        keyboardWindow.Refresh();
                    }
                }
            }

            keyboardWindow.Close();
        }

        #region properties and events
        /// <summary>Returns text enteref by user using the gaze keyboard</summary>
        public string EnteredText { get; private set; }

        /// <summary>Event triggered when the user closed the keyboard window</summary>
        public event EventHandler KeyboardClosed;
        #endregion
    }
}
