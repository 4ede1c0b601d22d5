/*
 * Tests for the three gaze region managers, driven by a TestEyetracker whose gaze the test moves
 * and by pumping the WinForms loop so the managers' timers can read it. The dwell tests check the
 * order of activation, reaction and return-to-normal events, the progress values, and that a
 * region marked repeating keeps reacting while the gaze stays. One test suspends a control's
 * region from a worker thread and resumes it from the UI thread. Other tests cover the
 * enter-and-leave pass rules and fixation detection inside and outside a region.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BrivaRix.Eyetracking;
using BrivaRix.Eyetracking.GazeRuntimeAnalysis;
using BrivaRix.Geometry;
using Xunit;
using State = BrivaRix.Eyetracking.GazeDwellTimeControlsManager.ControlGazeState;

namespace GazeYouTubePlayer.Tests
{
    public class RegionManagersTests
    {
        private static TimeSpan ms(int miliseconds) { return TimeSpan.FromMilliseconds(miliseconds); }

        [Fact]
        public void DwellActivatesProgressesReactsOnceAndReturnsToNormalOnLeave()
        {
            // The tracker's update event accepts no handlers, so the manager only sees the gaze
            // when it reads the tracker on its own timer as the loop is pumped.
            var et = new TestEyetracker { Gaze = new PointF(50, 50) };
            var events = new List<string>();
            var progress = new List<double>();
            using (var manager = new GazeDwellTimeControlsManager(et, null, ms(200), ms(50), EyeSide.Averaged, TimeSpan.Zero))
            {
                // The false here is true in the repeating test; the handlers come in the order
                // reaction, activation, normal, progress.
                int id = manager.AddRegion(new Rectangle(0, 0, 100, 100), false,
                    (i, e) => events.Add("reaction"), (i, e) => events.Add("activation"), (i, e) => events.Add("normal " + e.GazePosition), (i, e) => progress.Add(e.Percent));
                Gui.PumpUntil(() => events.Contains("reaction"), 2000);
                Gui.Pump(300);
                Assert.Equal(State.Reaction, manager.GetRegionState(id));

                et.Gaze = new PointF(500, 500);
                Gui.PumpUntil(() => events.Count == 3, 2000);
                // The normal handler receives the gaze position at the moment of leaving, which is
                // the point just set.
                Assert.Equal(new[] { "activation", "reaction", "normal {X=500,Y=500}" }, events);
                Assert.Equal(State.Normal, manager.GetRegionState(id));
                // Progress is reported several times as a fraction, starting below 1 and ending at
                // exactly 1 when the reaction fires.
                Assert.True(progress.Count > 1 && progress[0] < 1);
                Assert.Equal(1, progress.Last());
            }
        }

        [Fact]
        public void RepeatingDwellFiresAgainWhileTheGazeStays()
        {
            var et = new TestEyetracker { Gaze = new PointF(50, 50) };
            int reactions = 0;
            using (var manager = new GazeDwellTimeControlsManager(et, null, ms(100), TimeSpan.Zero, EyeSide.Averaged, TimeSpan.Zero))
            {
                manager.AddRegion(new Rectangle(0, 0, 100, 100), true, (i, e) => reactions++);
                // With a 100 ms dwell and no other delay, three reactions need roughly 300 ms of
                // unbroken gaze, well inside the timeout.
                Gui.PumpUntil(() => reactions >= 3, 3000);
                Assert.True(reactions >= 3);
            }
        }

        [Fact]
        public void SuspendedControlRegionIgnoresTheGazeUntilResumed()
        {
            using (var form = new Form { StartPosition = FormStartPosition.Manual, Location = System.Drawing.Point.Empty, Size = new System.Drawing.Size(300, 200) })
            {
                var button = new Button { Bounds = new System.Drawing.Rectangle(20, 20, 100, 50) };
                form.Controls.Add(button);
                form.Show();
                // The gaze is in screen coordinates, so the button's client point (50, 25), its
                // centre, is converted to the screen.
                var onButton = button.PointToScreen(new System.Drawing.Point(50, 25));
                var et = new TestEyetracker { Gaze = new PointF(onButton.X, onButton.Y) };
                int reactions = 0;
                using (var manager = new GazeDwellTimeControlsManager(et, null, ms(100), TimeSpan.Zero, EyeSide.Averaged, TimeSpan.Zero))
                {
                    manager.AddRegion(button, null, true, (i, e) => reactions++, null, null, null);
                    // From a worker thread, as the gestures form does
                    Task.Run(() => manager.SuspendRegionGazeInteraction(button, true)).Wait();
                    // 400 ms is four dwell times of 100 ms, so a repeating region still reading
                    // the gaze would have reacted several times by now.
                    Gui.Pump(400);
                    Assert.Equal(0, reactions);
                    Assert.False(button.Visible);

                    manager.ResumeRegionGazeInteraction(button, true);
                    Gui.PumpUntil(() => reactions > 0, 2000);
                    Assert.True(reactions > 0);
                    Assert.True(button.Visible);
                }
            }
        }

        [Fact]
        public void EnterAndLeaveFiresOnlyForAQuickStraightPass()
        {
            var et = new TestEyetracker();
            var passes = new List<RegionStateChangedEventArgs>();
            var settings = new GazeEnterAndLeaveSettings { MaximalTimeThreshold = ms(500) };
            using (var manager = new GazeEnterAndLeaveControlManager(et, null, EyeSide.Averaged, TimeSpan.Zero, settings))
            {
                manager.AddRegion(new Rectangle(100, 100, 100, 100), (i, e) => passes.Add(e));
                // Each look holds the gaze at x for the given time on the horizontal line y = 150,
                // which crosses the region from x = 100 to x = 200.
                Action<float, int> look = (x, miliseconds) => { et.Gaze = new PointF(x, 150); Gui.Pump(miliseconds); };
                // Left of the region, 100 ms inside, then right of it: a straight pass well under
                // the 500 ms limit.
                look(50, 200); look(150, 100); look(250, 200);
                Assert.Single(passes);

                // turned back, then too slow
                look(50, 200); look(150, 100); look(50, 200);
                // 900 ms inside is over the 500 ms MaximalTimeThreshold, so leaving on the far
                // side adds no pass.
                look(150, 900); look(250, 200);
                Assert.Single(passes);
            }
        }

        [Fact]
        public void FixationInsideRegionReactsOnceAndReturnsToNormalOnAFixationElsewhere()
        {
            var et = new TestEyetracker { Gaze = new PointF(50, 50) };
            var events = new List<string>();
            // A fixation needs at least 3 samples spread no more than 20 px in each axis; the
            // repeated identical gaze has zero spread.
            var settings = new GazeEventsRuntimeAnalysisSettings { PDM_MinimalFixationNumberOfSamples = 3, PDM_MaximalDispersionX = 20, PDM_MaximalDispersionY = 20 };
            using (var manager = new GazeFixationControlsManager(et, settings, EyeSide.Averaged, 20, TimeSpan.Zero))
            {
                manager.AddRegion(new System.Drawing.Rectangle(0, 0, 100, 100), (i, e) => events.Add("reaction"), (i, e) => events.Add("normal"));
                Gui.Pump(400);
                // Only one reaction while the gaze stays fixed, so a lasting fixation is not
                // reported again.
                Assert.Equal(new[] { "reaction" }, events);

                et.Gaze = new PointF(500, 500);
                // Moving to (500, 500) forms a new fixation outside the region, which brings the
                // region back to normal.
                Gui.PumpUntil(() => events.Count == 2, 2000);
                Assert.Equal(new[] { "reaction", "normal" }, events);
            }
        }
    }
}
