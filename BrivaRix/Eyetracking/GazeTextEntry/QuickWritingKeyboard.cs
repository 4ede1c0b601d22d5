/*
 * Gaze keyboard made of a central circle, a ring of letter petals and an outer ring of
 * punctuation, editing and word-suggestion fields. DrawKeyboard rebuilds the geometry
 * (defineShapes) and then the dwell-time regions (defineRegions) whenever the drawing area
 * changes, and it draws the keyboard on every call. Typing is a round trip. When gaze leaves the
 * inner circle, the petals are filled with letters from Settings.Letters centred on the exit
 * direction. Leaving a petal, or activating an outer field, records a pending choice. The next
 * activation of the inner circle commits all pending choices and clears them.
 */
namespace BrivaRix.Eyetracking.GazeTextEntry
{
    using BrivaRix.Geometry;
    using BrivaRix.Geometry.WindowsForms;
    using static QuariLix.Collections.Vocabulary;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Windows.Forms;
    using PointF = System.Drawing.PointF;
    using Rectangle = System.Drawing.Rectangle;

    /// <summary>
    /// Additional settings for the keyboard.
    /// </summary>
    public class QuickWritingKeyboardSettings
    {
        /// <summary>
        /// Defines the size of the middle circle compared to the fields size.
        /// </summary>
        public float RelativeSizeOfInnerCircle { get; set; }

        /// <summary>
        /// Number of letterfields around the middle region.
        /// </summary>
        public int NumberOfFields { get; set; }

        /// <summary>
        /// How much free space is left between fields.
        /// </summary>
        public float RelativeFieldsSpacing { get; set; }

        /// <summary>
        /// Default does not set this, so it stays false there.
        /// </summary>
        public bool OuterFieldsArePresent { get; set; }

        /// <summary>
        /// Defines the size of the outer region compared to the fields size.
        /// </summary>
        public float RelativeOuterFieldsSize { get; set; }

        /// <summary>
        /// Maximum number of buttons around the keyboard. They are used as a numbers or punctuation chars.
        /// Supported values: 8, and 16.
        /// </summary>
        public int NumberOfOuterFields { get; set; }

        /// <summary>
        /// Each read builds a new instance, so a caller can change the returned settings without
        /// affecting later reads.
        /// </summary>
        public static QuickWritingKeyboardSettings Default
        {
            get
            {
                return new QuickWritingKeyboardSettings()
                {
                    RelativeSizeOfInnerCircle = 0.3f,
                    NumberOfFields = 8,
                    RelativeFieldsSpacing = 0.5f,
                    NumberOfOuterFields = 16,
                    RelativeOuterFieldsSize = 0.15f,
                };
            }
        }

        /// <summary>
        /// Points per arm of a petal (first field) and of an outer field (second field); the arms
        /// are curves, and more points make them smoother. Both are readonly, so every instance
        /// uses 10.
        /// </summary>
        public readonly int NumberOfFieldPointPairs = 10;
        public readonly int NumberOfOuterFieldPointPairs = 10;
    }
    
    /// <summary>
    /// Quick writing keyboard with letters relatively small comparing to window size.
    /// Letters are located in a few fields around the big circle covering part of the window.
    /// </summary>
    public class QuickWritingKeyboard : BaseGazeKeyboardWithSuggestions
    {
        /// <summary>
        /// Passed to the dwell-time manager that defineRegions builds.
        /// </summary>
        protected GazeSmoothingFilter filter = null;
        /// <summary>
        /// Passed to the region manager; the constructor's own documentation ties mouse interaction
        /// to this being non-null.
        /// </summary>
        protected Control container = null;

        /// <summary>
        /// Angle is the field's axis in radians. Shape is the polygon outlined by LeftArm and
        /// RightArm. RegionId stays -1 until defineRegions registers the field.
        /// </summary>
        private class Field
        {
            public double Angle;
            public Polygon Shape;
            public PointF[] LeftArm;
            public PointF[] RightArm;
            public int RegionId = -1;
        }

        private class KeyField : Field
        {
            /// <summary>
            /// Null marks a blank petal; leaving a blank petal chooses nothing.
            /// </summary>
            public char? Letter;
        }

        /// <summary>
        /// Reads its action type, its text transformation and its label from a SpecialButton of the
        /// given type.
        /// </summary>
        private class SpecialField : Field
        {
            private SpecialButton specialButton;

            public SpecialButton.Type ActionType { get { return specialButton.ActionType; } }
            public Func<string, GazeKeyboardState, string> Action { get { return specialButton.Action; } }
            public string Description { get { return specialButton.Description; } }

            public SpecialField(SpecialButton.Type actionType)
            {
                specialButton = new SpecialButton(actionType);
            }
        }

        private class SuggestionField : Field
        {
            /// <summary>
            /// Empty when no suggestion is assigned to the field.
            /// </summary>
            public string Word;
        }

        /// <summary>
        /// Centre of the work area and common origin for the petals, the outer ring, the letter
        /// ring and the centred word.
        /// </summary>
        private PointF center;
        private Ellipse innerCircle;
        /// <summary>
        /// Region id of the inner circle, used to read its state when drawing.
        /// </summary>
        private int innerCircleId;

        private KeyField[] fields;
        private Field[] outerFields;
        private GazeDwellTimeControlsManager regionsManager = null;

        private SuggestionField[] suggestionFields;

        /// <summary>
        /// Index into Settings.Letters of the letter nearest the last exit from the inner circle.
        /// It is drawn highlighted, and a commit does not reset it.
        /// </summary>
        private int? leaveLetterIndex;
        /// <summary>
        /// Pending choices. Petal leaves and outer-field activations set them, and
        /// innerCircleActivation applies and resets them.
        /// </summary>
        private char? choosenLetter;
        private char? choosenOuterLetter;
        private Func<string, GazeKeyboardState, string> choosenSpecialAction;
        private string choosenSuggestion;

        /// <summary>
        /// Last drawing area. It starts empty, so the first non-empty area passed to DrawKeyboard
        /// triggers a rebuild.
        /// </summary>
        private Rectangle area = Rectangle.Empty;
        protected bool isAreaChanged(Rectangle area)
        {
            return !this.area.Equals(area);
        }

        /// <summary>
        /// Index of the last character of Text, which is -1 when Text is empty.
        /// </summary>
        public override int CursorPosition
        {
            get
            {
                return Text.Length - 1;
            }
        }

        public QuickWritingKeyboardSettings AdditionalSettings { get; private set; }

        /// <summary>
        /// Creates the keyboard object.
        /// </summary>
        /// <param name="settings">General keyboard settings.</param>
        /// <param name="filter">Gaze smoothing filter.</param>
        /// <param name="additionalSettings">Additional settings specific for this type of keyboard.</param>
        /// <param name="searchMethod">Prediction method.</param>
        /// <param name="levensteinSearchingSettings">Additional, optional settings for searching with Levenstein method.</param>
        /// <param name="container">The keyboard must be on a container. Click on whatever in the keyboard is not working because this parameter is null.</param>
        public QuickWritingKeyboard(GazeKeyboardSettings settings, GazeSmoothingFilter filter, QuickWritingKeyboardSettings additionalSettings, SearchMethod searchMethod, LevenshteinSearchingSettings levensteinSearchingSettings, Control container)
            : base(settings, searchMethod, levensteinSearchingSettings)
        {
            this.TextProviderName = "QuickWritingEx Keyboard";

            this.filter = filter;
            this.AdditionalSettings = additionalSettings;
            this.container = container;

            this.SuggestionsChanged += QuickWritingKeyboard_SuggestionsChanged;
        }

        /// <summary>
        /// Every suggestion field is blanked before refilling, so when there are fewer suggestions
        /// the remaining fields stay empty. Suggestion i goes to the i-th suggestion field in ring
        /// order. The handler returns early if the shapes have not been built yet.
        /// </summary>
        private void QuickWritingKeyboard_SuggestionsChanged(object sender, EventArgs e)
        {
            if (suggestionFields == null)
            {
                return;
            }

            for (int i = 0; i < suggestionFields.Length; i++)
            {
                suggestionFields[i].Word = "";
            }

            if (suggestionFields != null && Settings.SuggestionsEnabled && SuggestedWords != null)
            {
                for (int i = 0; i < Math.Min(suggestionFields.Length, SuggestedWords.Length); i++)
                {
                    suggestionFields[i].Word = SuggestedWords[i];
                }
            }
        }

        public override bool FullScreenOnly { get { return true; } }

        /// <summary>
        /// The left arm fills the array in order and the right arm fills it from the end. The
        /// outline therefore runs out along one arm from the tip and back along the other, and the
        /// right arm must be at least as long as the left.
        /// </summary>
        private static Polygon createField(PointF[] leftFieldArm, PointF[] rightFieldArm)
        {
            BrivaRix.Geometry.Point[] points = new BrivaRix.Geometry.Point[leftFieldArm.Length + rightFieldArm.Length];
            for (int i = 0; i < leftFieldArm.Length; i++)
            {
                points[i] = toGeometryPoint(leftFieldArm[i]);
                points[points.Length - 1 - i] = toGeometryPoint(rightFieldArm[i]);
            }

            return new Polygon(points);
        }

        private void defineShapes(Rectangle r)
        {
            this.fields = new KeyField[AdditionalSettings.NumberOfFields];
            this.outerFields = new Field[AdditionalSettings.NumberOfOuterFields];
            // New arrays replace the old field objects on each rebuild; those objects are then
            // only reachable from the previous region manager.
            GC.Collect();

            this.center = new PointF(r.Left + r.Width / 2.0f, r.Top + r.Height / 2.0f);

            // Despite the names, these values become the ellipse's full width and height. Default
            // 0.3 gives a circle 0.3 of the work area across, centred on center.
            float innerCircleRadiusX = AdditionalSettings.RelativeSizeOfInnerCircle * r.Width;
            float innerCircleRadiusY = AdditionalSettings.RelativeSizeOfInnerCircle * r.Height;
            float dX = innerCircleRadiusX / 2;
            float dY = innerCircleRadiusY / 2;
            this.innerCircle = new Ellipse((int)(center.X - dX), (int)(center.Y - dY), (int)(innerCircleRadiusX), (int)(innerCircleRadiusY));

            // Petal tips start at RelativeFieldsSpacing of the half size from the centre (a
            // quarter of the width at default 0.5). They extend to at most (1 -
            // RelativeOuterFieldsSize) of the half size, which is where the outer ring begins.
            double angleSpacingX = AdditionalSettings.RelativeFieldsSpacing * r.Width / 2.0f;
            double angleSpacingY = AdditionalSettings.RelativeFieldsSpacing * r.Height / 2.0f;
            float maxDistX = (1 - AdditionalSettings.RelativeOuterFieldsSize) * r.Width / 2.0f;
            float maxDistY = (1 - AdditionalSettings.RelativeOuterFieldsSize) * r.Height / 2.0f;
            for (int i = 0; i < AdditionalSettings.NumberOfFields; i++)
            {
                // Petal angles are measured clockwise from straight up: X uses Sin and Y uses
                // minus Cos on a y-down screen. With 8 fields they are 45 degrees apart.
                double fieldAngle = i * 2.0 * Math.PI / AdditionalSettings.NumberOfFields;

                PointF[] leftFieldArm = new PointF[AdditionalSettings.NumberOfFieldPointPairs];
                PointF[] rightFieldArm = new PointF[AdditionalSettings.NumberOfFieldPointPairs];
                for (int s = 0; s < AdditionalSettings.NumberOfFieldPointPairs; s++)
                {
                    // ratio = (s/P)^2 runs from 0 to 0.81 for P = 10, which packs points near the
                    // tip. The half opening π/(N+1) * ratio^0.25 is 0 at s = 0, so both arms start
                    // at the tip. For N = 8 and s = 9 it is about 0.349 * 0.949 ≈ 0.33 rad.
                    double ratio = (float)s / AdditionalSettings.NumberOfFieldPointPairs;
                    ratio *= ratio;
                    double distX = angleSpacingX + (maxDistX - angleSpacingX) * ratio;
                    double distY = angleSpacingY + (maxDistY - angleSpacingY) * ratio;
                    double angle = Math.PI / (AdditionalSettings.NumberOfFields + 1) * Math.Pow(ratio, 0.25);

                    float leftX = center.X + (float)(distX * Math.Sin(fieldAngle + angle));
                    float leftY = center.Y - (float)(distY * Math.Cos(fieldAngle + angle));

                    float rightX = center.X + (float)(distX * Math.Sin(fieldAngle - angle));
                    float rightY = center.Y - (float)(distY * Math.Cos(fieldAngle - angle));

                    leftFieldArm[s] = new PointF(leftX, leftY);
                    rightFieldArm[s] = new PointF(rightX, rightY);
                }
                fields[i] = new KeyField()
                {
                    Angle = fieldAngle,
                    LeftArm = leftFieldArm,
                    RightArm = rightFieldArm,
                    Shape = createField(leftFieldArm, rightFieldArm),
                };
            }

            var suggestionFields = new List<SuggestionField>();
            for (int i = 0; i < AdditionalSettings.NumberOfOuterFields; i++)
            {
                // Outer angles use Cos for X and Sin for Y, so angle 0 points right and grows
                // clockwise, unlike the petals. The ring runs from maxDist to the edge of the work
                // area.
                double fieldAngle = i * 2.0 * Math.PI / AdditionalSettings.NumberOfOuterFields;
                PointF[] leftFieldArm = new PointF[AdditionalSettings.NumberOfOuterFieldPointPairs];
                PointF[] rightFieldArm = new PointF[AdditionalSettings.NumberOfOuterFieldPointPairs];
                for (int s = 0; s < AdditionalSettings.NumberOfOuterFieldPointPairs; s++)
                {
                    double ratio = (float)s / AdditionalSettings.NumberOfOuterFieldPointPairs;
                    ratio *= ratio;
                    double distX = maxDistX + (r.Width / 2.0f - maxDistX) * ratio;
                    double distY = maxDistY + (r.Height / 2.0f - maxDistY) * ratio;
                    // The smaller exponent 0.15 opens the arms almost fully near the inner end of
                    // the ring.
                    double angle = Math.PI / (AdditionalSettings.NumberOfOuterFields + 1) * Math.Pow(ratio, 0.15);

                    float leftX = center.X + (float)(distX * Math.Cos(fieldAngle + angle));
                    float leftY = center.Y + (float)(distY * Math.Sin(fieldAngle + angle));

                    float rightX = center.X + (float)(distX * Math.Cos(fieldAngle - angle));
                    float rightY = center.Y + (float)(distY * Math.Sin(fieldAngle - angle));

                    leftFieldArm[s] = new PointF(leftX, leftY);
                    rightFieldArm[s] = new PointF(rightX, rightY);
                }

                // Fixed outer keys by index: 0 space (pointing right), 1 '.', 2 ',', 3 '?', 4
                // Backspace, 5 Shift, and 6 the supervowel when Settings.UseSupervowel is set.
                if (i == 0)
                {
                    outerFields[i] = new KeyField()
                    {
                        Letter = ' ',
                        Angle = fieldAngle,
                        LeftArm = leftFieldArm,
                        RightArm = rightFieldArm,
                        Shape = createField(leftFieldArm, rightFieldArm),
                    };
                }

                if (i == 1)
                {
                    outerFields[i] = new KeyField()
                    {
                        Letter = '.',
                        Angle = fieldAngle,
                        LeftArm = leftFieldArm,
                        RightArm = rightFieldArm,
                        Shape = createField(leftFieldArm, rightFieldArm),
                    };
                }
                if (i == 2)
                {
                    outerFields[i] = new KeyField()
                    {
                        Letter = ',',
                        Angle = fieldAngle,
                        LeftArm = leftFieldArm,
                        RightArm = rightFieldArm,
                        Shape = createField(leftFieldArm, rightFieldArm),
                    };
                }
                if (i == 3)
                {
                    outerFields[i] = new KeyField()
                    {
                        Letter = '?',
                        Angle = fieldAngle,
                        LeftArm = leftFieldArm,
                        RightArm = rightFieldArm,
                        Shape = createField(leftFieldArm, rightFieldArm),
                    };
                }
                if (i == 4)
                {
                    outerFields[i] = new SpecialField(SpecialButton.Type.Backspace)
                    {
                        Angle = fieldAngle,
                        LeftArm = leftFieldArm,
                        RightArm = rightFieldArm,
                        Shape = createField(leftFieldArm, rightFieldArm),
                    };
                }
                if (i == 5)
                {
                    outerFields[i] = new SpecialField(SpecialButton.Type.Shift)
                    {
                        Angle = fieldAngle,
                        LeftArm = leftFieldArm,
                        RightArm = rightFieldArm,
                        Shape = createField(leftFieldArm, rightFieldArm),
                    };
                }
                if (Settings.UseSupervowel && i == 6)
                {
                    outerFields[i] = new KeyField()
                    {
                        Letter = '◊',
                        Angle = fieldAngle,
                        LeftArm = leftFieldArm,
                        RightArm = rightFieldArm,
                        Shape = createField(leftFieldArm, rightFieldArm),
                    };
                }

                // Each index not taken by a fixed key becomes a suggestion field. With the default
                // 16 outer fields that leaves 10 suggestion slots, or 9 with the supervowel.
                if (outerFields[i] == null)
                {
                    var suggestionField = new SuggestionField()
                    {
                        Word = "",
                        Angle = fieldAngle,
                        LeftArm = leftFieldArm,
                        RightArm = rightFieldArm,
                        Shape = createField(leftFieldArm, rightFieldArm),
                    };
                    suggestionFields.Add(suggestionField);
                    outerFields[i] = suggestionField;
                }
            }
            this.suggestionFields = suggestionFields.ToArray();
        }

        /// <summary>
        /// Must run after defineShapes, because it registers the shapes built there. The inner
        /// circle is registered first, then the petals, then the outer fields. Each region gets
        /// reaction, activation and return-to-normal callbacks, and its id is stored back on the
        /// field so callbacks and drawing can find it.
        /// </summary>
        private void defineRegions()
        {
            regionsManager = null;
            GC.Collect();

            bool useDebugMode = false;

            regionsManager = new GazeDwellTimeControlsManager(Settings.Eyetracker, filter,
                Settings.DwellTime, Settings.ActivationTime, Settings.EyeSide, Settings.InitialInactivityTime, GazeDwellTimeControlsManager.ManagerControlType.SwitchReactions, container);


            innerCircleId = regionsManager.AddRegion(innerCircle, useDebugMode,
                innerCircleReaction, innerCircleActivation, innerCircleReturnToNormal);

            for (int i = 0; i < AdditionalSettings.NumberOfFields; i++)
            {
                fields[i].RegionId = regionsManager.AddRegion(fields[i].Shape, useDebugMode,
                    fieldReaction, fieldActivation, fieldReturnToNormal);
            }

            for (int i = 0; i < AdditionalSettings.NumberOfOuterFields; i++)
            {
                outerFields[i].RegionId = regionsManager.AddRegion(outerFields[i].Shape, useDebugMode,
                    outerFieldReaction, outerFieldActivation, outerFieldReturnToNormal);
            }
        }

        /// <summary>
        /// Letters are spread evenly clockwise from the top, in the same convention as the petals:
        /// index i of n sits at 2π·i/n.
        /// </summary>
        private double calculateLetterAngle(int letterIndex)
        {
            return 2 * Math.PI * letterIndex / Settings.Letters.Length;
        }

        private int indexOfLetter(char letter)
        {
            // Array.IndexOf returns -1 for a letter not in Settings.Letters.
            return Array.IndexOf<char>(Settings.Letters, letter);
        }

        private double calculateLetterAngle(char letter)
        {
            int index = indexOfLetter(letter);
            return calculateLetterAngle(index);
        }

        private int indexOfClosestLetter(double angle)
        {
            // Rounds to the nearest letter slot, and a result equal to the count wraps to slot 0.
            // For example, with 26 letters an angle of 6.2 gives round(25.65) = 26, which becomes
            // 0.
            int closest = (int)Math.Round(angle / (2 * Math.PI) * Settings.Letters.Length);
            if (closest == Settings.Letters.Length) closest = 0;
            return closest;
        }

        private void changePenColor(Pen pen, Field field, GazeDwellTimeControlsManager.ControlGazeState regionGazeState)
        {
            // The inactive colour overrides everything. In the Normal state, suggestion fields get
            // their own colour, and key fields showing a vowel get the vowel colour when
            // HighlightVowels is set. The inner circle passes a null field.
            if (state.Inactive)
            {
                pen.Color = Settings.InactiveLetterColor;
                return;
            }

            switch (regionGazeState)
            {
                case GazeDwellTimeControlsManager.ControlGazeState.Normal:
                    pen.Color = Settings.DefaultLetterColor;
                    if (field != null && field is SuggestionField)
                    {
                        pen.Color = Settings.SuggestionTextColor;
                    }
                    if (field != null && field is KeyField)
                    {
                        KeyField keyField = field as KeyField;
                        if (Settings.HighlightVowels && keyField.Letter != null && keyField.Letter.HasValue && IsVowel(keyField.Letter.Value))
                        {
                            pen.Color = Settings.VowelLetterColor;
                        }
                    }
                    break;
                case GazeDwellTimeControlsManager.ControlGazeState.Activated:
                    pen.Color = Settings.ActivatedLetterColor;
                    break;
                case GazeDwellTimeControlsManager.ControlGazeState.Reaction:
                    pen.Color = Settings.ReactionLetterColor;
                    break;
            }
        }

        /// <summary>
        /// Uses regionsManager, so DrawKeyboard must have built the regions first. It draws the
        /// typed text, the current word in the centre, the circle, the petals, the outer fields and
        /// the letter ring around the circle edge.
        /// </summary>
        private void drawKeyboard(Graphics g)
        {
            Brush lettersBrush = new SolidBrush(state.Inactive ? Settings.InactiveLetterColor : Settings.DefaultLetterColor);
            Brush vowelBrush = new SolidBrush(state.Inactive ? Settings.InactiveLetterColor : Settings.VowelLetterColor);

            Font textToWriteFont = new Font(FontFamily.GenericSansSerif, 20);
            g.DrawString(this.Text + "_", textToWriteFont, lettersBrush, 100, 30);

            //drawing the selected field letter
            Font selectedLetterFont = new Font(textToWriteFont.FontFamily, 30, FontStyle.Regular);
            // Shows the text from the last space onward, including that space, or the whole text
            // when there is no space.
            int indexFromWhichStartToDrawCharactersToCenter = Text.LastIndexOf(' ');
            if (indexFromWhichStartToDrawCharactersToCenter < 0) indexFromWhichStartToDrawCharactersToCenter = 0;

            string selectedLetterDef = Text.Substring(indexFromWhichStartToDrawCharactersToCenter);
            SizeF selectedLetterDefMesaure = g.MeasureString(selectedLetterDef, selectedLetterFont);
            g.DrawString(selectedLetterDef, selectedLetterFont, lettersBrush, center.X - selectedLetterDefMesaure.Width / 2, center.Y - selectedLetterDefMesaure.Height / 2);



            Font font = new Font(FontFamily.GenericSansSerif, 10);
            Font letterFont = new Font(FontFamily.GenericSansSerif, 30);
            Pen pen = new Pen(Settings.DefaultLetterColor, 2.0f);

            changePenColor(pen, null, regionsManager.GetRegionState(innerCircleId));
            ShapeDrawingHelper.Draw(innerCircle, g, pen, null, null);

            for (int fieldIndex = 0; fieldIndex < fields.Length; fieldIndex++)
            {
                KeyField field = fields[fieldIndex];

                changePenColor(pen, field, regionsManager.GetRegionState(field.RegionId));

                g.DrawCurve(pen, field.LeftArm);
                g.DrawCurve(pen, field.RightArm);

                if (field.Letter.HasValue)
                {
                    string letter = field.Letter.Value.ToString();
                    // Petal letters are shown in upper case while Shift or CapsLock is on.
                    letter = state.Shift || state.CapsLock ? letter.ToUpper() : letter.ToLower();

                    if (letter.Equals(" ")) letter = "Space";

                    SizeF txtSize = g.MeasureString(letter, letterFont);
                    bool isVowelLetter = IsVowel(letter[0]);
                    g.DrawString(letter, letterFont, isVowelLetter ? vowelBrush : lettersBrush, field.Shape.Center.X - txtSize.Width / 2, field.Shape.Center.Y - txtSize.Height / 2);
                }
            }

            for (int index = 0; index < outerFields.Length; index++)
            {
                Field field = outerFields[index];
                changePenColor(pen, field, regionsManager.GetRegionState(outerFields[index].RegionId));

                g.DrawCurve(pen, outerFields[index].LeftArm);
                g.DrawCurve(pen, outerFields[index].RightArm);

                //drawing description of special buttons
                string description = "";
                if (field is KeyField)
                {
                    KeyField keyField = field as KeyField;
                    if (keyField.Letter != null && keyField.Letter.HasValue)
                    {
                        description = keyField.Letter.Value.ToString();
                        description = state.Shift || state.CapsLock ? description.ToUpper() : description.ToLower();
                        if (description.Equals(" ")) description = "Space";
                    }
                }
                
                if (field is SpecialField)
                {
                    description = (field as SpecialField).Description;
                }

                if (field is SuggestionField)
                {
                    description = (field as SuggestionField).Word;
                }

                // Labels move outward by 10% of the field centre's offset from the keyboard
                // centre. For example, an offset of (200, 0) moves the label 20 pixels right.
                SizeF txtSize = g.MeasureString(description, textToWriteFont);
                var brush = new SolidBrush(pen.Color);
                var offset = new PointF(field.Shape.Center.X - center.X, field.Shape.Center.Y - center.Y);
                float percentFromTip = 0.1f;
                offset.X *= percentFromTip;
                offset.Y *= percentFromTip;
                g.DrawString(description, textToWriteFont, brush, field.Shape.Center.X + offset.X - txtSize.Width / 2, field.Shape.Center.Y + offset.Y - txtSize.Height / 2);
            }

            for (int i = 0; i < Settings.Letters.Length; i++)
            {
                double alpha = calculateLetterAngle(i);

                string outputLetter = Settings.Letters[i].ToString();
                SizeF txtSize = g.MeasureString(outputLetter, font);

                // Each letter sits inside the circle edge by 1.5 times its text size, at the same
                // clockwise-from-top angle that exit directions use.
                double letterX = center.X + (innerCircle.Size.Width / 2 - 1.5 * txtSize.Width) * Math.Sin(alpha);
                double letterY = center.Y - (innerCircle.Size.Height / 2 - 1.5 * txtSize.Height) * Math.Cos(alpha);

                var brush = lettersBrush;
                if (leaveLetterIndex.HasValue && i == leaveLetterIndex.Value)
                {
                    brush = new SolidBrush(Settings.ReactionLetterColor);
                }

                g.DrawString(outputLetter, font, brush, (float)letterX - txtSize.Width / 2, (float)letterY - txtSize.Height / 2);
            }
        }

        /// <summary>
        /// Main function that draws keyboard elements onto current window area.
        /// </summary>
        /// <param name="g">Windows Forms graphics object.</param>
        /// <param name="area">Window area for which keyboard should be drawn onto.</param>
        public override void DrawKeyboard(Graphics g, Rectangle area)
        {
            // Shapes and regions are rebuilt only when the area changes, shapes first.
            // KeyboardVisible controls only the drawing.
            if (isAreaChanged(area))
            {
                this.area = area;

                // For example, a 1920x1080 area at the origin gives a work area of (100, 150,
                // 1720, 880). The larger top margin leaves room for the text drawn at y = 30.
                int margin = 100;
                Rectangle workArea = new Rectangle(area.Left + margin, area.Top + 3 * margin / 2, area.Width - 2 * margin, area.Height - 2 * margin);

                defineShapes(workArea);
                defineRegions();
            }

            if (KeyboardVisible)
            {
                drawKeyboard(g);
            }
        }

        /// <summary>
        /// Blanks every petal and drops the pending petal letter; the petals stay empty until gaze
        /// next leaves the inner circle.
        /// </summary>
        private void clearFieldsLetters()
        {
            foreach (var field in fields)
            {
                field.Letter = null;
            }
            choosenLetter = null;
        }

        /// <summary>
        /// Absolute difference, reduced by 2π at most once; it is not folded into [0, π].
        /// </summary>
        private double calculateAngleDifference(double angle1, double angle2)
        {
            double angleDifference = Math.Abs(angle1 - angle2);
            if (angleDifference > 2 * Math.PI) angleDifference = angleDifference - 2 * Math.PI;
            return angleDifference;
        }

        private void setFieldsLetters(double leaveAngle, int letterIndex)
        {

            // The search is seeded with field 0's angle plus 2π so that an exit just below 2π can
            // still pick field 0. For 8 fields and leaveAngle 6.2, the seed difference is 0.083,
            // which no other petal beats; for leaveAngle 1.0, field 1 at 0.785 wins.
            double minAngleDifference = calculateAngleDifference(leaveAngle, fields[0].Angle + (2 * Math.PI));
            int fieldIndex = 0;
            for (int i = 0; i < fields.Length; i++)
            {
                double angleDifference = calculateAngleDifference(leaveAngle, fields[i].Angle);

                if (angleDifference < minAngleDifference)
                {
                    minAngleDifference = angleDifference;
                    fieldIndex = i;
                }
            }

            // Offsets from -N/2 to N/2-1 touch each petal once. The nearest petal gets
            // letterIndex, and the petals clockwise from it get the following letters. For
            // example, with N = 8, fieldIndex 1 and letterIndex 5, offset -4 puts letter 1 on
            // petal 5 and offset 3 puts letter 8 on petal 4. Each index is wrapped only once.
            for (int i = -fields.Length / 2; i < fields.Length / 2; i++)
            {
                int letterToSetIndex = fieldIndex + i;
                if (letterToSetIndex < 0) letterToSetIndex += fields.Length;
                if (letterToSetIndex >= fields.Length) letterToSetIndex -= fields.Length;

                int desiredLetterIndex = letterIndex + i;
                if (desiredLetterIndex < 0) desiredLetterIndex += Settings.Letters.Length;
                if (desiredLetterIndex >= Settings.Letters.Length) desiredLetterIndex -= Settings.Letters.Length;

                fields[letterToSetIndex].Letter = Settings.Letters[desiredLetterIndex];
            }

            // With the supervowel enabled, the top petal always shows it, replacing its assigned
            // letter.
            if (Settings.UseSupervowel)
            {
                fields[0].Letter = '◊';
            }
        }

        /// <summary>
        /// The gaze offset is divided by the circle's width and height so a stretched circle does
        /// not skew the direction. Atan2(x, -y) gives the clockwise angle from up, which is then
        /// shifted into [0, 2π) to match the petal and letter angles.
        /// </summary>
        private void innerCircleReturnToNormal(int regionId, RegionStateChangedEventArgs e)
        {
            float gazeDiffX = e.GazePosition.X - innerCircle.Center.X;
            float gazeDiffY = e.GazePosition.Y - innerCircle.Center.Y;
            float gazeDiffXRelative = gazeDiffX / innerCircle.Width;
            gazeDiffY = gazeDiffY / innerCircle.Height;
            double leaveAngle = Math.Atan2(gazeDiffXRelative, -gazeDiffY);
            if (leaveAngle < 0.0f) leaveAngle += 2 * Math.PI;

            leaveLetterIndex = indexOfClosestLetter(leaveAngle);

            setFieldsLetters(leaveAngle, leaveLetterIndex.Value);
            onRedrawRequired();
        }

        private void fieldReturnToNormal(int regionId, RegionStateChangedEventArgs e)
        {
            // First throws if no petal has this region id. A blank petal leaves any earlier choice
            // in place.
            char? letter = fields.First((KeyField field) => { return field.RegionId == regionId; }).Letter;
            if (letter.HasValue)
            {
                choosenLetter = letter;
            }
            onRedrawRequired();
        }

        /// <summary>
        /// Pending choices apply in order: petal letter, outer letter, special action on Text and
        /// state, then suggestion. Several can apply in one activation. While the keyboard is
        /// disabled nothing happens and the choices are kept.
        /// </summary>
        private void innerCircleActivation(int regionId, RegionStateChangedEventArgs e)
        {
            if (!Enabled) return;

            if (choosenLetter.HasValue)
            {
                addChar(choosenLetter.Value);
            }
            if (choosenOuterLetter.HasValue)
            {
                addChar(choosenOuterLetter.Value);
            }
            if (choosenSpecialAction != null)
            {
                Text = choosenSpecialAction(Text, state);
            }
            if (!String.IsNullOrWhiteSpace(choosenSuggestion))
            {
                useWordSuggestion(choosenSuggestion);
            }
            clearFieldsLetters();
            choosenLetter = null;
            choosenOuterLetter = null;
            choosenSpecialAction = null;
            choosenSuggestion = null;
            onRedrawRequired();
        }

        /// <summary>
        /// Reaction and plain activation callbacks of the circle and petals only request a redraw.
        /// </summary>
        private void innerCircleReaction(int regionId, RegionStateChangedEventArgs e)
        {
            onRedrawRequired();
        }

        private void fieldActivation(int regionId, RegionStateChangedEventArgs e)
        {
            onRedrawRequired();
        }

        private void fieldReaction(int regionId, RegionStateChangedEventArgs e)
        {
            onRedrawRequired();
        }

        /// <summary>
        /// Outer fields choose on activation, while petals choose on leave. Blanking the petals
        /// here drops any pending petal letter, but pending choices of the other kinds remain.
        /// </summary>
        private void outerFieldActivation(int regionId, RegionStateChangedEventArgs e)
        {
            Field thisField = outerFields.First((Field field) =>
            {
                return field.RegionId == regionId;
            });

            if (thisField is KeyField)
            {
                choosenOuterLetter = (thisField as KeyField).Letter;
            }

            if (thisField is SpecialField)
            {
                choosenSpecialAction = (thisField as SpecialField).Action;
            }

            if (thisField is SuggestionField)
            {
                choosenSuggestion = (thisField as SuggestionField).Word;
            }

            clearFieldsLetters();

            onRedrawRequired();
        }

        private void outerFieldReaction(int regionId, RegionStateChangedEventArgs e)
        {
            onRedrawRequired();
        }

        private void outerFieldReturnToNormal(int regionId, RegionStateChangedEventArgs e)
        {
            onRedrawRequired();
        }

        /// <summary>
        /// Mouse clicks have no effect on this keyboard.
        /// </summary>
        public override void MouseClicked(System.Drawing.Point cursorLocation)
        {
        }
    }
}
