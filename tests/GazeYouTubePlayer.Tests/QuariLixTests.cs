/*
 * Unit tests for helper types: a capped history stack, text helpers that treat ◊ as a wildcard for
 * vowels, a value that holds either a number or text, color and font text converters, a settings
 * manager that saves and loads in binary or XML, and painting by a rounded-rectangle extension and
 * two progress bar controls. The painting tests render a control through paint and check single
 * pixels. Colors are compared through ToArgb, because Color equality also compares names.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuariLix;
using QuariLix.Collections;
using QuariLix.Controls;
using QuariLix.Settings;
using Xunit;

namespace GazeYouTubePlayer.Tests
{
    public class QuariLixTests : TempDirectoryTest
    {
        [Fact]
        public void HistoryKeepsNewestFirstWithinCapacity()
        {
            // Capacity 3 with duplicates avoided, so pushing an existing value moves it to the
            // front. Trace: a; b a; c b a; b c a; d b c.
            var history = new History<string>(3, avoidDuplicates: true);
            foreach (var page in new[] { "a", "b", "c", "b", "d" })
                history.Push(page);
            // the older "b" moved up, then "a" fell out
            Assert.Equal(new[] { "d", "b", "c" }, history.Values);
            // Pop removes and returns the newest value; Peek returns the next one without removing
            // it.
            Assert.Equal("d", history.Pop());
            Assert.Equal("b", history.Peek());
            history.Clear();
            // After Clear, Values is null rather than an empty array, and Pop throws
            // EmptyHistoryException.
            Assert.Null(history.Values);
            Assert.Throws<EmptyHistoryException>(() => history.Pop());
        }

        [Fact]
        public void TextHelperHandlesSupervowelsWordsAndSentences()
        {
            // Each vowel becomes ◊. A ◊ matches any vowel but no consonant, so "k◊◊" does not
            // equal "kot".
            Assert.Equal("k◊t◊", TextHelper.TransformToSuperVowelWord("kota"));
            Assert.True("kotek".StartsWithUsingSupervowel("k◊t"));
            Assert.True("młotek".ContainsUsingSupervowel("◊t◊k"));
            Assert.False("kot".EqualsUsingSupervowel("k◊◊"));
            // "kit" to "kotek" takes i→o plus two inserted letters, a distance of 3. An empty side
            // gives the other side's length.
            Assert.Equal(3, TextHelper.CalculateLevenshteinDistance("kit", "kotek"));
            Assert.Equal(0, TextHelper.CalculateLevenshteinDistanceUsingSupervowel("k◊t", "kot"));
            Assert.Equal(3, TextHelper.CalculateLevenshteinDistance("", "kot"));
            Assert.Equal(3, TextHelper.CalculateLevenshteinDistanceUsingSupervowel("kot", ""));
            Assert.True("kot".ContainsUsingSupervowel(""));
            // One category per spelling: capital first letter only, all capitals, all lower case,
            // and mixed.
            Assert.Equal("OnlyFirstUpper UpperCase LowerCase NotRegular", string.Join(" ", new[] { "Ala", "ALA", "ala", "aLa" }.Select(w => w.DetectCapitalisation())));
            Assert.Equal("kota", "Ala ma kota.".GetLastWord());
            // Drops the trailing space, the period and the last word with the space before it.
            Assert.Equal("Ala ma", "Ala ma kota. ".RemoveLastWord());
            Assert.Equal("Ty?", "Ala ma kota. Ty?".GetLastSentence());
            // A double space does not count as an extra word.
            Assert.Equal(3, "a  b c".CountWords());
        }

        [Fact]
        public void StringDoubleHoldsNumbersOrText()
        {
            // Parsed with the invariant culture and printed with the Polish culture, which uses a
            // comma as the decimal separator.
            var number = new StringDouble("14.5", CultureInfo.InvariantCulture);
            StringDouble text = "abc";
            Assert.True(number.HasDoubleValue);
            Assert.Equal("14,5", number.ToString(new CultureInfo("pl-PL")));
            Assert.False(text.HasDoubleValue);
            Assert.True(double.IsNaN(text.ToDouble()));
            Assert.Equal(29, (number + number).ToDouble());
            // + with a text operand joins the text forms. - with text throws, and / by a number
            // divides: 14.5 / 2 = 7.25.
            Assert.Equal("abc14.5", (text + number).ToString());
            Assert.Equal(7.25, (number / 2).ToDouble());
            Assert.Throws<OperationProhibitedForNonDoubleValueException>(() => number - text);
        }

        [Fact]
        public void ColorConvertersReadTheirTextFormats()
        {
            var color = new ColorValueConverter();
            // The format is A;R;G;B. Text that does not parse, such as "red", gives Color.Black
            // rather than an exception.
            Assert.Equal("128;255;0;0", color.ConvertValueToString(Color.FromArgb(128, 255, 0, 0), null));
            Assert.Equal(Color.FromArgb(128, 255, 0, 0).ToArgb(), ((Color)color.ConvertValueFromString("128;255;0;0", null)).ToArgb());
            Assert.Equal(Color.Black, color.ConvertValueFromString("red", null));
            var colors = new ColorArrayValueConverter();
            // An array joins its colors with ':'. Blue reads 255;0;0;255 and Lime reads
            // 255;0;255;0.
            Assert.Equal("255;0;0;255:255;0;255;0", colors.ConvertValueToString(new[] { Color.Blue, Color.Lime }, null));
            var color2 = new ColorValueConverter2();
            // ColorValueConverter2 is checked only by a round trip, not by its text format.
            Assert.Equal(Color.Red.ToArgb(), ((Color)color2.ConvertValueFromString(color2.ConvertValueToString(Color.Red, null), null)).ToArgb());
        }

        /// <summary>
        /// Members of several kinds for the round trip: colors and a font that need converters, an
        /// enum, a double, and a property. Callback is marked NonSerialized, and the test checks no
        /// value for it.
        /// </summary>
        public class PanelSettings
        {
            public Color Back = Color.White;
            public Color[] Keys = { Color.Red };
            public Font Font = new Font(FontFamily.GenericSansSerif, 10);
            public TickStyle Ticks = TickStyle.None;
            public double Speed = 1.5;
            public string Title { get; set; } = "";
            [NonSerialized]
            public Func<int> Callback = () => 1;
        }

        [Theory]
        [InlineData(StoringMethod.Binary)]
        [InlineData(StoringMethod.Xml)]
        public void SettingsManagerSavesAndLoadsAllMembers(StoringMethod storingMethod)
        {
            // Converters for Color, Color[] and Font; the enum, double and string members are
            // stored without one.
            var converters = new ISettingsValueConverter[] { new ColorValueConverter(), new ColorArrayValueConverter(), new FontValueConverter() };
            var saved = new PanelSettings
            {
                Back = Color.FromArgb(10, 20, 30, 40),
                Keys = new[] { Color.Blue, Color.Lime },
                Font = new Font(FontFamily.GenericMonospace, 14),
                Ticks = TickStyle.Both,
                Speed = 0.1,
                Title = "Zażółć",
            };
            string path = Path.Combine(Dir, "Panel.cfg");
            new SettingsManager<PanelSettings>(saved, storingMethod, path, converters, false, CultureInfo.InvariantCulture).Save();

            var loaded = SettingsManager<PanelSettings>.Load(storingMethod, path, converters, false, true, CultureInfo.InvariantCulture).GetSettingsObject();
            Assert.Equal(saved.Back.ToArgb(), loaded.Back.ToArgb());
            Assert.Equal(new[] { Color.Blue.ToArgb(), Color.Lime.ToArgb() }, Array.ConvertAll(loaded.Keys, c => c.ToArgb()));
            Assert.Equal(saved.Font.Name, loaded.Font.Name);
            Assert.Equal(14, loaded.Font.Size);
            Assert.Equal(TickStyle.Both, loaded.Ticks);
            Assert.Equal(0.1, loaded.Speed);
            // Non-ASCII letters must survive both storing methods.
            Assert.Equal("Zażółć", loaded.Title);
        }

        /// <summary>
        /// The control's image as its own Paint gives it
        /// </summary>
        static Bitmap paint(Control control)
        {
            // A bitmap the control's size, filled by DrawToBitmap; the caller disposes it.
            var bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
            return bitmap;
        }

        [Fact]
        public void RoundedRectangleRoundsOnlyTheChosenCorners()
        {
            using (var form = new Form())
            {
                var panel = new Panel { Bounds = new Rectangle(0, 0, 100, 100), BackColor = Color.White };
                form.Controls.Add(panel);
                // Fills x 10..90 and y 10..70 with a radius of 20, rounding only the top left and
                // bottom right. Pixels one inside those corners stay white, while the square
                // top-right and bottom-left corners are red.
                panel.Paint += (s, e) => e.Graphics.FillRoundedRectangle(Brushes.Red, 10, 10, 80, 60, 20, RectangleCorners.TopLeft | RectangleCorners.BottomRight);
                using (var bitmap = paint(panel))
                {
                    Func<int, int, bool> red = (x, y) => bitmap.GetPixel(x, y).ToArgb() == Color.Red.ToArgb();
                    Assert.True(red(50, 40));
                    Assert.False(red(11, 11));
                    Assert.True(red(88, 11));
                    Assert.True(red(11, 68));
                    Assert.False(red(88, 68));
                }
            }
        }

        [Fact]
        public void ProgressBarsPaintTheirValue()
        {
            using (var form = new Form())
            {
                // Both gradient ends are red, so every filled pixel is exactly red: value 50 fills
                // (10, 10) but not (80, 10).
                var bar = new ColorProgressBar { Bounds = new Rectangle(0, 0, 100, 23), TickStyle = TickStyle.None, Smooth = true, ColorBegin = Color.Red, ColorEnd = Color.Red };
                var circle = new CircularProgressBar { Bounds = new Rectangle(0, 30, 100, 100), BarColor = Color.Blue };
                form.Controls.Add(bar);
                form.Controls.Add(circle);
                bar.Value = 50;
                circle.Value = 25;
                using (var image = paint(bar))
                {
                    Assert.Equal(Color.Red.ToArgb(), image.GetPixel(10, 10).ToArgb());
                    Assert.NotEqual(Color.Red.ToArgb(), image.GetPixel(80, 10).ToArgb());
                }
                // a quarter of the ring, clockwise from 12 o'clock
                using (var image = paint(circle))
                {
                    // At 25 the ring covers the quarter clockwise from 12 o'clock: the top-right
                    // point is blue, and the top-left and bottom-right points are not.
                    Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(74, 26).ToArgb());
                    Assert.NotEqual(Color.Blue.ToArgb(), image.GetPixel(26, 26).ToArgb());
                    Assert.NotEqual(Color.Blue.ToArgb(), image.GetPixel(74, 74).ToArgb());
                }
                // a raised Minimum takes the value with it, and an empty range draws no ring
                circle.Value = 10;
                // The value 10 is below the new minimum of 30.
                circle.Minimum = 30;
                using (var image = paint(circle))
                    Assert.NotEqual(Color.Blue.ToArgb(), image.GetPixel(26, 26).ToArgb());
                circle.Minimum = 0;
                circle.Maximum = 0;
                using (var image = paint(circle))
                    Assert.NotEqual(Color.Blue.ToArgb(), image.GetPixel(26, 26).ToArgb());
                // no tick frequency, no ticks
                bar.TickFrequency = 0;
                // The filled area is still plain red at (10, 10) with TickFrequency 0.
                using (var image = paint(bar))
                    Assert.Equal(Color.Red.ToArgb(), image.GetPixel(10, 10).ToArgb());
            }
        }
    }
}
