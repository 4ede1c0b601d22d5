/*
 * UI tests of the player form. Each test opens the form through Player.Open with a mode number and
 * options, then drives it with key presses, gaze positions from Player.Look, simulated blinks and
 * mouse buttons. Between steps, Gui.Pump and Gui.PumpUntil run the message loop until the expected
 * state arrives or a timeout passes. Player.Playback exposes the playback object, whose
 * GetPlayerState values these tests treat as 1 playing, 2 paused and 0 ended. Private layout
 * fields such as gaze regions are read through Player.Field. Two tests turn on the process-wide
 * Control.CheckForIllegalCrossThreadCalls flag and turn it back off before closing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrivaRix.Eyetracking.GazeTextEntry;
using BrivaRix.Eyetracking.YouTube;
using BrivaRix.Eyetracking.YouTube.UI;
using Xunit;
using Button = System.Windows.Forms.Button;
using Rectangle = System.Drawing.Rectangle;
using Mode = BrivaRix.Eyetracking.YouTube.GazeGestureSettings.LevelCalculatingMode;

namespace GazeYouTubePlayer.Tests
{
    public class PlayerFormsTests : TempDirectoryTest
    {
        [Fact]
        public void PlayerPlaysTheVideoWithItsTitlePagesTheRelatedVideosAndPlaysAClickedOne()
        {
            // Mode 0 with the default options. The test video is 750 s long.
            YouTubeVideoForm form = Player.Open(0);
            PlaybackHandling playback = Player.Playback(form);
            Assert.Equal(750, playback.GetDuration());
            Assert.Equal(Player.FirstTitle, App.Find<Label>(form, "lbVideoTitle").Text);
            // The first and fourth tiles stand for a page; comparing their names before and after
            // paging shows whether the page changed.
            RelatedVideoPanel first = App.Find<RelatedVideoPanel>(form, "relatedVideoPanel1"), fourth = App.Find<RelatedVideoPanel>(form, "relatedVideoPanel4");
            string[] firstPage = { first.VideoName, fourth.VideoName };
            Assert.DoesNotContain(Player.FirstTitle, firstPage);
            Assert.NotNull(first.Image);

            // Down moves to another page, and Up returns to exactly the first page, which the
            // first tile's name confirms.
            App.Find<Button>(form, "btnRelatedVideoDown").PerformClick();
            Assert.DoesNotContain(first.VideoName, firstPage);
            App.Find<Button>(form, "btnRelatedVideoUp").PerformClick();
            Assert.Equal(firstPage[0], first.VideoName);
            App.Find<Button>(form, "btnRelatedVideoDown").PerformClick();
            string[] secondPage = { first.VideoName, fourth.VideoName };

            string chosen = null;
            // Captures the id that the form raises when playback switches to another video.
            form.VideoChanged += (s, e) => chosen = e.VideoId;
            // A tile chosen while "Pause" shows in the title keeps its own title after the temporary text.
            Player.Press(form, Keys.Space);
            Player.Look(form, "relatedVideoPanel4");
            // A real left click from an external process while the gaze rests on the fourth tile
            // of the second page.
            Process.Start("xdotool", "click 1").WaitForExit();
            // Moves the gaze off the tile onto neutral screen space.
            Player.Look(300, 200);
            // Waits until both the new id is raised and playback is playing. The 2.6 s pump then
            // lets the temporary title text give way to the tile's title.
            Gui.PumpUntil(() => chosen != null && playback.GetPlayerState() == 1, 3000);
            Gui.Pump(2600);
            Assert.Equal(secondPage[1], App.Find<Label>(form, "lbVideoTitle").Text);
            Assert.Equal(chosen, form.VideoId);
            Assert.Equal(1, playback.GetPlayerState());
            // Once the new video plays, its own tile is no longer in the refreshed column.
            Assert.DoesNotContain(secondPage[1], new[] { first.VideoName, fourth.VideoName });

            // The refreshed column is the first page of the new video's related list: its first tile, chosen by gaze, plays its own video.
            string firstTile = first.VideoName;
            Player.Look(form, "relatedVideoPanel1");
            // Waits for the title to move away from the video that was just chosen; the expected
            // new title is the tile's name read beforehand.
            Gui.PumpUntil(() => App.Find<Label>(form, "lbVideoTitle").Text != secondPage[1], 3000);
            Player.Look(300, 200);
            Assert.Equal(firstTile, App.Find<Label>(form, "lbVideoTitle").Text);
            Player.Close(form);
        }

        [Fact]
        public void ControlKeysPlayPauseWindSetTheVolumeAndBrightnessPageAndEscCloses()
        {
            // Mode 1. The starting brightness is kept because the Q step below is checked relative
            // to it.
            YouTubeVideoForm form = Player.Open(1);
            PlaybackHandling playback = Player.Playback(form);
            var brightness = new Brightness();
            int brightnessBefore = brightness.GetBrightness();
            string firstTile = App.Find<RelatedVideoPanel>(form, "relatedVideoPanel1").VideoName;

            Player.Press(form, Keys.Space);
            Assert.Equal(2, playback.GetPlayerState());
            // Player.Wound measures how far the action moves playback; one M press winds forward
            // by 74 to 75 s.
            Assert.InRange(Player.Wound(playback, () => Player.Press(form, Keys.M)), 74, 75);
            double time = playback.GetCurrentTime();
            // The progress bar holds hundredths of a second: a time of 75.3 s reads 7530. It may
            // lag the player by up to 0.1 s.
            Assert.InRange(App.Find<QuariLix.Controls.ColorProgressBar>(form, "progressBar").Value / 100.0, time - 0.1, time);
            Player.Press(form, Keys.H);
            Assert.Equal(20, playback.GetVolume());
            Player.Press(form, Keys.Q);
            // Q lowers brightness by 10, clamped at 0: from 5 it goes to 0.
            Assert.Equal(Math.Max(0, brightnessBefore - 10), brightness.GetBrightness());
            // D6 pages the related column, which changes the first tile.
            Player.Press(form, Keys.D6);
            Assert.NotEqual(firstTile, App.Find<RelatedVideoPanel>(form, "relatedVideoPanel1").VideoName);
            Player.Press(form, Keys.Space);
            Assert.Equal(1, playback.GetPlayerState());
            // Playing, then pausing again. After 2.6 s the title shows the video's title rather
            // than the pause text.
            Player.Press(form, Keys.Space);
            Gui.Pump(2600);
            Assert.Equal(Player.FirstTitle, App.Find<Label>(form, "lbVideoTitle").Text);

            Player.Press(form, Keys.Escape);
            // Escape closes the form through the message loop, so the test pumps up to 5 s for
            // disposal.
            Gui.PumpUntil(() => form.IsDisposed, 5000);
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void AVideoWoundPastItsEndEndsAndRewindingItLeavesItPaused()
        {
            YouTubeVideoForm form = Player.Open(0);
            PlaybackHandling playback = Player.Playback(form);
            bool ended = false;
            form.VideoEnded += (s, e) => ended = true;
            // Ten B presses wind past the 750 s end; the form raises VideoEnded and the state
            // becomes 0.
            for (int i = 0; i < 10; i++) Player.Press(form, Keys.B);
            Assert.True(ended);
            Assert.Equal(0, playback.GetPlayerState());

            // Space does not restart an ended video.
            Player.Press(form, Keys.Space);
            Assert.Equal(0, playback.GetPlayerState());
            // Z rewinds from the end into the paused state at 675 = 750 - 75 s, and the progress
            // bar shows 675 × 100 = 67500.
            Player.Press(form, Keys.Z);
            Assert.Equal(2, playback.GetPlayerState());
            Assert.Equal(675, playback.GetCurrentTime(), 1);
            Assert.Equal(67500, App.Find<QuariLix.Controls.ColorProgressBar>(form, "progressBar").Value);
            Player.Close(form);
        }

        [Fact]
        public void DwellTimeButtonsAndTilesActOnThePlayer()
        {
            YouTubeVideoForm form = Player.Open(0);
            PlaybackHandling playback = Player.Playback(form);
            var brightness = new Brightness();
            // Looks at a control until the action happens, looks away and pumps 100 ms, then
            // asserts again, so an action that leaving undoes still fails.
            Action<string, Func<bool>> dwellOn = (control, done) =>
            {
                Player.Look(form, control);
                Gui.PumpUntil(done, 3000);
                Player.Look(300, 200);
                Gui.Pump(100);
                Assert.True(done());
            };

            dwellOn("btnPlayPause", () => playback.GetPlayerState() == 2);
            dwellOn("btnVolumeUp", () => playback.GetVolume() > 10);
            dwellOn("btnFastForward", () => playback.GetCurrentTime() > 70);
            int level = brightness.GetBrightness();
            // Chooses the brightness direction so that a change is possible: down unless the level
            // is already 0.
            dwellOn(level > 0 ? "btnBrightnessDown" : "btnBrightnessUp", () => brightness.GetBrightness() != level);
            string tile = App.Find<RelatedVideoPanel>(form, "relatedVideoPanel2").VideoName;
            dwellOn("relatedVideoPanel2", () => App.Find<Label>(form, "lbVideoTitle").Text == tile);
            string firstTile = App.Find<RelatedVideoPanel>(form, "relatedVideoPanel1").VideoName;
            dwellOn("btnRelatedVideoDown", () => App.Find<RelatedVideoPanel>(form, "relatedVideoPanel1").VideoName != firstTile);
            Player.Close(form);
        }

        [Fact]
        public void FixationOnAButtonActsOnThePlayer()
        {
            YouTubeVideoForm form = Player.Open(1);
            PlaybackHandling playback = Player.Playback(form);
            // Mode 1 acts on fixation. The test expects volume 0 right after the first drop below
            // the starting 10.
            Player.Look(form, "btnPlayPause");
            Gui.PumpUntil(() => playback.GetPlayerState() == 2, 3000);
            Assert.Equal(2, playback.GetPlayerState());
            Player.Look(form, "btnVolumeDown");
            Gui.PumpUntil(() => playback.GetVolume() < 10, 3000);
            Assert.Equal(0, playback.GetVolume());
            Player.Close(form);

            // Buttons on top without the brightness row: the stretched volume buttons stay above the video.
            foreach (int mode in new[] { 0, 1 })
            {
                // With the brightness row hidden and buttons on top, modes 0 and 1 must both keep
                // the volume up button's bottom at or above the browser control's top.
                form = Player.Open(mode, brightnessButtonsVisible: false, buttonsOnTop: true);
                Assert.True(App.Find<Button>(form, "btnVolumeUp").Bottom <= Player.Field<Control>(form, "webBrowser").Top);
                Player.Close(form);
            }
        }

        [Fact]
        public void DwellTimeRegionsActOnceArmedByThePlayPauseButton()
        {
            YouTubeVideoForm form = Player.Open(2);
            PlaybackHandling playback = Player.Playback(form);
            // A private region rectangle read by reflection. The gaze goes 50 px into it
            // horizontally and 5 px from the top of the screen.
            Rectangle volumeUp = Player.Field<Rectangle>(form, "regionVolumeUp");
            Player.Look(volumeUp.X + 50, 5);
            // Before the play/pause button has armed the regions, 700 ms inside one leaves the
            // volume at 10.
            Gui.Pump(700);
            Assert.Equal(10, playback.GetVolume());

            // Dwelling on play/pause pauses the video and arms the regions; after that the same
            // gaze raises the volume.
            Player.Look(form, "btnPlayPause");
            Gui.PumpUntil(() => playback.GetPlayerState() == 2, 3000);
            Player.Look(volumeUp.X + 50, 5);
            Gui.PumpUntil(() => playback.GetVolume() > 10, 3000);
            Assert.True(playback.GetVolume() > 10);
            Player.Close(form);
        }

        [Fact]
        public void EnterAndLeaveRegionActsWhenTheGazePassesThrough()
        {
            YouTubeVideoForm form = Player.Open(3);
            PlaybackHandling playback = Player.Playback(form);
            var brightness = new Brightness();
            // Sets a known starting level, so the result below does not depend on the machine's
            // brightness.
            brightness.SetBrightnessLevel(5);
            Player.Look(form, "btnPlayPause");
            Gui.PumpUntil(() => playback.GetPlayerState() == 2, 3000);
            // The enter-and-leave regions are inactive for their first 5 s.
            Gui.Pump(5000);

            Rectangle brightnessDown = Player.Field<Rectangle>(form, "regionBrightnessDown");
            // Three diagonal gaze points 100 px apart, each held 200 ms, cross the region from
            // outside to outside, relative to (Right - 100, Top). One passage leaves brightness at
            // 40.
            foreach (int step in new[] { -60, 40, 140 })
            {
                Player.Look(brightnessDown.Right - 100 + step, brightnessDown.Top + step);
                Gui.Pump(200);
            }
            Assert.Equal(40, brightness.GetBrightness());
            Player.Close(form);
        }

        [Fact]
        public void BlinkGesturesPauseAndWindByTranslation()
        {
            YouTubeVideoForm form = Player.Open(4);
            PlaybackHandling playback = Player.Playback(form);
            // Cross-thread calls to controls throw, as under a debugger: a blink must not end the gesture analysis.
            Control.CheckForIllegalCrossThreadCalls = true;
            Player.Look(400, 300);
            Gui.Pump(600);

            // Two double blinks frame a 300 px move to the right, and the wind that follows is
            // between 74 and 76 s.
            double wound = Player.Wound(playback, () =>
            {
                Player.DoubleBlink(1);
                Player.Look(700, 300);
                Gui.Pump(300);
                Player.DoubleBlink(1);
                Gui.PumpUntil(() => playback.GetCurrentTime() > 70, 2000);
            });
            Assert.InRange(wound, 74, 76);

            // While mouse button 1 is held, the state reaches paused; after release it reads
            // playing again.
            Player.Mouse("down", 1, 3);
            Gui.PumpUntil(() => playback.GetPlayerState() == 2, 3000);
            Player.Mouse("up", 1, 3);
            Assert.Equal(1, playback.GetPlayerState());
            // Turns the static flag back off so later tests in the process run without it.
            Control.CheckForIllegalCrossThreadCalls = false;
            Player.Close(form);
        }

        [Fact]
        public void BlinkGesturesInThePositionModeWindAndSetTheVolumeToTheGazePosition()
        {
            // Mode 6 in the position mode. A double blink at a quarter of the width, then a move
            // to half, winds to 370 to 380 s of the 750 s video.
            YouTubeVideoForm form = Player.Open(6, levelMode: Mode.FromPosition);
            PlaybackHandling playback = Player.Playback(form);
            Player.Look(form.Width / 4, 300);
            Gui.Pump(600);
            Player.DoubleBlink(1);
            Player.Look(form.Width / 2, 300);
            Gui.Pump(300);
            Player.DoubleBlink(1);
            Gui.PumpUntil(() => playback.GetCurrentTime() > 300, 2000);
            Assert.InRange(playback.GetCurrentTime(), 370, 380);

            // The blinks with argument 3 frame a move to three quarters of the width, which sets
            // the volume to 70 to 80.
            Player.DoubleBlink(3);
            Player.Look(form.Width * 3 / 4, 300);
            Gui.Pump(300);
            Assert.InRange(playback.GetVolume(), 70, 80);
            Player.DoubleBlink(3);
            Player.Close(form);
        }

        [Fact]
        public void OneEyeGesturesWindWhenTheClosedEyeOpensAndTheFormRefusesNoLevelMode()
        {
            // Assert.Throws requires exactly Exception, not a subtype, when mode 7 is opened with
            // no level mode.
            Assert.Throws<Exception>(() => Player.Open(7, levelMode: Mode.NotApplicable));

            YouTubeVideoForm form = Player.Open(7);
            PlaybackHandling playback = Player.Playback(form);
            Control.CheckForIllegalCrossThreadCalls = true;
            Player.Look(400, 300);
            Gui.Pump(600);
            double wound = Player.Wound(playback, () =>
            {
                // Holding button 1 during the 300 px move and releasing after it winds about as
                // far as the blink gesture does.
                Player.Mouse("down", 1);
                Player.Look(700, 300);
                Gui.Pump(300);
                Player.Mouse("up", 1);
                Gui.PumpUntil(() => playback.GetCurrentTime() > 70, 2000);
            });
            Assert.InRange(wound, 74, 76);
            Control.CheckForIllegalCrossThreadCalls = false;
            Player.Close(form);
        }

        [Fact]
        public void SearchButtonOpensTheGazeKeyboardAndTheTypedTextLoadsTheFirstVideoFound()
        {
            YouTubeVideoForm form = Player.Open(0, searchButtonVisible: true);
            // With the search button shown, the fourth related tile is hidden.
            Assert.False(App.Find<RelatedVideoPanel>(form, "relatedVideoPanel4").Visible);
            Player.Look(form, "btnSearch");
            Gui.PumpUntil(() => GazeKeyboardManager.Running, 3000);
            // Single requires that exactly one gaze keyboard window is open.
            Form keyboardWindow = Application.OpenForms.OfType<DrawingForm>().Single();
            // The player's play/pause button does not act on a gaze that rests on the open keyboard's margin above it.
            Player.Look(5, App.Find<Button>(form, "btnPlayPause").PointToScreen(System.Drawing.Point.Empty).Y + 5);
            Gui.Pump(1000);
            Assert.Equal(1, Player.Playback(form).GetPlayerState());
            Player.Look(5, form.Height / 2);

            // Keys go straight to the keyboard window's protected OnKeyDown by reflection, which
            // bypasses focus and the input queue.
            MethodInfo keyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (Keys key in new[] { Keys.P, Keys.I, Keys.A, Keys.N, Keys.O })
            {
                keyDown.Invoke(keyboardWindow, new object[] { new KeyEventArgs(key) });
            }
            // Closing the keyboard submits the typed text. The player then loads the first search
            // result and starts playing it.
            keyboardWindow.Close();
            Gui.PumpUntil(() => !GazeKeyboardManager.Running, 3000);

            Assert.Equal("Lx5Vn0Rk7uB", form.VideoId);
            Assert.Equal("Beginner piano lesson: the C major scale", App.Find<Label>(form, "lbVideoTitle").Text);
            Gui.PumpUntil(() => Player.Playback(form).GetPlayerState() == 1, 2000);
            Assert.Equal(1, Player.Playback(form).GetPlayerState());
            Player.Close(form);
        }

        [Fact]
        public void ExperimentWritesTheActionLogScreenshotsAndLocalGazeDataOnClose()
        {
            RunIn();
            // Experiment settings with local gaze storing on and the current directory as the
            // remote folder, so every output lands where the test looks.
            var experiment = new MovEyeExperimentSettings() { Enabled = true, SubjectName = "Anna", SetBrightnessTo50Percent = true, EnabledLocalGazeDataStoring = true, RemoteGazeDataStoringFolder = "." };
            YouTubeVideoForm form = Player.Open(0, experiment);
            // Opening in experiment mode sets brightness and volume to 50.
            Assert.Equal(50, new Brightness().GetBrightness());
            Assert.Equal(50, Player.Playback(form).GetVolume());
            // Space pauses, then Q and Y step brightness down and up, giving the log rows checked
            // below.
            Player.Press(form, Keys.Space);
            Player.Press(form, Keys.Q);
            Player.Press(form, Keys.Y);
            for (int i = 0; i < 5; i++)
            {
                // Five gaze samples 10 px apart give the gaze data file more than five lines.
                Player.Look(200 + 10 * i, 200);
                Gui.Pump(50);
            }
            Player.Close(form);

            // The action log is the only csv file for the subject. Its first line starts with "#",
            // and its rows are separated by "; ", with the action, a level, Start or End, and the
            // player state.
            string[] log = File.ReadAllLines(Directory.GetFiles(".", "GazeYouTubePlayer Anna *.csv").Single());
            Assert.StartsWith("#", log[0]);
            Assert.Contains(log, row => row.Contains("; Pause; 0; Start; state: 1; "));
            Assert.Contains(log, row => row.Contains("; Pause; 0; End; state: 2; "));
            Assert.Contains(log, row => row.Contains("; BrightnessDown; 4; End; "));
            Assert.Contains(log, row => row.Contains("; BrightnessUp; 5; End; "));
            Assert.Contains(log, row => row.Contains("; Close; 0; Start; "));
            // The pause produces two screenshots.
            Assert.Equal(2, Directory.GetFiles(".", "GazeYouTubePlayer Anna Pause *.png").Length);
            Assert.True(File.ReadAllLines(Directory.GetFiles(".", "GazeYouTubePlayer Anna * gaze data.txt").Single()).Length > 5);
        }
    }
}
