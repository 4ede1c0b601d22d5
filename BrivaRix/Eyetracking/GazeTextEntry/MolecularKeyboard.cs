/*
 * Lays out keyboard buttons as discs that move under a damped spring model, integrated
 * numerically, and that resize toward targets driven by letter and word suggestions. defineRegions
 * registers each button with a gaze dwell-time manager, sets up physics from the current button
 * rectangles and starts a timer. Each tick recomputes radii, advances the state by fifty midpoint
 * substeps and rewrites every region as a square around its new position. It then pushes the
 * shapes to the manager and requests a redraw only if the discs moved noticeably. Gaze dwell
 * callbacks and mouse clicks share buttonReaction to type characters, run actions or accept
 * suggestions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static QuariLix.Collections.Vocabulary;

using BrivaRix.Eyetracking;
using System.Drawing;
using System.Windows.Forms;
using BrivaRix.Geometry.WindowsForms;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    public class MolecularKeyboard : BaseButtonsKeyboard
    {
        GazeSmoothingFilter smoothingFilter;
        protected GazeDwellTimeControlsManager regionsManager;
        /// <summary>
        /// Maps each index returned by the dwell-time manager to the button region it tracks;
        /// cleared and refilled by defineRegions.
        /// </summary>
        Dictionary<int, ButtonRegion> _buttonRegions = new Dictionary<int, ButtonRegion>();
        /// <summary>
        /// Fraction of a button's mean half-size used as its starting disc radius.
        /// </summary>
        private const double percentOfOriginalSize = 0.7;
        /// <summary>
        /// Strength of the quadratic wall push and the gap kept from the area edges, doubled at the
        /// top.
        /// </summary>
        private const double boxForce = 1, boxMargin = 30;
        protected const double springStrength = 0.05;
        protected double contactForceCoefficient = 1.5;
        protected double springResistance = 1.0;
        protected double buttonsMargin = 10;
        /// <summary>
        /// Each tick closes 10% of the gap between actualRadii and targetRadii.
        /// </summary>
        private const double changingRadiusRate = 0.1;
        protected double buttonEnlargmentCoefficient = 2;
        protected double buttonShrinkingCoefficient = 0.5;
        private OdeInt odeInt;
        private const OdeInt.IntegrationMethod odeIntMethod = OdeInt.IntegrationMethod.MidPoint;
        /// <summary>
        /// Together with the substep count, one timer tick integrates fifty steps of 0.1.
        /// </summary>
        private double physicsTimeStep = 0.1;
        private int physicsNumberOfSubsteps = 50;
        /// <summary>
        /// Extra rest distance for each pair beyond touching-plus-margin, fixed from the layout
        /// when physics starts.
        /// </summary>
        double[,] springLengths;
        /// <summary>
        /// Pairs farther apart than this ignore each other; set to five average radii.
        /// </summary>
        protected double cutoffDistance;
        protected double[] targetRadii;
        protected double[] actualRadii;
        System.Random random = new Random();
        int timerIntervalMiliseconds;
        Timer timer;

        protected double averagedRadii;
        /// <summary>
        /// Each button's starting radius relative to the mean, used to rebuild targets every tick.
        /// </summary>
        private double[] radiiCoeficient;

        //jak duzo ruch dyskow na ekranie jest przydatny dla uzytkownika
        private const double totalPositionChangeThreshold = 0.1;
        /// <summary>
        /// Integer positions from the previous tick; null until the first comparison.
        /// </summary>
        Point[] previousButtonsPositions;

        public MolecularKeyboard(GazeKeyboardSettings settings, ButtonsKeyboardSettings additionalSettings, GazeSmoothingFilter smoothingFilter, SearchMethod searchMethod, LevenshteinSearchingSettings levenshteinSettings, int timerIntervalMiliseconds)
            : base(settings, additionalSettings, searchMethod, levenshteinSettings)
        {
            this.TextProviderName = "Molecular Keyboard";
            this.smoothingFilter = smoothingFilter;
            this.timerIntervalMiliseconds = timerIntervalMiliseconds;
        }

        /// <summary>
        /// Builds the simulation from the current button rectangles in this order: jitter, radii,
        /// spring rest gaps, initial state, averages, then a new timer. Each stage reads values set
        /// by the one before.
        /// </summary>
        private void initiatePhysics()
        {
            for (int i = 0; i < numberOfButtons; i++)
            {
                var r = buttonRegions[i].Rectangle;
                // Shifts each button horizontally by a random amount in [-10, 10) with the default
                // margin, so the initial state and rest gaps include the jitter.
                r.X += (int)(2.0 * buttonsMargin * (random.NextDouble() - 0.5));
                buttonRegions[i].UpdateRegion(r);
            }

            targetRadii = new double[numberOfButtons];
            actualRadii = new double[numberOfButtons];
            for (int i = 0; i < numberOfButtons; i++)
            {
                // 0.7 times the mean half-extent of the bounding box: a 60x40 button gives
                // 0.7*100/4 = 17.5.
                targetRadii[i] = percentOfOriginalSize * (buttonRegions[i].Shape.AxisAlignedBoundingBox.Width + buttonRegions[i].Shape.AxisAlignedBoundingBox.Height) / 2.0 / 2.0;
                actualRadii[i] = targetRadii[i];
            }

            springLengths = new double[numberOfButtons, numberOfButtons];
            for (int i = 0; i < numberOfButtons; i++)
            {
                for (int j = 0; j < numberOfButtons; j++)
                {
                    double centersDistance = actualRadii[i] + actualRadii[j];
                    // Rest gap is the current center distance minus both radii. Pairs already
                    // closer than the margin get 20 more (with margin 10), so they start pushing
                    // apart; the diagonal entries are never read.
                    springLengths[i, j] = 1.0 * (buttonRegions[i].Shape.Center - buttonRegions[j].Shape.Center).Length - centersDistance;
                    if ((i != j) && (springLengths[i, j] <= buttonsMargin)) springLengths[i, j] += 2 * buttonsMargin;
                }
            }

            //całkowanie
            odeInt = new OdeInt(numberOfButtons * 4, buttonsPhysics, 0.0);
            // Four equations per disc: positions come from the jittered regions, velocities start
            // at zero.
            for (int i = 0; i < numberOfButtons; i++)
            {
                odeInt.State[i * 4 + 0] = buttonRegions[i].Shape.Center.X;
                odeInt.State[i * 4 + 1] = 0.0;
                odeInt.State[i * 4 + 2] = buttonRegions[i].Shape.Center.Y;
                odeInt.State[i * 4 + 3] = 0.0;
            }
            averagedRadii = 0;
            for (int i = 0; i < numberOfButtons; i++)
            {
                averagedRadii += targetRadii[i];
            }
            averagedRadii /= numberOfButtons;

            cutoffDistance = 5.0 * averagedRadii;
            radiiCoeficient = new double[numberOfButtons];
            for (int i = 0; i < numberOfButtons; i++)
            {
                radiiCoeficient[i] = targetRadii[i] / averagedRadii;
            }

            // Disposing the earlier timer keeps repeated defineRegions calls from leaving several
            // timers ticking.
            if (timer != null) timer.Dispose();
            timer = new Timer();
            timer.Interval = timerIntervalMiliseconds;
            timer.Tick += timer_Tick;
            timer.Start();
        }

        /// <summary>
        /// Right-hand side of the system for equation i. Even i (positions) return the matching
        /// velocity. Odd i return an acceleration built from damping, wall pushes and springs
        /// toward nearby discs.
        /// </summary>
        protected virtual double buttonsPhysics(int i, double[] y, double t)
        {
            if (i < 0 || i >= y.Length) throw new Exception("Wrong equation number");
            if (i % 2 == 0) { return y[i + 1]; }

            double force = springStrength;
            //jak duze ruchy ["trzepotanie" dyskami ]
            double resistance = springResistance;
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
            // Damping: with resistance 1.0, a velocity of 5 contributes -10.
            double value = -2.0 * resistance * y[i];
            var xX = y[4 * (type) + 0]; //położenie typu X
            var xY = y[4 * (type) + 2]; //położenie typu Y

            //jak sie zachowuje odbicia krawedzi dysku od ekranu
            switch (coordinate)
            {
                case Coordinate.X:
                    // Penetration into the left margin: Left 0, radius 20, margin 30 and x 40 give
                    // e = -10 and a push of +100 to the right. The other three sides mirror this,
                    // the top using twice the margin.
                    double e = xX - area.Left - actualRadii[type] - boxMargin;
                    if (e < 0.0)
                        value += boxForce * e * e;
                    e = area.Right - xX - actualRadii[type] - boxMargin;
                    if (e < 0.0)
                        value -= boxForce * e * e;
                    break;
                case Coordinate.Y:
                    e = xY - area.Top - actualRadii[type] - 2 * boxMargin;
                    if (e < 0.0)
                        value += boxForce * e * e;
                    e = area.Bottom - xY - actualRadii[type] - boxMargin;
                    if (e < 0.0)
                        value -= boxForce * e * e;
                    break;
            }

            //odchylenia dysków
            for (int j = 0; j < numberOfButtons; j++)
            {
                if (j != type)
                {
                    // Direction and distance come from the drawn region centers, which
                    // updateRegions refreshes only after all substeps; neighbour positions come
                    // from the state y.
                    var vectorOdchylLiter = buttonRegions[j].Shape.Center - buttonRegions[type].Shape.Center;
                    double distance = vectorOdchylLiter.Length;
                    if (distance > cutoffDistance) continue;

                    double buttonsDistance = actualRadii[type] + actualRadii[j] + buttonsMargin;
                    double angle = Math.Atan2(vectorOdchylLiter.Y, vectorOdchylLiter.X);
                    // Rest separation of the two centers: touching distance plus margin plus this
                    // pair's gap from initiatePhysics.
                    double restCentersDistance = springLengths[type, j] + buttonsDistance;
                    double contactForceCoefficientChanged = 1.0;
                    if (distance < buttonsDistance)
                    {
                        // Overlap stiffens the spring: contact distance 50 and distance 40 give
                        // 1.5*10 = 15 times the normal force; otherwise the factor stays 1.
                        contactForceCoefficientChanged = contactForceCoefficient * Math.Abs(buttonsDistance - distance);
                    }
                    switch (coordinate)
                    {
                        case Coordinate.X:
                            // Pulls this disc toward the point r short of its neighbour along the
                            // fixed direction, with stiffness springStrength squared (0.0025).
                            var r = restCentersDistance * Math.Cos(angle);
                            var neighbourPosition = y[4 * j];
                            double e = force * force * (neighbourPosition - xX - r);
                            value += contactForceCoefficientChanged * e;
                            break;
                        case Coordinate.Y:
                            r = restCentersDistance * Math.Sin(angle);
                            neighbourPosition = y[4 * j + 2];
                            e = force * force * (neighbourPosition - xY - r);
                            value += contactForceCoefficientChanged * e;
                            break;
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Truncates the integrated position to integers. It reads odeInt.State afresh each time
        /// because StepForward swaps that array.
        /// </summary>
        protected System.Drawing.Point getRegionPosition(int i)
        {
            int y = (int)odeInt.State[i * 4 + 2];
            int x = (int)odeInt.State[i * 4 + 0];
            return new System.Drawing.Point(x, y);
        }

        /// <summary>
        /// Moves a disc in the physics state without touching its velocity.
        /// </summary>
        protected void setPhysicalRegionPosition(int i, System.Drawing.Point position)
        {
            odeInt.State[i * 4 + 0] = position.X;
            odeInt.State[i * 4 + 2] = position.Y;
        }

        private static double pointsDistance(System.Drawing.Point p1, System.Drawing.Point p2)
        {
            int w = p1.X - p2.X;
            int h = p1.Y - p2.Y;
            return Math.Sqrt(w * w + h * h);
        }

        /// <summary>
        /// Passes the flag to the dwell-time manager and the timer, so disabling stops both gaze
        /// reactions and physics ticks.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                if (regionsManager != null) regionsManager.Enabled = value;
                if (timer != null) timer.Enabled = value;
                base.Enabled = value;
            }
        }

        /// <summary>
        /// True on the first call. Afterwards it is true only if the mean integer displacement per
        /// disc since the last call exceeds 0.1 pixel. With 30 discs, one moving a single pixel
        /// averages 0.033 and does not count; with 5 discs it averages 0.2 and does.
        /// </summary>
        private bool isButtonPositionChanged()
        {
            bool firstTime = false;
            if (previousButtonsPositions == null)
            {
                previousButtonsPositions = new Point[numberOfButtons];
                firstTime = true;
            }

            double totalPositionChange = 0;
            for (int i = 0; i < numberOfButtons; i++)
            {
                var currentButtonPosition = this.getRegionPosition(i);
                if (!firstTime)
                {
                    totalPositionChange += pointsDistance(currentButtonPosition, previousButtonsPositions[i]);
                }
                previousButtonsPositions[i] = currentButtonPosition;
            }
            totalPositionChange /= numberOfButtons;
            return (firstTime || totalPositionChange > totalPositionChangeThreshold);
        }

        /// <summary>
        /// Regions are pushed to the manager every tick, so gaze hit-testing follows the discs even
        /// when movement is too small to trigger a repaint.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            updateRegions();
            foreach (var _buttonRegion in _buttonRegions)
                regionsManager.UpdateRegion(_buttonRegion.Key, _buttonRegion.Value.Shape);
            if (!isButtonPositionChanged()) return;
            onRedrawRequired();
        }

        /// <summary>
        /// Rebuilds target radii from suggestions, then eases actual radii toward them. With
        /// suggestions disabled the targets are left as they are and only the easing runs.
        /// </summary>
        private void calculateRadii()
        {
            if (Settings.SuggestionsEnabled)
            {
                int numberOfCharsToEnlarge = Math.Min((SuggestedLetters == null) ? 0 : SuggestedLetters.Length, Settings.NumberOfSuggestedLetters);
                char[] enlargedChars = new char[numberOfCharsToEnlarge];
                for (int j = 0; j < numberOfCharsToEnlarge; j++)
                {
                    enlargedChars[j] = Char.ToUpper(SuggestedLetters[j]);
                }

                bool isAlternativeLetterEnlarged = false;
                for (int i = 0; i < numberOfButtons; i++)
                {
                    var b = buttonRegions[i].Button;
                    if (b is KeyButton)
                    {
                        var kb = b as KeyButton;

                        #region sizing
                        // Targets restart from the base size on each call, so the multipliers
                        // below never compound across ticks.
                        targetRadii[i] = radiiCoeficient[i] * averagedRadii;
                        var c = Char.ToUpper(kb.Letter);
                        var ac = (kb.AltLetter == null) ? (Char?)null : Char.ToUpper(kb.AltLetter.Value);
                        // A space key right after a typed space shrinks to half. Otherwise a
                        // suggested letter doubles, and a match on both letter and alternate
                        // letter quadruples it.
                        if (Text.Length > 0 && Text.Last() == ' ' && c == ' ')
                        {
                            targetRadii[i] *= buttonShrinkingCoefficient;
                        }
                        else
                        {
                            if (enlargedChars.Contains(c))
                            {
                                targetRadii[i] *= buttonEnlargmentCoefficient;
                            }
                            if (ac != null && enlargedChars.Contains(ac.Value))
                            {
                                targetRadii[i] *= buttonEnlargmentCoefficient;
                                isAlternativeLetterEnlarged = true;
                            }
                        }
                        // Space doubles when there is text and no word suggestions; after a
                        // trailing space this cancels the halving above and gives base size.
                        if ((Text.Length > 0 && c == ' ') && SuggestedWords.Length == 0)
                        {
                            targetRadii[i] *= buttonEnlargmentCoefficient;
                        }
                        #endregion
                    }

                    if (b is SuggestionButton)
                    {
                        if (!String.IsNullOrWhiteSpace(b.Description))
                        {
                            // A suggestion button with a word grows to (2+1)/2 = 1.5 times base;
                            // an empty one shrinks to half.
                            targetRadii[i] = 0.5 * (buttonEnlargmentCoefficient + 1) * radiiCoeficient[i] * averagedRadii;
                        }
                        else
                        {
                            targetRadii[i] = buttonShrinkingCoefficient * radiiCoeficient[i] * averagedRadii;
                        }
                    }
                }

                for (int i = 0; i < numberOfButtons; i++)
                {
                    // Only the first alt button is handled: it returns to base size, doubled if
                    // any alternate letter was enlarged.
                    if (buttonRegions[i].Button == specialButtons.AltButton) //bigger sizing for alt button
                    {
                        targetRadii[i] = radiiCoeficient[i] * averagedRadii;
                        if (isAlternativeLetterEnlarged == false) break;
                        targetRadii[i] *= 2.0;
                        break;
                    }
                }
            }
            for (int i = 0; i < numberOfButtons; i++)
            {
                // Exponential easing: actual 20 and target 40 give 22, then 23.8.
                double buttonTargetRadi = targetRadii[i] - actualRadii[i];
                actualRadii[i] += changingRadiusRate * buttonTargetRadi;
            }
        }


        #region rysowanie i naładowanie button kanpek

        #region rysowanie regionow

        /// <summary>
        /// Does nothing while disabled. Radii are updated first so the substeps use this tick's
        /// sizes. Then each region becomes a square of side 2*(int)radius centered on the truncated
        /// position.
        /// </summary>
        private void updateRegions()
        {
            if (Enabled == false) return;
            calculateRadii();
            for (int i = 0; i < physicsNumberOfSubsteps; i++)
                odeInt.StepForward(OdeInt.IntegrationMethod.MidPoint, ref physicsTimeStep);

            for (int i = 0; i < numberOfButtons; i++)
            {
                var pos = getRegionPosition(i);
                var bounds = new Rectangle(pos.X - (int)actualRadii[i], pos.Y - (int)actualRadii[i], 2 * (int)actualRadii[i], 2 * (int)actualRadii[i]);
                buttonRegions[i].UpdateRegion(bounds);
            }
        }

        #endregion

        #region button events and reaction

        /// <summary>
        /// Skipped while disabled. Otherwise it disposes the previous manager, registers every
        /// button region with the four callbacks, and restarts physics and runs it once.
        /// </summary>
        protected override void defineRegions()
        {
            if (this.Enabled == false) return;

            if (regionsManager != null) regionsManager.Dispose(); //if App freezes - set breakopoint here!
            regionsManager = null;
            System.GC.Collect();
            _buttonRegions.Clear();

            regionsManager = new GazeDwellTimeControlsManager(Settings.Eyetracker, smoothingFilter, Settings.DwellTime, Settings.ActivationTime, Settings.EyeSide, Settings.InitialInactivityTime);
            foreach (var b in buttonRegions)
            {
                // Keys of _buttonRegions are the manager's indices, which the callbacks receive as
                // regionId.
                int regionIndex = regionsManager.AddRegion(b.Shape, false, buttonReaction, buttonActivation, buttonReturnToNormal, buttonActivationProgress);
                _buttonRegions.Add(regionIndex, b);
            }
            initiatePhysics();
            updateRegions();
        }

        #endregion

        #region dopasowanie regionu

        /// <summary>
        /// Only recolours the button; nothing is typed until buttonReaction fires.
        /// </summary>
        private void buttonActivation(int regionId, RegionStateChangedEventArgs e)
        {
            Button b = _buttonRegions[regionId].Button;
            b.ForeColor = Settings.ActivatedLetterColor;
            b.BackColor = Settings.ActivatedRegionBackgroundColor;
            onRedrawRequired();
        }

        /// <summary>
        /// Shared by dwell completion and mouse clicks, and ignored while disabled. Keys type their
        /// letter, or the alternate when Alt is active and one exists. Action buttons replace Text
        /// with their result, and suggestion buttons insert their word.
        /// </summary>
        private void buttonReaction(int regionId, RegionStateChangedEventArgs e)
        {
            if (Enabled == false) return;
            Button b = _buttonRegions[regionId].Button;
            b.ForeColor = Settings.ReactionLetterColor;
            b.BackColor = Settings.ReactionRegionBackgroundColor;

            if (b is KeyButton)
            {
                KeyButton k = b as KeyButton;
                var outputChar = k.Letter;
                if (state.Alt)
                {
                    if (k.AltLetter.HasValue)
                        outputChar = k.AltLetter.Value;
                }
                addChar(outputChar);
            }
            if (b is ActionButton)
            {
                Text = (b as ActionButton).Action(Text, state);
            }
            if (b is SuggestionButton)
            {
                useWordSuggestion((b as SuggestionButton).Word);
            }
            onRedrawRequired();
        }

        /// <summary>
        /// Restores default colours, lets vowels and suggestion buttons override them, and clears
        /// the progress bar.
        /// </summary>
        private void buttonReturnToNormal(int regionId, RegionStateChangedEventArgs e)
        {
            Button b = _buttonRegions[regionId].Button;
            b.ForeColor = Settings.DefaultLetterColor;
            b.BackColor = Settings.DefaultRegionBackgroundColor;

            if (Settings.HighlightVowels && b is KeyButton && BaseGazeKeyboard.IsVowel((b as KeyButton).Letter))
            {
                b.ForeColor = Settings.VowelLetterColor;
                b.BackColor = Settings.DefaultRegionBackgroundColor;
            }

            if (b is SuggestionButton)
            {
                b.ForeColor = Settings.SuggestionTextColor;
                b.BackColor = Settings.SuggestionRegionBackgroundColor;
            }

            b.ProgressBarValue = 0;
            onRedrawRequired();
        }

        /// <summary>
        /// The percentage is stored only when the setting allows it, but a redraw is requested
        /// either way.
        /// </summary>
        private void buttonActivationProgress(int regionId, RegionActivationProgressEventArgs e)
        {
            Button b = _buttonRegions[regionId].Button;
            if (AdditionalSettings.ShowButtonProgressBars) b.ProgressBarValue = e.Percent;
            onRedrawRequired();
        }

        #endregion

        /// <summary>
        /// Runs buttonReaction for every registered region containing the click, passing the
        /// region's center in the event args; overlapping regions each react.
        /// </summary>
        public override void MouseClicked(System.Drawing.Point cursorLocation)
        {
            var brivaRixCursorLoaction = cursorLocation.ToBrivaRixPoint();
            foreach(var br in _buttonRegions)
            {
                var id = br.Key;
                var brgion = br.Value;
                if(brgion.Shape.Contains(brivaRixCursorLoaction))
                {
                    this.buttonReaction(id, new RegionStateChangedEventArgs(id, regionsManager.GetControl(id), cursorLocation, brgion.Shape.Center.ToPoint().ToSystemDrawingPoint()));
                }
            }
        }

        protected enum Coordinate { X, Y }
    }
    #endregion
 	#region ode
    /// <summary>
    /// Fixed-size explicit integrator over a public state vector. StepForward writes into nextState
    /// and swaps the two arrays, so State is a different array after each step.
    /// </summary>
    class OdeInt
    {
        int N;
        public double[] State;
        double[] nextState;
        SystemFunction f;
        double t;
        public enum IntegrationMethod { RK1 = 0, Euler = 1, RK2 = 2, MidPoint = 3, RK4 = 4, RKF45 = 5 };
        public delegate double SystemFunction(int i, double[] y, double t);
        //Parametry algorytmu 45 RUNGE-Kutty 
        const double blad_min = 1E-11, blad_max = 1E-10;

        //Konstruktor
        public OdeInt(int numberOfEquations, SystemFunction systemFunction, double initialTime)
        {
            N = numberOfEquations;
            f = systemFunction;
            t = initialTime;
            State = new double[numberOfEquations];
            nextState = new double[numberOfEquations];

            for (int i = 0; i < N; i++)
            {
                State[i] = 0;
                nextState[i] = 0;
            }
        }

        /// <summary>
        /// The step size is passed by reference because the RKF45 method may double or halve it;
        /// the other methods leave it unchanged.
        /// </summary>
        public void StepForward(IntegrationMethod method, ref double timeStep)
        {
            odeint(method, N, f, State, t, ref timeStep, nextState);
            double[] temp = this.State;
            State = nextState;
            nextState = temp;
        }

        private static void odeint_Euler(int N, SystemFunction f, double[] y, double t, double h, double[] y_nast)
        {
            for (int i = 0; i < N; i++)
            {
                y_nast[i] = y[i] + h * f(i, y, t);
            }
        }

        /// <summary>
        /// Two stages: every derivative at y is computed before any at the half-step point yt,
        /// because each call to f reads the whole vector.
        /// </summary>
        private static void odeint_MidPoint(int N, SystemFunction f, double[] y, double t, double h, double[] y_nast)
        {
            double[] yt = new double[N];

            for (int i = 0; i < N; i++)
            {
                double k1 = h * f(i, y, t);
                yt[i] = y[i] + 0.5 * k1;
            }
            for (int i = 0; i < N; i++)
            {
                double k2 = h * f(i, yt, t + 0.5 * h);
                y_nast[i] = y[i] + k2;
            }
        }

        /// <summary>
        /// Classic four-stage Runge-Kutta, weighting the stage slopes 1, 2, 2, 1 over 6.
        /// </summary>
        private static void odeint_RK4(int N, SystemFunction f, double[] y, double t, double h, double[] y_nast)
        {
            double[] yt = new double[N];

            double[] k1 = new double[N];
            double[] k2 = new double[N];
            double[] k3 = new double[N];
            double[] k4 = new double[N];

            for (int i = 0; i < N; i++)
            {
                k1[i] = h * f(i, y, t);
                yt[i] = y[i] + 0.5 * k1[i];
            }
            for (int i = 0; i < N; i++)
            {
                k2[i] = h * f(i, yt, t + 0.5 * h);
                yt[i] = y[i] + 0.5 * k2[i];
            }
            for (int i = 0; i < N; i++)
            {
                k3[i] = h * f(i, yt, t + 0.5 * h);
                yt[i] = y[i] + k3[i];
            }

            for (int i = 0; i < N; i++)
            {
                k4[i] = h * f(i, yt, t + h);
                y_nast[i] = y[i] + (k1[i] + 2.0 * k2[i] + 2.0 * k3[i] + k4[i]) / 6.0;
            }
        }

        /// <summary>
        /// Repeats the six stages and compares the two estimates y4 and y_nast by their summed
        /// absolute difference. Below blad_min the step doubles and above blad_max it halves. The
        /// loop ends only when the error lies between the two bounds, and the final h goes back to
        /// the caller.
        /// </summary>
        private static void odeint_RKF45(int N, SystemFunction f, double[] y, double t, ref double h, double[] y_nast)
        {
            double[] yt = new double[N];
            double[] y4 = new double[N];
            double[] k1 = new double[N];
            double[] k2 = new double[N];
            double[] k3 = new double[N];
            double[] k4 = new double[N];
            double[] k5 = new double[N];
            double[] k6 = new double[N];

            double blad; //blad odcinka calkowania
            do
            {
                for (int i = 0; i < N; i++)
                {
                    k1[i] = h * f(i, y, t);
                    yt[i] = y[i] + 0.25 * k1[i];
                }
                for (int i = 0; i < N; i++)
                {
                    k2[i] = h * f(i, yt, t + 0.25 * h);
                    yt[i] = y[i] + 0.09375 * k1[i] + 0.28125 * k2[i];
                }
                for (int i = 0; i < N; i++)
                {
                    k3[i] = h * f(i, yt, t + 0.375 * h);
                    yt[i] = y[i] + 0.8793809740555303 * k1[i] + -3.277196176604461 * k2[i] + 3.3208921256258535 * k3[i];
                }
                for (int i = 0; i < N; i++)
                {
                    k4[i] = h * f(i, yt, t + 0.9230769230769231 * h);
                    yt[i] = y[i] + 2.0324074074074074 * k1[i] + -8.0 * k2[i] + 7.173489278752436 * k3[i] + -0.20589668615984405 * k4[i];
                }
                for (int i = 0; i < N; i++)
                {
                    k5[i] = h * f(i, yt, t + h);
                    y4[i] = y[i] + 0.11574074074074074 * k1[i] + 0.5489278752436647 * k3[i] + 0.5353313840155945 * k4[i] + -0.2 * k5[i];
                    yt[i] = y[i] + -0.2962962962962963 * k1[i] + 2.0 * k2[i] + -1.3816764132553607 * k3[i] + 0.4529727095516569 * k4[i] + -0.275 * k5[i];
                }
                blad = 0;
                for (int i = 0; i < N; i++)
                {
                    k6[i] = h * f(i, yt, t + 0.5 * h);
                    y_nast[i] = y[i] + 0.11851851851851852 * k1[i] + 0.5189863547758284 * k3[i] + 0.5061314903420167 * k4[i] + -0.18 * k5[i] + 0.03636363636363636 * k6[i];
                    blad = blad + Math.Abs(y_nast[i] - y4[i]);
                }

                //modyfikacja kroku
                if (blad < blad_min) h = h * 2.0;
                if (blad > blad_max) h = h / 2.0;
            }

            while ((blad < blad_min) || (blad > blad_max));
        }

        //Funkcja odeint. Do wyboru jest 6 algorytmow calkowania: IntegrationMethod.RK1 i IntegrationMethod.Euler to metoda Eulera. 
        private static void odeint(IntegrationMethod algorytm, int n, SystemFunction f, double[] y, double t, ref double h, double[] y_nast)
        {
            // RK1 and Euler share one routine, RK2 and MidPoint another; any unlisted value
            // throws.
            switch (algorytm)
            {
                case IntegrationMethod.RK1:
                case IntegrationMethod.Euler:
                    odeint_Euler(n, f, y, t, h, y_nast);
                    break;
                case IntegrationMethod.RK2:
                case IntegrationMethod.MidPoint:
                    odeint_MidPoint(n, f, y, t, h, y_nast);
                    break;

                case IntegrationMethod.RK4:
                    odeint_RK4(n, f, y, t, h, y_nast);
                    break;

                case IntegrationMethod.RKF45:
                    odeint_RKF45(n, f, y, t, ref h, y_nast);
                    break;

                default:
                    throw new Exception("Nierozpoznany algorytm");
            }
        }
    }
    #endregion
}
