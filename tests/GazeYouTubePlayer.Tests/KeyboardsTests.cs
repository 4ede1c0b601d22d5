using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BrivaRix.Eyetracking;
using BrivaRix.Eyetracking.GazeTextEntry;
using QuariLix.Collections;
using QuariLix.Controls;
using Xunit;

namespace GazeYouTubePlayer.Tests
{
    /// <summary>
    /// Gaze keyboards made by CreateGazeKeyboard and shown by GazeKeyboardManager, as the player's search
    /// button does; the mouse tracker's gaze is the pointer, which the tests move
    /// </summary>
    public class KeyboardsTests
    {
        internal static GazeTextEntrySettings Settings(GazeKeyboardType type, GazeTextEntrySettings settings = null)
        {
            var s = settings ?? GazeTextEntrySettings.Default;
            s.KeyboardType = type;
            s.UseVoiceFeedback = false;
            s.TimerIntervalMiliseconds = 30;
            s.KeyboardSettings.Eyetracker = ConnectedMouse();
            s.KeyboardSettings.DwellTime = TimeSpan.FromMilliseconds(300);
            s.KeyboardSettings.InitialInactivityTime = TimeSpan.FromMilliseconds(50);
            s.KeyboardSettings.SuggestionsEnabled = true;
            return s;
        }

        /// <summary>
        /// The mouse tracker, connected as the program connects it
        /// </summary>
        internal static IEyetracker ConnectedMouse()
        {
            var tracker = new ImitationEyetracker(false, false);
            string message = "";
            tracker.Connect(new EyetrackerConnectionSettings(), ref message);
            return tracker;
        }

        /// <summary>
        /// Opens the keyboard for the text box (a new one by default), runs the body and closes the keyboard and its tracker; returns the text box's text
        /// </summary>
        internal static string Open(GazeTextEntrySettings settings, Action<IGazeKeyboard, Form> body, ExperimentSettings experiment = null, bool animations = false, TextBox target = null)
        {
            Cursor.Position = new Point(20, Screen.PrimaryScreen.Bounds.Height / 2);
            var keyboard = GazeTextEntrySettings.CreateGazeKeyboard(settings);
            target = target ?? new TextBox();
            var manager = new GazeKeyboardManager(target, "Text", keyboard, Screen.PrimaryScreen, true, false, animations, true, GazeTextEditorSettings.Default, experiment);
            bool closed = false;
            manager.KeyboardClosed += (s, e) => closed = !GazeKeyboardManager.Running;
            var window = Application.OpenForms.OfType<DrawingForm>().Single();
            try
            {
                window.Refresh();
                Gui.Pump(100);
                body(keyboard, window);
            }
            finally
            {
                if (!closed) window.Close();
                Gui.PumpUntil(() => closed, 2000);
                string message = "";
                settings.KeyboardSettings.Eyetracker.Disconnect(ref message);
            }
            Assert.True(closed);
            Assert.Equal(target.Text, manager.EnteredText ?? "");
            return target.Text;
        }

        internal static void LookUntil(Point gaze, Func<bool> done, int timeoutMiliseconds = 3000)
        {
            Cursor.Position = gaze;
            Gui.PumpUntil(done, timeoutMiliseconds);
        }

        static void look(int x, int y, int miliseconds)
        {
            LookUntil(new Point(x, y), () => false, miliseconds);
        }

        /// <summary>
        /// The keyboards' area: the window less 100 px at the sides and the bottom and 150 px at the top
        /// </summary>
        static Rectangle keys(Form window)
        {
            return new Rectangle(100, 150, window.ClientSize.Width - 200, window.ClientSize.Height - 200);
        }

        /// <summary>
        /// The centre of a button of a row of equal buttons, spaced by a tenth of a button
        /// </summary>
        static Point cell(Rectangle r, int row, int rows, int column, int columns)
        {
            return new Point(r.Left + (int)(r.Width * (column * 1.1 + 0.5) / (columns * 1.1 - 0.1)),
                r.Top + (int)(r.Height * (row * 1.1 + 0.5) / (rows * 1.1 - 0.1)));
        }

        /// <summary>
        /// Rests the gaze on a button of a dialog of the keyboard window (shown modally, from a gaze region) until done
        /// </summary>
        static void dwellOn(Form dialog, string buttonText, Func<bool> done)
        {
            FlatButton button = dialog.Controls.OfType<FlatButton>().Single(b => b.Text == buttonText);
            LookUntil(button.PointToScreen(new Point(button.Width / 2, button.Height / 2)), done);
            Assert.True(done());
        }

        [Fact]
        public void KeyboardWindowMirrorsTheTextAndItsCornersCopyRecolourAndClose()
        {
            Color gazeDot = Color.Empty, emptySuggestion = Color.Empty;
            string text = Open(Settings(GazeKeyboardType.Qwerty), (keyboard, window) =>
            {
                keyboard.Text = "kot";
                int width = window.ClientSize.Width, height = window.ClientSize.Height;
                // the corners react after the manager's inactive second and a dwell of 3 s
                look(10, height - 10, 5000);
                Assert.Equal("kot", Clipboard.GetText());

                look(width / 2, 100, 100);
                using (var bitmap = new Bitmap(width, height))
                {
                    window.DrawToBitmap(bitmap, window.ClientRectangle);
                    gazeDot = bitmap.GetPixel(width / 2, 100);
                    Point lastSuggestion = cell(keys(window), 0, 6, 5, 6);
                    emptySuggestion = bitmap.GetPixel(lastSuggestion.X, lastSuggestion.Y);
                }

                App.WhenShown<KeyboardColorsDialog>(dialog =>
                {
                    dwellOn(dialog, "Dark colors", () => dialog.BackColor == Color.Black);
                    dwellOn(dialog, "OK", () => !dialog.Visible);
                });
                LookUntil(new Point(width - 10, height - 10), () => window.BackColor == Color.Black, 9000);
                Assert.Null(App.DialogFailure);
                Assert.Equal(Color.Black, window.BackColor);

                LookUntil(new Point(width - 10, 10), () => !GazeKeyboardManager.Running, 6000);
            });
            Assert.Equal("kot", text);
            // the closed keyboard's corners act no more: its copy corner would copy "kot" again
            Clipboard.SetText("pies");
            look(10, Screen.PrimaryScreen.Bounds.Height - 10, 3500);
            Assert.Equal("pies", Clipboard.GetText());
            Assert.Equal(Color.Navy.ToArgb(), gazeDot.ToArgb());
            Assert.Equal(Color.White.ToArgb(), emptySuggestion.ToArgb());
        }

        [Fact]
        public void KeyboardFadesInToFullOpacity()
        {
            var settings = Settings(GazeKeyboardType.Qwerty);
            settings.KeyboardSettings.Opacity = 1;
            // ends a fade-in that never reaches its target
            Task.Delay(5000).ContinueWith(t => settings.KeyboardSettings.Opacity = 0);
            var watch = System.Diagnostics.Stopwatch.StartNew();
            Open(settings, (keyboard, window) => Assert.True(watch.ElapsedMilliseconds < 5000 && window.Opacity == 1), animations: true);
        }

        [Fact]
        public void FatigueScoresFollowTheTyping()
        {
            var settings = Settings(GazeKeyboardType.Qwerty);
            var keyboard = GazeTextEntrySettings.CreateGazeKeyboard(settings);
            var rest = new TextEntryRestManagerSettings
            {
                LongPauseMinimalDuration = TimeSpan.FromMilliseconds(100), LongPauseDurationWeight = 1,
                MinimalBackspaceScoreCalculationTimeWindow = TimeSpan.FromMilliseconds(100), MinimalDurationForCountingVelocityScore = TimeSpan.FromHours(1),
                TextEntryVelocityWeight = 10, VelocityDropdownThreshold = 0.5, InitialFatigueScoreAfterBreak = 20,
                FatigueScoreEndSentenceThreshold = int.MaxValue, FatigueScoreEndWordThreshold = int.MaxValue, FatigueScoreInstantThreshold = 0
            };
            var manager = new TextEntryRestSuggestingManager(keyboard, rest);
            manager.Reset();
            double breakSeconds = -1;
            manager.RestNeeded += (s, e) => breakSeconds = e.BreakLength.TotalSeconds;
            Func<string, int> score = name => int.Parse(Regex.Match(manager.DebugInfo, "\\b" + name + "=(\\d+)").Groups[1].Value);
            Action<int, string> type = (pause, text) => { Thread.Sleep(pause); keyboard.Text = text; };

            // a pause of 0.3 s between two letters scores once, also when a suggested word follows; the break is as long as the score
            type(0, "a");
            type(300, "ab");
            int pause = score("LPS");
            Assert.True(pause >= 3);
            Assert.Equal((double)score("S"), breakSeconds);
            type(0, "ab kot");
            Assert.Equal(pause, score("LPS"));
            // a letter typed after a deletion is a letter: a second pause
            type(0, "ab ko");
            type(300, "ab kos");
            Assert.True(score("LPS") >= 2 * pause);
            // two deletions 0.3 s apart: about 6.7 a second
            type(0, "ab ko");
            Assert.NotEqual(0, score("BS") % 1000);
            // the typing slows down to less than half its speed
            manager.Reset();
            rest.LongPauseMinimalDuration = TimeSpan.FromHours(1);
            rest.MinimalDurationForCountingVelocityScore = TimeSpan.FromMilliseconds(1);
            type(0, "ab kot");
            type(20, "ab kota");
            type(200, "ab kota ");
            Assert.True(score("VS") >= 2 * 10);
            string message = "";
            settings.KeyboardSettings.Eyetracker.Disconnect(ref message);
        }

        [Fact]
        public void FlatButtonDrawsTheSameWhenOnlyPartIsRepainted()
        {
            var button = new FlatButton { Size = new Size(100, 50), BackColor = Color.White, ForeColor = Color.Black, Text = "", Pressed = true };
            var paint = typeof(FlatButton).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance);
            var part = new Rectangle(50, 0, 50, 50);
            Func<Rectangle, Bitmap> draw = clip =>
            {
                var bitmap = new Bitmap(100, 50);
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.SetClip(clip);
                    paint.Invoke(button, new object[] { new PaintEventArgs(g, clip) });
                }
                return bitmap;
            };
            using (Bitmap whole = draw(button.ClientRectangle), repainted = draw(part))
                for (int x = part.Left; x < part.Right; x++)
                    for (int y = part.Top; y < part.Bottom; y++)
                        Assert.Equal(whole.GetPixel(x, y), repainted.GetPixel(x, y));
        }

        [Fact]
        public void EditorFromTheCornerGivesTheEditedTextBack()
        {
            string text = Open(Settings(GazeKeyboardType.Qwerty), (keyboard, window) =>
            {
                keyboard.Text = "ala ma kota";
                App.WhenShown<EditorForm>(dialog =>
                {
                    dwellOn(dialog, "Delete letter", () => dialog.EditedText == "ala ma kot");
                    dwellOn(dialog, "Delete word", () => dialog.EditedText == "ala ma ");
                    dwellOn(dialog, "OK", () => !dialog.Visible);
                });
                LookUntil(new Point(10, 10), () => keyboard.Text == "ala ma ", 9000);
                Assert.Null(App.DialogFailure);
            });
            Assert.Equal("ala ma ", text);
        }

        [Fact]
        public void QwertyTypesByDwellTimeAndByFixation()
        {
            foreach (bool fixation in new[] { false, true })
            {
                var settings = Settings(GazeKeyboardType.Qwerty);
                settings.PreferFixationOverDwellTime = fixation;
                string text = Open(settings, (keyboard, window) =>
                {
                    Assert.IsType(fixation ? typeof(FixationButtonKeyboard) : typeof(DwellTimeButtonKeyboard), keyboard);
                    LookUntil(cell(keys(window), 3, 6, 7, 10), () => keyboard.Text == "k");
                    LookUntil(cell(keys(window), 2, 6, 8, 10), () => keyboard.Text == "ko");
                    LookUntil(cell(keys(window), 2, 6, 4, 10), () => keyboard.Text == "kot");
                    // disabled, the keyboard laid out anew for a narrower window does not act, and acts once
                    // enabled: Backspace ends the bottom row of 1 + 2 + 2 + 2 units
                    keyboard.Enabled = false;
                    window.Width -= 100;
                    window.Refresh();
                    Point backspace = new Point(keys(window).Left + keys(window).Width * 63 / 73, cell(keys(window), 5, 6, 0, 1).Y);
                    LookUntil(backspace, () => keyboard.Text != "kot", 1500);
                    Assert.Equal("kot", keyboard.Text);
                    keyboard.Enabled = true;
                    LookUntil(backspace, () => keyboard.Text == "ko");
                    Cursor.Position = new Point(20, window.Height / 2);
                });
                Assert.Equal("ko", text);
            }
        }

        [Fact]
        public void EveryButtonsLayoutHasAKeyForEachLetter()
        {
            foreach (ButtonsLayoutType type in Enum.GetValues(typeof(ButtonsLayoutType)))
            {
                var letters = ButtonsLayout.GetButtonsLayout(type).Buttons.SelectMany(row => row).OfType<KeyButton>().Select(key => key.Letter).ToList();
                // the supervowel layouts give the vowels through their ◊ key
                string expected = letters.Contains('◊') ? "BCDFGHJKLMNPQRSTVWXZ" : "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                Assert.All(expected, letter => Assert.Contains(letter, letters));
            }
        }

        [Fact]
        public void SuggestionsOfTheChosenSearchMethodAreChosenByGaze()
        {
            var settings = Settings(GazeKeyboardType.Qwerty);
            settings.VocabularySearchMethod = Vocabulary.SearchMethod.BCM;
            string text = Open(settings, (keyboard, window) =>
            {
                keyboard.Text = "a ktr";
                Assert.Equal("komputer", ((ITextEntryWithSuggestions)keyboard).SuggestedWords[0]);
                LookUntil(cell(keys(window), 0, 6, 0, 6), () => keyboard.Text != "a ktr");
                // the cursor after the word's space
                Assert.Equal(keyboard.Text.Length, keyboard.CursorPosition);
            });
            Assert.Equal("a komputer ", text);
        }

        [Fact]
        public void DoubleQwertyTypesTheKeysTheGazePassesThrough()
        {
            string text = Open(Settings(GazeKeyboardType.DoubleQwerty), (keyboard, window) =>
            {
                // the lower of the two keyboards, six rows (suggestions below), passed from the gap above a key to the gap below it
                Rectangle r = keys(window);
                int bandHeight = (int)(r.Height * (1 - 0.1) / 2), bandTop = r.Top + bandHeight + (int)(0.1 * r.Height), y = r.Top + r.Height / 2;
                double rowHeight = bandHeight / 6.5;
                Action<int, int> pass = (row, column) =>
                {
                    // to the gap above the key along the margin and the gaps
                    int x = cell(r, 0, 1, column, 10).X, top = bandTop + (int)(row * 1.1 * rowHeight);
                    look(50, y, 300);
                    look(50, top - 3, 300);
                    look(x, top - 3, 400);
                    for (y = top - 3; y < top + (int)rowHeight + 2; y += 5)
                        look(x, y, 20);
                    y = top + (int)rowHeight + 2;
                    look(x, y, 300);
                };
                pass(2, 7);
                pass(1, 8);
                Assert.Equal("ko", keyboard.Text);
            });
            Assert.Equal("ko", text);
        }

        [Fact]
        public void QuickWritingTypesTheLetterLeftTowardsAndReturnedFrom()
        {
            string text = Open(Settings(GazeKeyboardType.QuickWriting), (keyboard, window) =>
            {
                // n lies at the bottom of the letter ring, a at its top: leaving the centre there puts them into the fields below and above it
                Rectangle r = keys(window);
                Point centre = new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
                int field = (int)(0.7 * r.Height / 2);
                foreach (var letter in new[] { Tuple.Create(field, "n"), Tuple.Create(-field, "na") })
                {
                    look(centre.X, centre.Y, 300);
                    look(centre.X, centre.Y + letter.Item1, 300);
                    LookUntil(centre, () => keyboard.Text == letter.Item2);
                }
            });
            Assert.Equal("na", text);
        }

        [Fact]
        public void TwoStepTypesALetterOfTheGroupChosenFirst()
        {
            string text = Open(Settings(GazeKeyboardType.TwoStep), (keyboard, window) =>
            {
                // the first step's buttons, four in a row under the suggestions; MNOP's centre lies on O in the
                // second step, QRST's on T
                Rectangle r = keys(window);
                int spacing = (int)(r.Height * 0.075), suggestions = (int)(0.3 * r.Height);
                int width = (r.Width - 3 * spacing) / 4, height = (r.Height - suggestions - spacing) / 2;
                // a suggestion, the first of four, chosen before any group
                keyboard.Text = "a kom";
                LookUntil(new Point(r.Left + width / 2, r.Top + (suggestions - spacing) / 2), () => keyboard.Text == "a komputer ");
                LookUntil(new Point(r.Left + 3 * (width + spacing) + width / 2, r.Top + suggestions + height / 2), () => keyboard.Text == "a komputer O");
                LookUntil(new Point(r.Left + width / 2, r.Top + suggestions + height + spacing + height / 2), () => keyboard.Text == "a komputer OT");
            });
            Assert.Equal("a komputer OT", text);
        }
    }

    /// <summary>
    /// Each keyboard type, made as the program makes it and shown by the keyboard manager, types
    /// into a text box by gaze (the mouse pointer, moved by the test). The keyboards read their data
    /// files from the working directory: the build output, where they are copied.
    /// </summary>
    [Collection("Current directory")]
    public class KeyboardTypesTests : TempDirectoryTest
    {
        private readonly TextBox textBox = new TextBox();
        private readonly IEyetracker tracker = KeyboardsTests.ConnectedMouse();
        private readonly int width = Screen.PrimaryScreen.Bounds.Width, height = Screen.PrimaryScreen.Bounds.Height;

        public KeyboardTypesTests()
        {
            RunIn(AppDomain.CurrentDomain.BaseDirectory);
        }

        public override void Dispose()
        {
            foreach (var form in Application.OpenForms.OfType<DrawingForm>().ToList())
                form.Close();
            string message = "";
            tracker.Disconnect(ref message);
            base.Dispose();
        }

        /// <summary>
        /// Unlike KeyboardsTests.Settings: no suggestions (they change the layouts of these keyboards), the
        /// default timer and no smoothing
        /// </summary>
        private GazeTextEntrySettings settings(GazeKeyboardType type)
        {
            var settings = GazeTextEntrySettings.Default;
            settings.KeyboardType = type;
            // no smoothing, so the gaze jumps as the pointer does
            settings.SmoothingFilter = null;
            settings.KeyboardSettings.Eyetracker = tracker;
            settings.KeyboardSettings.DwellTime = TimeSpan.FromMilliseconds(300);
            settings.KeyboardSettings.InitialInactivityTime = TimeSpan.FromMilliseconds(100);
            return settings;
        }

        /// <summary>
        /// Opens the keyboard with the gaze at a point where it does nothing
        /// </summary>
        private IGazeKeyboard open(GazeTextEntrySettings settings, double x = 0.5, double y = 0.5)
        {
            Cursor.Position = at(x, y);
            var keyboard = GazeTextEntrySettings.CreateGazeKeyboard(settings);
            new GazeKeyboardManager(textBox, "Text", keyboard, Screen.PrimaryScreen, false, false, false, false, GazeTextEditorSettings.Default);
            Gui.Pump(300);
            return keyboard;
        }

        /// <summary>
        /// Looks at the point (in fractions of the screen) for the time given
        /// </summary>
        private void look(double x, double y, int miliseconds = 250)
        {
            KeyboardsTests.LookUntil(at(x, y), () => false, miliseconds);
        }

        private void lookUntilTyped(double x, double y, string text)
        {
            KeyboardsTests.LookUntil(at(x, y), () => textBox.Text == text);
            Assert.Equal(text, textBox.Text);
        }

        /// <summary>
        /// The point at the fractions of the screen
        /// </summary>
        private Point at(double x, double y)
        {
            return new Point((int)(x * width), (int)(y * height));
        }

        [Fact]
        public void EyeWriteTypesTheLetterOfTheCornerSequenceAndWithAltItsPolishLetter()
        {
            open(settings(GazeKeyboardType.EyeWrite));
            // "l" is the corners top-left, bottom-left, bottom-right; Accept is below the middle
            look(0.1, 0.1); look(0.1, 0.9); look(0.9, 0.9);
            lookUntilTyped(0.5, 2 / 3.0, "l");
            // Alt (right edge) and the same corners give "ł"
            look(0.875, 0.5, 600);
            look(0.1, 0.1); look(0.1, 0.9); look(0.9, 0.9);
            lookUntilTyped(0.5, 2 / 3.0, "lł");
        }

        [Theory]
        [InlineData(GazeKeyboardType.Molecular)]
        [InlineData(GazeKeyboardType.Blob)]
        public void MolecularKeyboardsTypeTheLetterOfTheMovingDiskLookedAt(GazeKeyboardType type)
        {
            var keyboard = open(settings(type), 0.5, 0.03);
            // the gaze follows the disk of "Q" as it moves
            var regions = (IEnumerable)keyboard.GetType().GetField("buttonRegions", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(keyboard);
            object q = regions.Cast<object>().Single(r => (r.GetType().GetProperty("Button").GetValue(r) as KeyButton)?.Letter == 'Q');
            Gui.PumpUntil(() =>
            {
                var bounds = (System.Drawing.Rectangle)q.GetType().GetProperty("Rectangle").GetValue(q);
                Cursor.Position = new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
                return textBox.Text != "";
            }, 3000);
            Assert.Equal("q", textBox.Text);
        }

        [Fact]
        public void CircleTypesTheZoomedLetterAndLookingOutsideTheRingShrinksItBack()
        {
            var settings = this.settings(GazeKeyboardType.Circle);
            settings.CircleKeyboardAdditionalSettings.SpeedZoomSection = 40;
            open(settings);
            // The ring of radius 3/8 of the height starts with "a" to the right of the centre, then "ą", "b", each
            // 360/35 degrees wide; "a" is looked at 0.48 of the radius out and 3.1 degrees off its middle
            double radius = 0.7 * 0.375 * height, angle = 2 * 2 * Math.PI / 35, halfway = 0.48 * 0.375 * height, side = 3.1 * Math.PI / 180;
            lookUntilTyped(0.5 + halfway * Math.Cos(side) / width, 0.5 + halfway * Math.Sin(side) / height, "a");
            look(0.5, 0.03, 500);
            lookUntilTyped(0.5 + radius * Math.Cos(angle) / width, 0.5 + radius * Math.Sin(angle) / height, "ab");
        }

        [Fact]
        public void CircleWithBackspaceOutsideShowsTheThirdSuggestionOnTheBlankButton()
        {
            var settings = this.settings(GazeKeyboardType.Circle);
            settings.KeyboardSettings.SuggestionsEnabled = true;
            settings.CircleKeyboardAdditionalSettings.BackspaceOutsideOfCircle = true;
            var keyboard = open(settings);
            keyboard.Text = "a ko";
            string third = ((ITextEntryWithSuggestions)keyboard).SuggestedWords[2];
            // the blank button mirrors caps lock on the right, half-way down
            lookUntilTyped(0.8875, 0.5, "a " + third + " ");
        }

        [Fact]
        public void ShortMessagesSendsTheChosenMessageAndKeepsItAmongTheLastMessages()
        {
            var settings = this.settings(GazeKeyboardType.ShortMessages);
            var additional = settings.ShortMessagesKeyboardAdditionalSettings;
            // "Potrzeby" on a second page of the root
            string configuration = Path.Combine(Dir, "messages.cfg");
            File.WriteAllText(configuration, File.ReadAllText(additional.ConfigurationFilePath).Replace("<region position=\"CrossUpper\" description=\"Potrzeby\"", "<region page=\"1\" position=\"CrossUpper\" description=\"Potrzeby\""));
            additional.ConfigurationFilePath = configuration;
            // the messages sent so far, fourteen different ones: four pages of last messages
            string lastMessages = Path.Combine(Dir, "last.txt");
            var sent = File.ReadAllLines(additional.LastMessagesFilePath, Encoding.Unicode).Concat(Enumerable.Range(1, 11).Select(i => "Wiadomość " + i + ".")).ToList();
            File.WriteAllLines(lastMessages, sent, Encoding.Unicode);
            additional.LastMessagesFilePath = lastMessages;
            additional.NumberOfLastMessagesPages = 4;
            // disabled before it is drawn, the keyboard does not turn the page at the lower-right corner
            Cursor.Position = at(0.5, 0.55);
            var keyboard = GazeTextEntrySettings.CreateGazeKeyboard(settings);
            keyboard.Enabled = false;
            new GazeKeyboardManager(textBox, "Text", keyboard, Screen.PrimaryScreen, false, false, false, false, GazeTextEditorSettings.Default);
            look(0.88, 0.88, 600);
            look(0.5, 0.55, 100);
            keyboard.Enabled = true;
            // a click there turns it, to "Potrzeby" alone; cells of a 3 x 3 grid below the message line:
            // "Potrzeby" (up), "Pić" (left), then Send (lower-right corner)
            keyboard.MouseClicked(at(0.88, 0.88));
            look(0.5, 0.28, 600);
            look(0.19, 0.55, 600);
            lookUntilTyped(0.88, 0.88, "Chcę pić.");
            // the messages sent so far and the one sent now
            Assert.Equal(sent.Concat(new[] { "Chcę pić." }), File.ReadAllLines(lastMessages, Encoding.Unicode));
        }
    }

    [Collection("Current directory")]
    public class TextEntryExperimentTests : TempDirectoryTest
    {
        public TextEntryExperimentTests()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vocabulary.voc"), Path.Combine(Dir, "vocabulary.voc"));
            RunIn();
        }

        [Fact]
        public void ExperimentTasksComeFromTheVocabularyAndAreLoggedWithScreenshotsAndGazeData()
        {
            var settings = KeyboardsTests.Settings(GazeKeyboardType.Qwerty, GazeTextEntrySettings.Experiment);
            var experiment = new ExperimentSettings(ExperimentSettings.ExperimentType.WritingPerformance, 2)
            {
                SubjectName = "anna", SaveGazeDataLocally = true, TimeLimit = TimeSpan.FromSeconds(1)
            };
            var words = new Prompter().Vocabulary.Words;
            Assert.All(experiment.Tasks, task => Assert.Equal(3, task.Split(' ').Intersect(words).Count()));

            KeyboardsTests.Open(settings, (keyboard, window) =>
            {
                Assert.Equal(experiment.Tasks[0], window.Controls.OfType<Label>().Single(l => l.Visible).Text);
                keyboard.Text = "x";
                // the first task runs out of time
                Gui.PumpUntil(() => experiment.CurrentTaskIndex == 1, 6000);
                Assert.Equal(experiment.Tasks[1], window.Controls.OfType<Label>().Single(l => l.Visible).Text);
                // the last task done, the window closes
                keyboard.Text = experiment.Tasks[1].ToUpper() + " ";
            }, experiment);

            var log = File.ReadAllLines(Directory.GetFiles(Dir, "GazeKeyboardsExperiment anna *.csv").Single());
            Assert.Contains("#ExperimentType: WritingPerformance", log);
            Assert.Contains(log, line => line.EndsWith("; " + experiment.Tasks[0] + "; x; 1; 0"));
            Assert.Contains(log, line => line.StartsWith("#Zmiana zadania") && line.EndsWith("task indeks: 1"));
            Assert.Contains(log, line => line.EndsWith("; " + experiment.Tasks[1] + "; " + experiment.Tasks[1].ToUpper() + " ; " + (experiment.Tasks[1].Length + 1) + "; 1"));
            Assert.True(Directory.GetFiles(Dir, "GazeKeyboardExperiment anna *.png").Length >= 3);
            Assert.DoesNotContain("## Number of Samples:\t0", File.ReadAllLines(Directory.GetFiles(Dir, "GazeData_anna_*.txt").Single()));
        }

        [Fact]
        public void TheAdjustmentSentenceTypedWithItsPeriodEndsTheExperimentOfASubjectWithASlash()
        {
            var experiment = new ExperimentSettings(ExperimentSettings.ExperimentType.KeyboardParametersAdjustment) { SubjectName = "an/na", SaveGazeDataLocally = true };
            string sentence = experiment.CurrentTaskText;
            KeyboardsTests.Open(KeyboardsTests.Settings(GazeKeyboardType.Qwerty), (keyboard, window) =>
            {
                keyboard.Text = sentence;
                Assert.False(GazeKeyboardManager.Running);
            }, experiment);

            var log = File.ReadAllLines(Directory.GetFiles(Dir, "GazeKeyboardsExperiment an-na *.csv").Single());
            Assert.Contains(log, line => line.EndsWith("; " + sentence + "; " + sentence + "; " + sentence.Length + "; 1"));
            Assert.NotEmpty(Directory.GetFiles(Dir, "GazeKeyboardExperiment an-na *.png"));
            Assert.Single(Directory.GetFiles(Dir, "GazeData_an-na_*.txt"));
        }

        [Fact]
        public void EachTimedTaskGetsItsWholeTimeAndTheCountdownEndsWithTheWindow()
        {
            var experiment = new ExperimentSettings(ExperimentSettings.ExperimentType.WritingPerformance, 2)
            {
                SubjectName = "anna", TimeLimit = TimeSpan.FromSeconds(2), TakeScreenshotsOnTextChanged = false, TakeScreenshotsOnNextTask = false
            };
            ColorProgressBar bar = null;
            KeyboardsTests.Open(KeyboardsTests.Settings(GazeKeyboardType.Qwerty), (keyboard, window) =>
            {
                bar = window.Controls.OfType<ColorProgressBar>().Single();
                // the first task done at once; its time runs out in the 3 s pause before the next task
                keyboard.Text = experiment.Tasks[0];
                Gui.Pump(300);
                Assert.True(GazeKeyboardManager.Running);
                Assert.Equal(1, experiment.CurrentTaskIndex);
                Assert.True(bar.Value > 70);
            }, experiment);
            Gui.Pump(200);
            int value = bar.Value;
            Gui.Pump(500);
            Assert.Equal(value, bar.Value);
        }

        [Fact]
        public void KeyboardStaysLinkedToItsTextBoxThatLostTheFocusAndClosesWithTheGazeDataSaved()
        {
            var experiment = new ExperimentSettings(ExperimentSettings.ExperimentType.KeyboardParametersAdjustment) { SubjectName = "anna", SaveGazeDataLocally = true };
            using (var form = new Form())
            {
                var box = new TextBox();
                form.Controls.Add(box);
                form.Show();
                box.Focus();
                bool lost = false;
                box.LostFocus += (s, e) => lost = true;
                // the keyboard window, shown, takes the focus from the box
                string text = KeyboardsTests.Open(KeyboardsTests.Settings(GazeKeyboardType.Qwerty), (keyboard, window) =>
                {
                    Assert.True(lost);
                    keyboard.Text = "kot";
                }, experiment, target: box);
                Assert.Equal("kot", text);
            }
            Assert.Single(Directory.GetFiles(Dir, "GazeData_anna_*.txt"));
        }
    }
}
