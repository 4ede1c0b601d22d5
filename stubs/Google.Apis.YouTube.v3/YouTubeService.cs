// Stand-in: the YouTube Data API v3 client library (package Google.Apis.YouTube.v3, not served here) together
// with YouTube's servers, which cannot be reached. It keeps the library's shapes with only the members that the
// player calls, and answers from the catalogue of videos in YouTubeCatalogue.txt beside it: a keyword search
// looks in titles and descriptions, related videos are the other videos ranked by the words they share, and a
// video's details are looked up by its id. Thumbnails are one placeholder picture, given as a local file URI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Google.Apis.Services;
using Google.Apis.YouTube.v3.Data;

namespace Google.Apis.YouTube.v3
{
    /// <summary>
    /// The YouTube Data API service
    /// </summary>
    public class YouTubeService
    {
        public YouTubeService(BaseClientService.Initializer initializer)
        {
            Search = new SearchResource();
            Videos = new VideosResource();
        }

        public SearchResource Search { get; private set; }

        public VideosResource Videos { get; private set; }
    }

    /// <summary>
    /// The "search" resource
    /// </summary>
    public class SearchResource
    {
        public ListRequest List(string part)
        {
            return new ListRequest(part);
        }

        public class ListRequest
        {
            /// <summary>
            /// The parts of each item to return, comma-separated, e.g. "snippet,contentDetails"
            /// </summary>
            private readonly string part;

            internal ListRequest(string part)
            {
                this.part = part;
            }

            /// <summary>The keywords</summary>
            public string Q { get; set; }

            /// <summary>When set, the videos related to this one are returned instead</summary>
            public string RelatedToVideoId { get; set; }

            /// <summary>The kinds of results, e.g. "video"</summary>
            public string Type { get; set; }

            /// <summary>At most this many results</summary>
            public long? MaxResults { get; set; }

            public SearchListResponse Execute()
            {
                IEnumerable<CatalogueVideo> found;
                if (RelatedToVideoId != null)
                {
                    CatalogueVideo video = Catalogue.Find(RelatedToVideoId);
                    HashSet<string> words = video != null ? video.Words : new HashSet<string>();
                    found = Catalogue.Videos.Where(v => v != video).OrderByDescending(v => v.Words.Count(words.Contains));
                }
                else
                {
                    HashSet<string> words = Catalogue.GetWords(Q);
                    found = Catalogue.Videos.Where(v => v.Words.Overlaps(words)).OrderByDescending(v => v.Words.Count(words.Contains));
                }

                return new SearchListResponse()
                {
                    Items = found.Take((int)MaxResults.Value).Select(v => v.ToSearchResult(part)).ToList()
                };
            }
        }
    }

    /// <summary>
    /// The "videos" resource
    /// </summary>
    public class VideosResource
    {
        public ListRequest List(string part)
        {
            return new ListRequest(part);
        }

        public class ListRequest
        {
            /// <summary>
            /// The parts of each item to return, comma-separated, e.g. "snippet,contentDetails"
            /// </summary>
            private readonly string part;

            internal ListRequest(string part)
            {
                this.part = part;
            }

            /// <summary>Comma-separated ids of the videos</summary>
            public string Id { get; set; }

            public VideoListResponse Execute()
            {
                return new VideoListResponse()
                {
                    Items = (Id ?? "").Split(',').Select(Catalogue.Find).Where(v => v != null).Select(v => v.ToVideo(part)).ToList()
                };
            }
        }
    }

    /// <summary>
    /// One video of the catalogue
    /// </summary>
    internal class CatalogueVideo
    {
        public string Id, Title, ChannelTitle, Duration, ThumbnailUrl;

        /// <summary>The words of the title and the description</summary>
        public HashSet<string> Words;

        public SearchResult ToSearchResult(string part)
        {
            return new SearchResult()
            {
                Id = new ResourceId() { VideoId = Id },
                Snippet = !part.Contains("snippet") ? null : new SearchResultSnippet()
                {
                    Title = Title,
                    ChannelTitle = ChannelTitle,
                    Thumbnails = new ThumbnailDetails() { Medium = new Thumbnail() { Url = ThumbnailUrl } }
                }
            };
        }

        public Video ToVideo(string part)
        {
            return new Video()
            {
                Snippet = part.Contains("snippet") ? new VideoSnippet() { Title = Title } : null,
                ContentDetails = part.Contains("contentDetails") ? new VideoContentDetails() { Duration = Duration } : null
            };
        }
    }

    /// <summary>
    /// The videos of YouTubeCatalogue.txt (in the program's folder), one a line: id, title, channel, duration
    /// (ISO 8601, as the API gives it) and description, separated by tabs
    /// </summary>
    internal static class Catalogue
    {
        private static readonly HashSet<string> stopWords = new HashSet<string>() { "a", "an", "and", "at", "by", "for", "from", "in", "of", "on", "the", "to", "with" };
        private static List<CatalogueVideo> videos;

        public static List<CatalogueVideo> Videos
        {
            get
            {
                if (videos == null)
                {
                    string folder = AppDomain.CurrentDomain.BaseDirectory;
                    string thumbnailUrl = new Uri(Path.Combine(folder, "YouTubeThumbnail.png")).AbsoluteUri;
                    videos = File.ReadAllLines(Path.Combine(folder, "YouTubeCatalogue.txt"))
                        .Where(line => line.Length > 0 && !line.StartsWith("#"))
                        .Select(line => line.Split('\t'))
                        .Select(f => new CatalogueVideo() { Id = f[0], Title = f[1], ChannelTitle = f[2], Duration = f[3], ThumbnailUrl = thumbnailUrl, Words = GetWords(f[1] + " " + f[4]) })
                        .ToList();
                }
                return videos;
            }
        }

        public static CatalogueVideo Find(string id)
        {
            return Videos.FirstOrDefault(v => v.Id == id);
        }

        /// <summary>
        /// The lower-case words of a text, without the commonest short ones
        /// </summary>
        public static HashSet<string> GetWords(string text)
        {
            return new HashSet<string>(Regex.Split((text ?? "").ToLowerInvariant(), @"\W+").Where(w => w.Length > 0 && !stopWords.Contains(w)));
        }
    }
}
