using System;
using System.Globalization;
using System.Windows.Forms;

namespace BrivaRix.Eyetracking.YouTube.UI
{
    /// <summary>
    /// Controls the YouTube player of the player page that the form's browser shows, through the page's script
    /// functions (named as the player's own: playVideo, seekTo, getPlayerState...). Player states are YouTube's:
    /// -1 unstarted, 0 ended, 1 playing, 2 paused, 3 buffering, 5 cued. Any thread may call.
    /// </summary>
    public class PlaybackHandling
    {
        private YouTubeVideoForm form;
        private WebBrowser wb;
        private YouTubePlayerPage page;

        public PlaybackHandling(YouTubeVideoForm form, WebBrowser wb)
        {
            this.form = form;
            this.wb = wb;
            // The page's stand-in attaches to the browser now, so that it can load when the form is shown
            // where the browser cannot load the page itself.
            this.page = YouTubePlayerPage.Of(wb);
        }

        /// <summary>
        /// True once the page has loaded and its player has a video
        /// </summary>
        public bool IsWebBrowserReady()
        {
            return Convert.ToBoolean(invokeScript("isPlayerReady"));
        }

        public int GetPlayerState()
        {
            return Convert.ToInt32(invokeScript("getPlayerState"), CultureInfo.InvariantCulture);
        }

        public void PlayVideoAPI()
        {
            invokeScript("playVideo");
        }

        public void PauseVideoAPI()
        {
            invokeScript("pauseVideo");
        }

        /// <summary>
        /// Seconds from the start of the video
        /// </summary>
        public double GetCurrentTime()
        {
            return Convert.ToDouble(invokeScript("getCurrentTime"), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Length of the video in seconds
        /// </summary>
        public double GetDuration()
        {
            return Convert.ToDouble(invokeScript("getDuration"), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Volume from 0 to 100
        /// </summary>
        public int GetVolume()
        {
            return Convert.ToInt32(invokeScript("getVolume"), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Turns the volume up by the step; the player keeps it within 0 to 100
        /// </summary>
        public void VolumeUpAPI(int step)
        {
            invokeScript("setVolume", GetVolume() + step);
        }

        public void VolumeDownAPI(int step)
        {
            invokeScript("setVolume", GetVolume() - step);
        }

        /// <summary>
        /// Moves back by the seconds, at most to the start
        /// </summary>
        public void RewindAPI(double seconds)
        {
            invokeScript("seekTo", Math.Max(0, GetCurrentTime() - seconds));
        }

        /// <summary>
        /// Moves on by the seconds; past the end the video ends
        /// </summary>
        public void FastForwardAPI(double seconds)
        {
            invokeScript("seekTo", GetCurrentTime() + seconds);
        }

        /// <summary>
        /// Loads the video and plays it from the start
        /// </summary>
        public void LoadVideo(string videoId)
        {
            invokeScript("loadVideoById", videoId);
        }

        public void ResizePlayer(int width, int height)
        {
            invokeScript("resizePlayer", width, height);
        }

        /// <summary>
        /// Calls a script function of the page on the form's thread. Where the browser has no document (Mono's
        /// WebBrowser has no engine) the page's stand-in takes the call.
        /// </summary>
        private object invokeScript(string function, params object[] args)
        {
            if (form.InvokeRequired)
            {
                return form.Invoke(new Func<string, object[], object>(invokeScript), function, args);
            }

            if (wb.Document == null)
            {
                return page.InvokeScript(function, args);
            }
            return wb.Document.InvokeScript(function, args);
        }
    }
}
