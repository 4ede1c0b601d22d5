using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Google.Apis.YouTube.v3.Data;

namespace BrivaRix.Eyetracking.YouTube.UI
{
    /// <summary>
    /// A bordered tile of a related video: its thumbnail, title and channel. The whole tile takes clicks.
    /// </summary>
    public class RelatedVideoPanel : UserControl
    {
        private Color borderColor = Color.Silver;
        private float borderWidth = 1;
        private Image image;
        private string videoAuthor;
        private string videoName;

        public RelatedVideoPanel()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        public float BorderWidth
        {
            get { return borderWidth; }
            set { borderWidth = value; Invalidate(); }
        }

        /// <summary>
        /// The thumbnail
        /// </summary>
        public Image Image
        {
            get { return image; }
            set { image = value; Invalidate(); }
        }

        /// <summary>
        /// The channel of the video
        /// </summary>
        public string VideoAuthor
        {
            get { return videoAuthor; }
            set { videoAuthor = value; Invalidate(); }
        }

        public string VideoName
        {
            get { return videoName; }
            set { videoName = value; Invalidate(); }
        }

        /// <summary>
        /// Shows the video of a search result; its thumbnail is downloaded from the address in the result
        /// </summary>
        public void UpdateRelatedVideo(SearchResultSnippet snippet)
        {
            VideoName = snippet.Title;
            VideoAuthor = snippet.ChannelTitle;
            using (var client = new WebClient())
            using (var stream = new MemoryStream(client.DownloadData(snippet.Thumbnails.Medium.Url)))
            using (var thumbnail = Image.FromStream(stream))
            {
                Image = new Bitmap(thumbnail);
            }
        }

        /// <summary>
        /// The thumbnail (16:9) fills the height on the left; the title and, below it, the channel are on the right
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int border = (int)System.Math.Ceiling(borderWidth);
            Rectangle inner = Rectangle.Inflate(ClientRectangle, -border - 2, -border - 2);
            var thumbnailBounds = new Rectangle(inner.Location, new Size(inner.Height * 16 / 9, inner.Height));
            if (image != null)
            {
                e.Graphics.DrawImage(image, thumbnailBounds);
            }

            var textBounds = new Rectangle(thumbnailBounds.Right + 6, inner.Top, inner.Right - thumbnailBounds.Right - 6, inner.Height * 2 / 3);
            using (var titleFont = new Font(Font.FontFamily, 11, FontStyle.Bold))
            {
                TextRenderer.DrawText(e.Graphics, videoName, titleFont, textBounds, ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
            }
            textBounds.Y = textBounds.Bottom;
            textBounds.Height = inner.Bottom - textBounds.Top;
            TextRenderer.DrawText(e.Graphics, videoAuthor, Font, textBounds, ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);

            using (var pen = new Pen(borderColor, borderWidth) { Alignment = PenAlignment.Inset })
            {
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }
    }
}
