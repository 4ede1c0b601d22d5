// Stand-in: the player web page (http://www.player-host.example/yt/index.html) with YouTube's embedded IFrame
// player, which the player forms show in a WebBrowser. Mono's WebBrowser has no browser engine and never gets a
// document, so PlaybackHandling hands the page's script calls to this stand-in instead. It keeps a real player
// state with YouTube's codes (-1 unstarted, 0 ended, 1 playing, 2 paused, 3 buffering, 5 cued), moves the time
// on with the clock while playing, takes each video's length from the YouTube Data API (the catalogue of its
// stand-in) and calls the form's ObjectForScripting as the page's script does: VideoLoaded once the page has
// loaded, VideoEnded when a video ends. Nothing is shown or heard.
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;
using Google.Apis.YouTube.v3;

namespace BrivaRix.Eyetracking.YouTube.UI
{
    /// <summary>
    /// The player page of one browser
    /// </summary>
    public class YouTubePlayerPage
    {
        private static readonly ConditionalWeakTable<WebBrowser, YouTubePlayerPage> pages = new ConditionalWeakTable<WebBrowser, YouTubePlayerPage>();

        /// <summary>
        /// Buffering before a loaded video plays
        /// </summary>
        private static readonly TimeSpan bufferingTime = TimeSpan.FromMilliseconds(300);

        private readonly WebBrowser browser;
        private readonly Timer clock = new Timer() { Interval = 200 };
        private bool loaded;
        private string videoId;
        private int state = -1;
        private int volume = 100;
        private double duration;

        /// <summary>
        /// The position at positionTime; while playing, the time since then is added
        /// </summary>
        private double position;
        private DateTime positionTime;

        /// <summary>
        /// The page of the browser; the page loads when the browser's form is shown, if the browser has no document
        /// </summary>
        public static YouTubePlayerPage Of(WebBrowser browser)
        {
            return pages.GetValue(browser, b => new YouTubePlayerPage(b));
        }

        private YouTubePlayerPage(WebBrowser browser)
        {
            this.browser = browser;
            clock.Tick += (s, e) => update();
            Form form = browser.FindForm();
            form.Shown += (s, e) => form.BeginInvoke((Action)load);
            form.FormClosed += (s, e) => clock.Stop();
        }

        private void load()
        {
            if (loaded || browser.Document != null) return;

            loaded = true;
            clock.Start();
            callExternal("VideoLoaded", "");
        }

        /// <summary>
        /// Calls one of the page's script functions; like a browser, gives null while the page has not loaded
        /// and for an unknown function
        /// </summary>
        public object InvokeScript(string function, object[] args)
        {
            if (!loaded) return null;

            update();
            switch (function)
            {
                case "isPlayerReady":
                    return videoId != null;
                case "loadVideoById":
                    loadVideoById((string)args[0]);
                    break;
                case "playVideo":
                    if (state == 2 || state == 5 || state == 0)
                    {
                        moveTo(state == 0 ? 0 : currentTime(), 1);
                    }
                    break;
                case "pauseVideo":
                    if (state == 1 || state == 3)
                    {
                        moveTo(currentTime(), 2);
                    }
                    break;
                case "seekTo":
                    // A paused player stays paused; from any other state it plays from there.
                    moveTo(Math.Max(0, Math.Min(duration, Convert.ToDouble(args[0], CultureInfo.InvariantCulture))), state == 2 ? 2 : 1);
                    update();
                    break;
                case "getPlayerState":
                    return state;
                case "getCurrentTime":
                    return currentTime();
                case "getDuration":
                    return duration;
                case "getVolume":
                    return volume;
                case "setVolume":
                    volume = Math.Max(0, Math.Min(100, Convert.ToInt32(args[0], CultureInfo.InvariantCulture)));
                    break;
            }
            return null;
        }

        private void loadVideoById(string id)
        {
            videoId = id;
            VideosResource.ListRequest request = YouTubeSearch.CreateYouTubeService().Videos.List("contentDetails");
            request.Id = id;
            var videos = request.Execute().Items;
            duration = videos.Count > 0 ? XmlConvert.ToTimeSpan(videos[0].ContentDetails.Duration).TotalSeconds : 0;

            // An unknown video does not start; a known one buffers and then plays.
            moveTo(0, videos.Count > 0 ? 3 : -1);
            positionTime += bufferingTime;
        }

        private void moveTo(double newPosition, int newState)
        {
            position = newPosition;
            positionTime = DateTime.Now;
            state = newState;
        }

        private double currentTime()
        {
            if (state != 1) return position;
            return Math.Min(duration, position + (DateTime.Now - positionTime).TotalSeconds);
        }

        /// <summary>
        /// Buffering turns to playing when its time is over, and playing ends at the end of the video
        /// </summary>
        private void update()
        {
            if (state == 3 && DateTime.Now >= positionTime)
            {
                state = 1;
            }

            if (state == 1 && currentTime() >= duration)
            {
                moveTo(duration, 0);
                callExternal("VideoEnded");
            }
        }

        /// <summary>
        /// Calls a method of the form's object for scripting, as the page's script does through window.external
        /// </summary>
        private void callExternal(string method, params object[] args)
        {
            object external = browser.ObjectForScripting;
            if (external != null)
            {
                external.GetType().InvokeMember(method, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, external, args);
            }
        }
    }
}
