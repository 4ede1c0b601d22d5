/*
 * Extends the disc keyboard with a central accumulation disc. It shows the word being typed and is
 * the point that suggested letters gather around. When suggestions change, matching letter discs
 * jump onto a circle around that disc and shrink to radius 1, and the base keyboard's radius
 * easing then grows them back. The overridden physics adds two accelerations per disc measured
 * from the accumulation disc's center. For that reason defineRegions builds the accumulation
 * region before the base class starts integrating.
 */
using System;
using System.Linq;
using static QuariLix.Collections.Vocabulary;
using System.Drawing;
using BrivaRix.Eyetracking;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    /// <summary>
    /// Adds the accumulation disc's colours to the button keyboard settings; the keyboard
    /// constructor copies them once, so later edits to a settings object do not reach an existing
    /// keyboard.
    /// </summary>
    public class BlobKeyboardSettings : ButtonsKeyboardSettings
    {
        public Color AcumulationLetterColor { get; set; }
        public Color AcumulationBackgroundColor { get; set; }

        public BlobKeyboardSettings()
            : base()
        {
            AcumulationLetterColor = Color.Yellow;
            AcumulationBackgroundColor = Color.Black;
        }

        /// <summary>
        /// Hides the base Default and returns a new instance on every read, so a caller can modify
        /// the result without affecting anyone else's settings.
        /// </summary>
        public new static BlobKeyboardSettings Default
        {
            get
            {
                return new BlobKeyboardSettings();
            }
        }
    }

    public class BlobKeyboard : MolecularKeyboard
    {
        private AccumulationButton accumulationButton;
        private ButtonRegion accumulationButtonRegion;
        /// <summary>
        /// Side length of the accumulation disc's square bounds, set to one fifth of the area
        /// height. It is also the distance from that disc's center at which suggested keys are
        /// placed, and the unit of the three-times zone in buttonsPhysics.
        /// </summary>
        private int accumulationButtonRadii;
        /// <summary>
        /// Index returned by the dwell-time manager for the accumulation region; -1 until it is
        /// registered, after which defineRegions does not add it again.
        /// </summary>
        private int accumulationButtonRegionIndex = -1;

        public BlobKeyboard(GazeKeyboardSettings settings, BlobKeyboardSettings additionalSettings, GazeSmoothingFilter smoothingFilter, SearchMethod searchMethod, LevenshteinSearchingSettings levenshteinSettings, int timerIntervalMiliseconds)
            : base(settings, additionalSettings, smoothingFilter, searchMethod, levenshteinSettings, timerIntervalMiliseconds)
        {
            this.TextProviderName = "Blob Keyboard";
            TextChanged += BlobKeyboard_TextChanged;
            SuggestionsChanged += BlobKeyboard_SuggestionsChanged;

            // Softer contact and stronger damping than MolecularKeyboard's defaults of 1.5 and
            // 1.0; with 1.5 the velocity term of the base physics becomes -3 times the velocity.
            contactForceCoefficient = 1.25;
            springResistance = 1.5;

            // Starts with empty text; the TextChanged handler later fills it with the last word.
            accumulationButton = new AccumulationButton("") { ForeColor = additionalSettings.AcumulationLetterColor, BackColor = additionalSettings.AcumulationBackgroundColor };
        }

        void BlobKeyboard_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Mirrors LastWord onto the accumulation disc on every text change.
            if (accumulationButton != null) accumulationButton.SetText(LastWord);
        }

        /// <summary>
        /// Snaps every non-punctuation key whose letter or alternate letter is among the first
        /// NumberOfSuggestedLetters suggestions onto the accumulation disc's rim, both in the
        /// physics state and in the drawn region.
        /// </summary>
        void BlobKeyboard_SuggestionsChanged(object sender, EventArgs e)
        {
            // Null suggestions give zero letters, so no key moves; matching ignores case because
            // both sides are upper-cased.
            int numberOfCharsToEnlarge = Math.Min((SuggestedLetters == null) ? 0 : SuggestedLetters.Length, Settings.NumberOfSuggestedLetters);
            char[] enlargedChars = new char[numberOfCharsToEnlarge];
            for (int j = 0; j < numberOfCharsToEnlarge; j++)
            {
                enlargedChars[j] = Char.ToUpper(SuggestedLetters[j]);
            }

            for (int i = 0; i < numberOfButtons; i++)
            {
                Button b = buttonRegions[i].Button;
                if (b is KeyButton)
                {
                    if (isInterpuctionButton(b as KeyButton)) continue;

                    var kb = b as KeyButton;
                    var c = Char.ToUpper(kb.Letter);
                    var ac = (kb.AltLetter == null) ? (Char?)null : Char.ToUpper(kb.AltLetter.Value);
                    if (enlargedChars.Contains(c) || (ac != null && enlargedChars.Contains(ac.Value)))
                    {
                        // The direction from the key toward the accumulation center is rescaled to
                        // length accumulationButtonRadii and added to that center, so the key
                        // lands on the far side. Center (400,300), key at (200,300) and R 100 give
                        // (500,300).
                        var vectorThumbAccumulationBtn = accumulationButtonRegion.Shape.Center - buttonRegions[i].Shape.Center;
                        double vectorThumbAccumulationBtnLength = vectorThumbAccumulationBtn.Length;
                        vectorThumbAccumulationBtn *= (float)(1.0 * accumulationButtonRadii / vectorThumbAccumulationBtnLength);
                        int posX = (int)((double)accumulationButtonRegion.Shape.Center.X + vectorThumbAccumulationBtn.X);
                        int posY = (int)((double)accumulationButtonRegion.Shape.Center.Y + vectorThumbAccumulationBtn.Y);

                        // A 1x1 rectangle; integer division makes radii/2 zero, so its corner is
                        // the target point itself.
                        int radii = 1;
                        Rectangle newBounds = new Rectangle(posX - radii / 2, posY - radii / 2, radii, radii);

                        // Position and radius are overwritten but velocities are kept;
                        // calculateRadii then grows the radius back by 10% of the remaining gap
                        // each tick.
                        setPhysicalRegionPosition(i, new Point(posX, posY));
                        actualRadii[i] = 1.0;
                        buttonRegions[i].UpdateRegion(newBounds);
                    }
                }
            }

        }

        protected override void defineRegions()
        {
            if (area.Height > 0 && area.Width > 0)
            {
                // With height 500 this gives 100, and the rectangle is a 100x100 square centered
                // in the area. For an empty area this is skipped and any earlier region stays.
                accumulationButtonRadii = area.Height / 5;
                Rectangle acumButtonRectangle = new Rectangle(area.Left + area.Width / 2 - accumulationButtonRadii/2, area.Top + area.Height / 2 - accumulationButtonRadii / 2, accumulationButtonRadii, accumulationButtonRadii);
                accumulationButtonRegion = new ButtonRegion(accumulationButton, acumButtonRectangle, AdditionalSettings.RoundButtons ? ButtonShape.Ellipse : ButtonShape.Rectangle);
            }

            // Must follow the block above: the base registers regions, starts physics and calls
            // updateRegions, which runs the overridden buttonsPhysics that reads this region's
            // center.
            base.defineRegions();

            // Registered without callbacks, so the manager tracks it as a region but gazing at it
            // types nothing.
            if(regionsManager != null && accumulationButtonRegionIndex < 0)
                accumulationButtonRegionIndex = regionsManager.AddRegion(accumulationButtonRegion.Shape);
        }

        private bool isInterpuctionButton(KeyButton b)
        {
            // Space and the five punctuation keys listed here are exempt from rim snapping and
            // from the attraction term.
            return (b.Letter == ' ' || b.Letter == '.' || b.Letter == '?' || b.Letter == ',' || b.Letter == '!' || b.Letter == ';');
        }

        /// <summary>
        /// Starts from the base acceleration. For velocity equations only (odd i) it adds a push
        /// away from the accumulation center and a distance-dependent pull or push along the line
        /// to it.
        /// </summary>
        protected override double buttonsPhysics(int i, double[] y, double t)
        {
            double value = base.buttonsPhysics(i, y, t);
            if (i % 2 != 0)
            {
                //punkt docelowy lunety
                double lunetaPuncktDocelowyrK = 0.01;

                // Same layout as the base: each disc owns four slots (x, vx, y, vy), so i/4 is the
                // disc and i%4 is 1 for x or 3 for y.
                int type = i / 4;
                int coordinateInt = i % 4;
                Coordinate coordinate;
                switch (coordinateInt)
                {
                    case 1:
                        coordinate = Coordinate.X;
                        break;
                    case 3:
                        coordinate = Coordinate.Y;
                        break;
                    default:
                        throw new Exception("Unrecognized coordinate");
                }
                var xX = y[4 * (type) + 0]; //położenie typu X
                var xY = y[4 * (type) + 2]; //położenie typu Y

                double xCelX = accumulationButtonRegion.Shape.Center.X; //położenie luny X
                double xCelY = accumulationButtonRegion.Shape.Center.Y; //położenie luny Y

                // Distance and direction use the drawn region, which changes only after a tick's
                // substeps. The offset below uses the state y being integrated.
                var vectorBlobTargetZoneBtn = accumulationButtonRegion.Shape.Center - buttonRegions[type].Shape.Center;
                double lengthVectorBlobTargetZoneBtn = vectorBlobTargetZoneBtn.Length;

                // Only discs within cutoffDistance, five average radii, get this term.
                if (lengthVectorBlobTargetZoneBtn <= cutoffDistance)
                {
                    double buttonsDistance = accumulationButtonRadii + actualRadii[type] + buttonsMargin;
                    double angle = Math.Atan2(vectorBlobTargetZoneBtn.Y, vectorBlobTargetZoneBtn.X);
                    double contactForceCoefficientChanged = 1.0;
                    if (lengthVectorBlobTargetZoneBtn < buttonsDistance)
                    {
                        // Closer than contact distance, the factor grows with overlap: contact 130
                        // and distance 100 give 1.25*30 = 37.5.
                        contactForceCoefficientChanged = contactForceCoefficient * Math.Abs(buttonsDistance - lengthVectorBlobTargetZoneBtn);
                    }

                    switch (coordinate)
                    {
                        case Coordinate.X:
                            // Subtracting 0.0001*(center - x) accelerates the disc away from the
                            // accumulation center in proportion to its offset.
                            var e = lunetaPuncktDocelowyrK * lunetaPuncktDocelowyrK * (xCelX - xX);
                            value -= contactForceCoefficientChanged * e;
                            break;
                        case Coordinate.Y:
                            e = lunetaPuncktDocelowyrK * lunetaPuncktDocelowyrK * (xCelY - xY);
                            value -= contactForceCoefficientChanged * e;
                            break;
                    }
                }

                //ssprezenie dysk - cel
                if (buttonRegions[type].Button is KeyButton && lengthVectorBlobTargetZoneBtn != 0 && !isInterpuctionButton(buttonRegions[type].Button as KeyButton))
                {
                    // Discs whose target radius exceeds the average, such as enlarged suggestions,
                    // are pulled in with +0.2 beyond three accumulation sizes and pushed out with
                    // -0.35 inside. Other discs feel nothing outside and -0.75 inside.
                    double sectionVisus = (targetRadii[type] > averagedRadii)
                        ? ((lengthVectorBlobTargetZoneBtn < (accumulationButtonRadii) * 3) ? -0.35 : +0.2)
                        : ((lengthVectorBlobTargetZoneBtn < (accumulationButtonRadii) * 3) ? -0.75 : 0.0);

                    double e;
                    switch (coordinate)
                    {
                        case Coordinate.X:
                            // Dividing the vector by length^1.1 leaves a magnitude of
                            // |s|/length^0.1, which barely falls with distance: about 0.1 at
                            // length 1000 for s=0.2, and about 0.47 at length 100 for s=-0.75.
                            e = sectionVisus * vectorBlobTargetZoneBtn.X / Math.Pow(lengthVectorBlobTargetZoneBtn, 1.1);
                            value += e;
                            break;
                        case Coordinate.Y:
                            e = sectionVisus * vectorBlobTargetZoneBtn.Y / Math.Pow(lengthVectorBlobTargetZoneBtn, 1.1);
                            value += e;
                            break;
                    }
                }
            }
            return value;
        }

        protected override void drawKeyboard(Graphics g)
        {
            base.drawKeyboard(g);

            // Drawn after the base keyboard so the accumulation disc is painted over discs beneath
            // it.
            drawButton(g, accumulationButtonRegion, false, AdditionalSettings.RoundButtons ? ButtonShape.Ellipse : ButtonShape.Rectangle);
        }

        private class AccumulationButton : Button
        {
            public AccumulationButton(string text = null)
                : base(text)
            {
            }

            /// <summary>
            /// Stores the text in Description; called with LastWord on each text change.
            /// </summary>
            public void SetText(string text)
            {
                this.Description = text;
            }
        }
    }
}
