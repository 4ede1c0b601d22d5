using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using BrivaRix.Eyetracking;
using BrivaRix.Eyetracking.GazeTextEntry;
using Xunit;
using Point = System.Drawing.Point;

namespace GazeYouTubePlayer.Tests
{
    /// <summary>
    /// Each keyboard type, made as the program makes it and shown by the keyboard manager, types
    /// into a text box by gaze (the mouse pointer, moved by the test). The keyboards read their data
    /// files from the working directory: the build output, where they are copied.
    /// </summary>
    [Collection("Current directory")]
    public class KeyboardTypesTests : TempDirectoryTest, IDisposable
    {
        private readonly string previousDirectory = Environment.CurrentDirectory;
        private readonly TextBox textBox = new TextBox();
        private readonly int width = Screen.PrimaryScreen.Bounds.Width, height = Screen.PrimaryScreen.Bounds.Height;

        public KeyboardTypesTests()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        }

        public new void Dispose()
        {
            foreach (var form in Application.OpenForms.OfType<DrawingForm>().ToList())
                form.Close();
            Environment.CurrentDirectory = previousDirectory;
            base.Dispose();
        }

        private static GazeTextEntrySettings settings(GazeKeyboardType type)
        {
            var settings = GazeTextEntrySettings.Default;
            settings.KeyboardType = type;
            // as the settings loaded from a profile: no smoothing, so the gaze jumps as the pointer does
            settings.SmoothingFilter = null;
            settings.KeyboardSettings.Eyetracker = new ImitationEyetracker(false, false);
            settings.KeyboardSettings.DwellTime = TimeSpan.FromMilliseconds(300);
            settings.KeyboardSettings.InitialInactivityTime = TimeSpan.FromMilliseconds(100);
            return settings;
        }

        /// <summary>
        /// Opens the keyboard with the gaze at a point where it does nothing
        /// </summary>
        private IGazeKeyboard open(GazeTextEntrySettings settings, double x = 0.5, double y = 0.5)
        {
            Cursor.Position = new Point((int)(x * width), (int)(y * height));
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
            Cursor.Position = new Point((int)(x * width), (int)(y * height));
            Gui.Pump(miliseconds);
        }

        private void lookUntilTyped(double x, double y, string text)
        {
            look(x, y, 0);
            Gui.PumpUntil(() => textBox.Text == text, 3000);
            Assert.Equal(text, textBox.Text);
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
            var settings = KeyboardTypesTests.settings(GazeKeyboardType.Circle);
            settings.CircleKeyboardAdditionalSettings.SpeedZoomSection = 40;
            open(settings);
            // The ring of radius 3/8 of the height starts with "a" to the right of the centre, then "ą", "b"
            double radius = 0.7 * 0.375 * height, angle = 2 * 2 * Math.PI / 35;
            lookUntilTyped(0.5 + radius / width, 0.5, "a");
            look(0.5, 0.03, 500);
            lookUntilTyped(0.5 + radius * Math.Cos(angle) / width, 0.5 + radius * Math.Sin(angle) / height, "ab");
        }

        [Fact]
        public void ShortMessagesSendsTheChosenMessageAndKeepsItAmongTheLastMessages()
        {
            var settings = KeyboardTypesTests.settings(GazeKeyboardType.ShortMessages);
            string lastMessages = Path.Combine(Dir, "last.txt");
            File.Copy(settings.ShortMessagesKeyboardAdditionalSettings.LastMessagesFilePath, lastMessages);
            settings.ShortMessagesKeyboardAdditionalSettings.LastMessagesFilePath = lastMessages;
            open(settings);
            // cells of a 3 x 3 grid below the message line: "Potrzeby" (up), "Pić" (left), then Send (lower-right corner)
            look(0.5, 0.28, 600);
            look(0.19, 0.55, 600);
            lookUntilTyped(0.88, 0.88, "Chcę pić.");
            // the three shipped messages and the one sent
            var messages = File.ReadAllLines(lastMessages, Encoding.Unicode);
            Assert.Equal(4, messages.Length);
            Assert.Equal("Chcę pić.", messages.Last());
        }
    }
}
