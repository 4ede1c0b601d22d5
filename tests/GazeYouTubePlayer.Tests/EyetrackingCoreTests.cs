/*
 * Tests three eyetracking core pieces on live objects. The imitation tracker follows the real
 * pointer and a held mouse button on a shown form, so that test needs a desktop session. The
 * smoothing filter keeps a separate average for each eye side. The recording device saves only
 * what falls inside a recording and loads back through IdfTxtDocument. Each tracker check waits
 * for its condition with Gui.PumpUntil (2000) before asserting.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BrivaRix.Eyetracking;
using IdfTxtDocument = BrivaRix.Eyetracking.Data.IdfTxtDocument;
using GazeDataColumnNames = BrivaRix.Eyetracking.Data.GazeDataColumnNames;
using Xunit;
using PointF = BrivaRix.Geometry.PointF;

namespace GazeYouTubePlayer.Tests
{
    public class EyetrackingCoreTests
    {
        [Fact]
        public void MouseTrackerFollowsPointerWithOffsetsAndHeldButtonClosesItsEye()
        {
            // The form is placed at the screen's corner and shown first, so the pointer set just
            // below lies over one of the form's own windows, where the held button can be seen.
            using (var form = new Form { StartPosition = FormStartPosition.Manual, Location = System.Drawing.Point.Empty, Size = new System.Drawing.Size(300, 300) })
            {
                form.Show();
                var pointer = form.PointToScreen(new System.Drawing.Point(100, 100));
                Cursor.Position = pointer;
                // Left offset (5, 0) and right offset (0, 7): with the pointer at (x, y) the left
                // eye reads (x+5, y), the right (x, y+7), and the averaged sample stays (x, y).
                var tracker = new ImitationEyetracker(true, false) { LeftEyeOffset = new PointF(5, 0), RightEyeOffset = new PointF(0, 7) };
                EyeDataSample updated = null;
                tracker.AveragedEyeDataUpdated += sample => updated = sample;
                string message = "";
                Assert.True(tracker.Connect(new EyetrackerConnectionSettings(), ref message));
                // Eye data is read only after the first averaged update has arrived.
                Gui.PumpUntil(() => updated != null, 2000);

                Assert.Equal(new PointF(pointer.X + 5, pointer.Y), tracker.LeftEyeData.PositionF);
                Assert.Equal(new PointF(pointer.X, pointer.Y + 7), tracker.RightEyeData.PositionF);
                // The averaged point is the pointer itself, not the mean of the offset eyes, which
                // would be (x+2.5, y+3.5).
                Assert.Equal(new PointF(pointer.X, pointer.Y), updated.PositionF);

                // A real held button over the form: Mono tracks the buttons only over its own windows.
                Player.Mouse("down", 1);
                // While button 1 is held only the left eye is lost; the right stays detected.
                try
                {
                    Gui.PumpUntil(() => !tracker.LeftEyeDetected, 2000);
                    Assert.False(tracker.LeftEyeDetected);
                    Assert.True(tracker.RightEyeDetected);
                }
                finally
                {
                    // The release sits in finally so a failed assertion does not leave the button
                    // held for later tests.
                    Player.Mouse("up", 1);
                }
                Gui.PumpUntil(() => tracker.LeftEyeDetected, 2000);
                Assert.True(tracker.LeftEyeDetected);
                tracker.Disconnect(ref message);
            }
        }

        /// <summary>
        /// Window of 2 samples. Left (0,0) then (10,20) gives (5,10). Filtering (10,20) again still
        /// gives (5,10), not (7.5,15). The right sample starts its own history and comes back as
        /// (100,100). Left (30,40) then averages with (10,20) only, giving (20,30).
        /// </summary>
        [Fact]
        public void SmoothingFilterAveragesEachSampleOncePerEyeSide()
        {
            var filter = new GazeSmoothingFilter(SmoothingType.SimpleMoving, 2);
            var first = new EyeDataSample(new PointF(0, 0), EyeSide.Left);
            var second = new EyeDataSample(new PointF(10, 20), EyeSide.Left);
            filter.Filter(first);
            Assert.Equal(new PointF(5, 10), filter.Filter(second));
            // Another consumer reading the same sample does not count it twice.
            Assert.Equal(new PointF(5, 10), filter.Filter(second));
            Assert.Equal(new PointF(100, 100), filter.Filter(new EyeDataSample(new PointF(100, 100), EyeSide.Right)));
            Assert.Equal(new PointF(20, 30), filter.Filter(new EyeDataSample(new PointF(30, 40), EyeSide.Left)));

            // With SmoothingType.None the window size is ignored and the position comes back
            // unchanged.
            var none = new GazeSmoothingFilter(SmoothingType.None, 10);
            none.Filter(first);
            Assert.Equal(second.PositionF, none.Filter(second));
        }

        [Fact]
        public void RecordingDeviceSavesSamplesWithTheirStimuliToAGazeSheetThatLoadsBack()
        {
            string path = Path.GetTempFileName();
            var device = new SimpleGazeDataRecordingDevice();
            string message = "";
            // This sample is added before BeginDataRecording and is missing from the saved rows
            // asserted below.
            device.AddSample(new EyeDataSample(new PointF(1, 1), EyeSide.Averaged));
            device.BeginDataRecording(ref message);
            foreach (string stimulus in new[] { "video", "search" })
            {
                device.AddStimuli(stimulus, stimulus + ".png");
                Thread.Sleep(2);
                device.AddSample(new EyeDataSample(new PointF(12.5f, 40), EyeSide.Averaged));
                Thread.Sleep(2);
            }
            device.EndDataRecording(ref message);
            Assert.True(device.SaveData(path, "subject", "session", ref message));

            Assert.Contains("## Subject:\tsubject", File.ReadAllLines(path));
            IdfTxtDocument sheet = IdfTxtDocument.Load(path, GazeDataColumnNames.IdfDefault);
            // The file is deleted before the final comparison, so a failing assertion does not
            // leave it behind.
            File.Delete(path);
            // Each row lists position, stimulus name and stimulus file. The relative name
            // "video.png" is written as its full path against the current directory.
            Assert.Equal(new[] { "12.5 40 video " + Path.GetFullPath("video.png"), "12.5 40 search " + Path.GetFullPath("search.png") },
                sheet.Samples.Select(s => string.Join(" ", s.Data.Select(d => d.ToString()))));
        }
    }
}
