/*
 * Runs a full-screen phrase picker driven by gaze dwell or by mouse clicks. A tree of regions read
 * from an XML file is shown one node and one page at a time on a 3×3 grid, with content in the
 * cross and center cells and navigation buttons in the corners. Reaching a leaf shows its text;
 * choosing the send corner copies that text into Text, appends it to a history file and raises
 * ClosingRequired. A gaze selection is turned into the center point of the matching visible cell
 * and passed to MouseClicked, so both inputs share one path. currentRegion, currentPage and
 * regionsHistory hold the navigation state, and gaze regions exist only after the first
 * DrawKeyboard call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using BrivaRix.Eyetracking;
using BrivaRix.Geometry.WindowsForms;
using QuariLix;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    /// <summary>
    /// Besides drawing through DrawKeyboard and taking clicks through MouseClicked, it raises
    /// RedrawRequired, TextChanged, EnabledChanged and ClosingRequired for its host.
    /// </summary>
    public class ShortMessagesKeyboard : IGazeKeyboard, ITextEntry
    {
        /// <summary>
        /// Loads the region tree and the message history, prepares the corner buttons and, when an
        /// initial inactivity time is set, starts the timer that ends the inactive look. The
        /// settings, filter and container are kept for the gaze manager, which defineRegions
        /// creates later. The constructor blocks for at least half a second, because loadContent
        /// ends in resetKeyboard, which sleeps.
        /// </summary>
        public ShortMessagesKeyboard(
            GazeKeyboardSettings settings,
            ShortMessagesKeyboardSettings additionalSettings,
            GazeSmoothingFilter filter,
            Control container
            )
        {
            this.Settings = settings;
            this.AdditionalSettings = additionalSettings;

            this.filter = filter;
            this.container = container;

            // Each page of the history branch holds four messages, one per cross cell, so for
            // example 3 pages allow 12 messages. This cap must be set before loadLastMessages
            // runs, since that method trims to it.
            this.numberOfLastMessages = AdditionalSettings.NumberOfLastMessagesPages * 4;

            // Parses the XML tree and points currentRegion at its root. A missing or invalid file
            // throws here, so the exception leaves the constructor.
            loadContent();

            // Reads the history file, if there is one, and builds lastMessagesRegion from it.
            loadLastMessages();

            // A missing navigation image yields null, and drawScaledImage skips a null image, so
            // such a corner is drawn without its picture instead of failing.
            Image navigationImageBack = bitmapFromFile(Path.Combine(AdditionalSettings.ImagesDirectoryPath, "nawigacja wroc.png"));
            Image navigationImageReset = bitmapFromFile(Path.Combine(AdditionalSettings.ImagesDirectoryPath, "nawigacja reset.png"));
            Image navigationImageCancel = bitmapFromFile(Path.Combine(AdditionalSettings.ImagesDirectoryPath, "nawigacja anuluj.png"));
            Image navigationImageSend = bitmapFromFile(Path.Combine(AdditionalSettings.ImagesDirectoryPath, "nawigacja wyslij.png"));
            Image navigationImagePreviousPage = bitmapFromFile(Path.Combine(AdditionalSettings.ImagesDirectoryPath, "nawigacja poprzednia.png"));
            Image navigationImageNextPage = bitmapFromFile(Path.Combine(AdditionalSettings.ImagesDirectoryPath, "nawigacja nastepna.png"));
            Image navigationImageLastMessages = bitmapFromFile(Path.Combine(AdditionalSettings.ImagesDirectoryPath, "ostatnie.png"));
            // Several special regions share a corner. Reset and PreviousPage use
            // PreviousPageOrReset, while Send, NextPage and LastMessages use NextPageOrClose. The
            // is...Visible predicates decide which of them a corner shows and accepts at a given
            // moment.
            specialRegionBack = new SpecialContentRegion() { Text = "Wróć", Image = navigationImageBack, Position = ContentPosition.Back };
            specialRegionReset = new SpecialContentRegion() { Text = "Do początku", Image = navigationImageReset, Position = ContentPosition.PreviousPageOrReset };
            specialRegionCancel = new SpecialContentRegion() { Text = "Anuluj", Image = navigationImageCancel, Position = ContentPosition.Cancel };
            specialRegionSend = new SpecialContentRegion() { Text = "Wyślij", Image = navigationImageSend, Position = ContentPosition.NextPageOrClose };

            specialRegionPreviousPage = new SpecialContentRegion() { Text = "Poprzednia", Image = navigationImagePreviousPage, Position = ContentPosition.PreviousPageOrReset };
            specialRegionNextPage = new SpecialContentRegion() { Text = "Następna", Image = navigationImageNextPage, Position = ContentPosition.NextPageOrClose };

            specialRegionLastMessages = new SpecialContentRegion() { Text = "Ostatnie", Image = navigationImageLastMessages, Position = ContentPosition.NextPageOrClose };

            // While inactive is set, DrawKeyboard paints in InactiveLetterColor. The Windows Forms
            // timer ticks on the UI thread after the given time; for example, 2.5 s becomes an
            // interval of 2500 ms. A zero or negative time leaves the keyboard active from the
            // start.
            if (settings.InitialInactivityTime > TimeSpan.Zero)
            {
                inactive = true;
                initialActivationTimer.Interval = (int)settings.InitialInactivityTime.TotalMilliseconds;
                initialActivationTimer.Tick += new EventHandler(initialActivationTimer_Tick);
                initialActivationTimer.Start();
            }           
        }

        /// <summary>
        /// Holds the result exposed through Text. The keyboard itself sets it only when the send
        /// corner is chosen at a leaf, and it empties it in Clear.
        /// </summary>
        private string text = "";

        /// <summary>
        /// This value can be used if visible text is different than result
        /// </summary>
        private string visibleText = "";

        private Timer initialActivationTimer = new Timer();

        public string TextProviderName
        {
            get
            {
                return "Przykładowa Organizacja - Program Wsparcia";
            }
        }

        /// <summary>
        /// Always throws, so callers must not read a cursor position from this keyboard.
        /// </summary>
        public int CursorPosition
        {
            get { throw new NotSupportedException(); }
        }

        public bool FullScreenOnly
        {
            get { return true; }
        }

        public string Text
        {
            get
            {
                return text;
            }
            // TextChanged is raised only when the new value differs by ordinal comparison, so
            // assigning the same string twice raises it once.
            set
            {
                string previous = text;
                text = value;

                if (!previous.Equals(text))
                {
                    onTextChanged();
                }
            }
        }

        public event TextChangedEventHandler TextChanged;

        /// <summary>
        /// Passes the current Text, which is the value the setter has just stored.
        /// </summary>
        protected void onTextChanged()
        {
            if (TextChanged != null)
            {
                TextChanged(this, new TextChangedEventArgs(Text));
            }
        }

        /// <summary>
        /// Empties both the result and the displayed header. TextChanged fires only if Text was not
        /// already empty. resetKeyboard calls this, and so does the cancel corner before it asks
        /// the host to close.
        /// </summary>
        public void Clear()
        {
            Text = "";
            visibleText = "";
        }

        public bool VoiceFeedback
        {
            get;
            set;
        }

        public GazeKeyboardSettings Settings
        {
            get;
            private set;
        }

        public ShortMessagesKeyboardSettings AdditionalSettings
        {
            get;
            private set;
        }

        /// <summary>
        /// Kept here so that the gaze manager, which defineRegions creates only after the first
        /// draw, starts with whatever value was set before it existed.
        /// </summary>
        private bool enabled = true;

        /// <summary>
        /// One node of the phrase tree, built either from the XML file or by
        /// createRegionWithLastMessages. A node with children is shown as a grid of them; a leaf
        /// ends navigation, and its Text is the message that sending returns.
        /// </summary>
        private class ContentRegion
        {
            /// <summary>
            /// Index of the parent's page on which this node appears; it is 0 when the XML gives no
            /// page.
            /// </summary>
            public int Page;

            public ContentPosition Position;

            public string ImageFilePath;

            /// <summary>
            /// Label drawn in the node's grid cell when the cell is shown as text.
            /// </summary>
            public string Description = "";

            /// <summary>
            /// Shown as the header once the node is entered; for a leaf it is the message itself.
            /// </summary>
            public string Text = "";

            public Image Image;

            /// <summary>
            /// True when the XML element has no region children; a leaf's Childes stays null.
            /// </summary>
            public bool IsLeaf;

            /// <summary>
            /// The paging code reads pages 0 through Childes.Count-1 and indexes
            /// Childes[currentPage] directly, so page numbers in the file should start at 0 and
            /// leave no gaps.
            /// </summary>
            public Dictionary<int, Dictionary<ContentPosition, ContentRegion>> Childes; //a number (page) => position => region with childes
        }

        /// <summary>
        /// None means no cell. CrossUpper through Center are the five grid cells for content, and
        /// the last four values are the corner cells used for navigation.
        /// </summary>
        public enum ContentPosition { None, CrossUpper, CrossLower, CrossLeft, CrossRight, Center, Back, Cancel, PreviousPageOrReset, NextPageOrClose }

        /// <summary>
        /// A parent is pushed on each descent and popped by Back. Back is offered only away from
        /// the root, and every non-root node is reached through a push, so Back always has a parent
        /// to pop.
        /// </summary>
        private Stack<ContentRegion> regionsHistory = new Stack<ContentRegion>();

        /// <summary>
        /// After loading, index 0 holds the newest message in Recent mode or the most used one in
        /// Popular mode. Messages sent during the session are appended at the end.
        /// </summary>
        private List<string> lastMessages = new List<string>();

        /// <summary>
        /// Maximum number of history messages shown; the constructor replaces this with pages × 4.
        /// </summary>
        private int numberOfLastMessages = 12;

        /// <summary>
        /// A fixed navigation button: its label, its picture and the corner it occupies.
        /// </summary>
        private class SpecialContentRegion
        {
            public string Text = "";

            public ContentPosition Position;

            public Image Image;
        }

        /// <summary>
        /// Sorts by occurrence count in ascending order, so the most used messages end up last.
        /// loadLastMessages reads the sorted list from the end, which puts them first.
        /// </summary>
        private class PopularMessagesComparer : IComparer<KeyValuePair<string, int>>
        {
            public int Compare(KeyValuePair<string, int> pair1, KeyValuePair<string, int> pair2)
            {
                return pair1.Value.CompareTo(pair2.Value);
            }
        }

        /// <summary>
        /// Lays out the 3×3 grid for a given area and keeps two sets of rectangles. The visible
        /// cells are used for drawing and for mouse hits; the gaze areas, which may be enlarged,
        /// are given to the dwell manager.
        /// </summary>
        private class RegionGeometry
        {
            public RegionGeometry(Rectangle area, ShortMessagesKeyboardSettings._SpecialRegionsSize specialRegionsSize, bool enlargedGazeRegions)
            {
                // Thirds are integer divisions. A 900×600 area gives 300×200 cells, with CrossLeft
                // at (0,200) and CrossUpper at (300,0). For a width of 901, the extra pixel at the
                // right edge belongs to no cell.
                int width = area.Width / 3;
                int height = area.Height / 3;
                CrossLeftRect = new Rectangle(area.Left, area.Top + height, width, height);
                CrossRightRect = new Rectangle(area.Left + 2 * width, area.Top + height, width, height);
                CrossUpperRect = new Rectangle(area.Left + width, area.Top, width, height);
                CrossLowerRect = new Rectangle(area.Left + width, area.Top + 2 * height, width, height);
                CenterRect = new Rectangle(area.Left + width, area.Top + height, width, height);
                // Full corners fill their whole cell. Half corners take a quarter of the cell,
                // pushed into the outer corner. For example, with 300×200 cells, Cancel becomes
                // 150×100 at x 750, so its right edge still meets the area's edge at 900.
                switch (specialRegionsSize)
                {
                    case ShortMessagesKeyboardSettings._SpecialRegionsSize.Full:
                    default:
                        BackRect = new Rectangle(area.Left, area.Top, width, height);
                        CancelRect = new Rectangle(area.Left + 2 * width, area.Top, width, height);
                        PreviousPageOrResetRect = new Rectangle(area.Left, area.Top + 2 * height, width, height);
                        NextPageOrCloseRect = new Rectangle(area.Left + 2 * width, area.Top + 2 * height, width, height);
                        break;
                    case ShortMessagesKeyboardSettings._SpecialRegionsSize.Half:
                        BackRect = new Rectangle(area.Left, area.Top, width / 2, height / 2);
                        CancelRect = new Rectangle(area.Left + 5 * width / 2, area.Top, width / 2, height / 2);
                        PreviousPageOrResetRect = new Rectangle(area.Left, area.Top + 5 * height / 2, width / 2, height / 2);
                        NextPageOrCloseRect = new Rectangle(area.Left + 5 * width / 2, area.Top + 5 * height / 2, width / 2, height / 2);
                        break;
                }

                visibleRegions = new Dictionary<ContentPosition, Rectangle>();
                visibleRegions.Add(ContentPosition.CrossLeft, CrossLeftRect);
                visibleRegions.Add(ContentPosition.CrossRight, CrossRightRect);
                visibleRegions.Add(ContentPosition.CrossUpper, CrossUpperRect);
                visibleRegions.Add(ContentPosition.CrossLower, CrossLowerRect);
                visibleRegions.Add(ContentPosition.Center, CenterRect);
                visibleRegions.Add(ContentPosition.Back, BackRect);
                visibleRegions.Add(ContentPosition.Cancel, CancelRect);
                visibleRegions.Add(ContentPosition.PreviousPageOrReset, PreviousPageOrResetRect);
                visibleRegions.Add(ContentPosition.NextPageOrClose, NextPageOrCloseRect);

                // Built from the same keys as visibleRegions, so every visible cell has exactly
                // one gaze area.
                gazeRegions = new Dictionary<ContentPosition, BrivaRix.Geometry.Rectangle>();
                foreach (ContentPosition position in visibleRegions.Keys)
                {
                    gazeRegions.Add(position, createGazeRegionArea(position, enlargedGazeRegions));
                }
            }

            /// <summary>
            /// Enlarged areas grow only away from the grid's center, to three times the size in
            /// each outward direction. As a result they stay apart from one another, and gaze that
            /// lands past the screen edge still counts. For example, CrossLeft (0,200,300,200)
            /// becomes (-600,200,900,200) and keeps its right edge at 300. Center has no outward
            /// side, so it falls to the default case and keeps its visible rectangle.
            /// </summary>
            private BrivaRix.Geometry.Rectangle createGazeRegionArea(ContentPosition contentPosition, bool enlarged)
            {
                if (enlarged == false)
                {
                    return BrivaRix.Geometry.WindowsForms.Conversions.ToBrivaRixRectangle(GetVisibleRegionArea(contentPosition));
                }
                int outsideEnlargementFactor = 3;
                int verticalEnlargementFactor = 3;
                switch (contentPosition)
                {
                    case ContentPosition.None:
                        throw new Exception("Nieokreślona pozycja regionu");
                    case ContentPosition.CrossLeft:
                        return new BrivaRix.Geometry.Rectangle(CrossLeftRect.Left - (outsideEnlargementFactor - 1) * CrossLeftRect.Width, CrossLeftRect.Top, outsideEnlargementFactor * CrossLeftRect.Width, CrossLeftRect.Height);
                    case ContentPosition.CrossRight:
                        return new BrivaRix.Geometry.Rectangle(CrossRightRect.Left, CrossRightRect.Top, outsideEnlargementFactor * CrossRightRect.Width, CrossRightRect.Height);
                    case ContentPosition.CrossUpper:
                        return new BrivaRix.Geometry.Rectangle(CrossUpperRect.Left, CrossUpperRect.Top - (verticalEnlargementFactor - 1) * CrossUpperRect.Height, CrossUpperRect.Width, verticalEnlargementFactor * CrossUpperRect.Height);
                    case ContentPosition.CrossLower:
                        return new BrivaRix.Geometry.Rectangle(CrossLowerRect.Left, CrossLowerRect.Top, CrossLowerRect.Width, verticalEnlargementFactor * CrossLowerRect.Height);
                    case ContentPosition.Back:
                        return new BrivaRix.Geometry.Rectangle(BackRect.Left - (outsideEnlargementFactor - 1) * BackRect.Width, BackRect.Top - (verticalEnlargementFactor - 1) * BackRect.Height, outsideEnlargementFactor * BackRect.Width, verticalEnlargementFactor * BackRect.Height);
                    case ContentPosition.Cancel:
                        return new BrivaRix.Geometry.Rectangle(CancelRect.Left, CancelRect.Top - (verticalEnlargementFactor - 1) * CancelRect.Height, outsideEnlargementFactor * CancelRect.Width, verticalEnlargementFactor * CancelRect.Height);
                    case ContentPosition.PreviousPageOrReset:
                        return new BrivaRix.Geometry.Rectangle(PreviousPageOrResetRect.Left - (outsideEnlargementFactor - 1) * PreviousPageOrResetRect.Width, PreviousPageOrResetRect.Top, outsideEnlargementFactor * PreviousPageOrResetRect.Width, verticalEnlargementFactor * PreviousPageOrResetRect.Height);
                    case ContentPosition.NextPageOrClose:
                        return new BrivaRix.Geometry.Rectangle(NextPageOrCloseRect.Left, NextPageOrCloseRect.Top, outsideEnlargementFactor * NextPageOrCloseRect.Width, verticalEnlargementFactor * NextPageOrCloseRect.Height);
                    default:
                        return BrivaRix.Geometry.WindowsForms.Conversions.ToBrivaRixRectangle(GetVisibleRegionArea(contentPosition));
                }
            }

            public Rectangle CrossLeftRect;

            public Rectangle CrossRightRect;

            public Rectangle CrossUpperRect;

            public Rectangle CrossLowerRect;

            public Rectangle CenterRect;

            public Rectangle BackRect;

            public Rectangle CancelRect;

            public Rectangle PreviousPageOrResetRect;

            public Rectangle NextPageOrCloseRect;

            private Dictionary<ContentPosition, Rectangle> visibleRegions;

            private Dictionary<ContentPosition, BrivaRix.Geometry.Rectangle> gazeRegions;

            /// <summary>
            /// All nine real positions are in the dictionary, so only None needs the explicit
            /// check.
            /// </summary>
            public Rectangle GetVisibleRegionArea(ContentPosition position)
            {
                if (position == ContentPosition.None)
                {
                    throw new Exception("Nieokreślona pozycja regionu");
                }
                return visibleRegions[position];
            }

            public BrivaRix.Geometry.Rectangle GetGazeRegionArea(ContentPosition position, bool enlarged)
            {
                if (position == ContentPosition.None)
                {
                    throw new Exception("Nieokreślona pozycja regionu");
                }
                return gazeRegions[position];
            }

            /// <summary>
            /// Returns the first cell whose rectangle holds the point, or None for points outside
            /// the grid. Rectangle.Contains excludes the right and bottom edges, so two adjacent
            /// cells never both claim a point.
            /// </summary>
            public ContentPosition RegionPositionFromMousePoint(Point point)
            {
                foreach (KeyValuePair<ContentPosition, Rectangle> pair in visibleRegions)
                {
                    if (pair.Value.Contains(point))
                    {
                        return pair.Key;
                    }
                }

                return ContentPosition.None;
            }

            /// <summary>
            /// Called with the center of a shape reported by the dwell manager to learn which
            /// position that shape was registered for. Each gaze area contains its own center and
            /// the areas do not overlap, so the center maps back to its own position.
            /// </summary>
            public ContentPosition RegionPositionFromGazePoint(Point point)
            {
                foreach (KeyValuePair<ContentPosition, BrivaRix.Geometry.Rectangle> pair in gazeRegions)
                {
                    if (pair.Value.Contains(point.ToBrivaRixPoint()))
                    {
                        return pair.Key;
                    }
                }

                return ContentPosition.None;
            }
        }

        #region GazeTextEntry interface
        /// <summary>
        /// The last area passed to DrawKeyboard. It starts Empty, so the first draw always builds
        /// the geometry.
        /// </summary>
        protected Rectangle area = Rectangle.Empty;

        public bool KeyboardVisible
        {
            get;
            set;
        }

        /// <summary>
        /// The value is forwarded to the gaze manager on every set, even when it is unchanged, but
        /// EnabledChanged is raised only on a real change.
        /// </summary>
        public virtual bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                bool changed = !(value == enabled);
                enabled = value;
                if (regionsManager != null) regionsManager.Enabled = enabled;
                if (changed)
                {
                    onEnabledChanged();
                }
            }
        }

        public event EventHandler EnabledChanged;

        protected void onEnabledChanged()
        {
            if (EnabledChanged != null)
            {
                EnabledChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Groups the parsed children by page, then by position. A child whose position parses to
        /// None throws. Two children with the same page and position make Dictionary.Add throw, so
        /// the file must not repeat a slot.
        /// </summary>
        private Dictionary<int, Dictionary<ContentPosition, ContentRegion>> parseXmlRegionSubelements(IEnumerable<XElement> subelements)
        {
            Dictionary<int, Dictionary<ContentPosition, ContentRegion>> result = new Dictionary<int, Dictionary<ContentPosition, ContentRegion>>();

            foreach (XElement subelement in subelements)
            {
                ContentRegion region = parseXmlRegionElement(subelement);
                if (region.Position == ContentPosition.None)
                {
                    throw new Exception("Brak ustalonej pozycji regionu");
                }
                if (!result.ContainsKey(region.Page))
                {
                    result.Add(region.Page, new Dictionary<ContentPosition, ContentRegion>());
                }
                result[region.Page].Add(region.Position, region);
            }
            return result;
        }

        /// <summary>
        /// Returns null when the file is missing. Otherwise it loads the file and passes it through
        /// ChangeBitmapColor with DefaultLetterColor before returning it.
        /// </summary>
        private Bitmap bitmapFromFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return null;
            }
            Bitmap image = Image.FromFile(filePath) as Bitmap;
            image.ChangeBitmapColor(this.Settings.DefaultLetterColor);
            return image;
        }

        /// <summary>
        /// Works recursively. Any element not named region is treated as the root, with no
        /// position, picture or text. A region element needs a position that Enum.Parse accepts for
        /// ContentPosition, such as CrossLeft. It also needs a description or an existing picture
        /// file, and, if it has no region children, a text. page must parse as an integer and
        /// defaults to 0.
        /// </summary>
        private ContentRegion parseXmlRegionElement(XElement element)
        {
            ContentRegion result = new ContentRegion();
            result.Page = 0;

            if (element.Name == "region")
            {
                if (element.Attribute("page") != null)
                {
                    string page = element.Attribute("page").Value;
                    result.Page = int.Parse(page);
                }
                else
                {
                    result.Page = 0;
                }

                if (element.Attribute("position") != null)
                {
                    string position = element.Attribute("position").Value;
                    result.Position = (ContentPosition)Enum.Parse(typeof(ContentPosition), position);
                }
                else
                {
                    throw new Exception("Atrybut określający pozycję jest obowiązkowy");
                }

                XAttribute descriptionAttribute = element.Attribute("description");
                if (descriptionAttribute != null)
                {
                    result.Description = descriptionAttribute.Value;
                }

                XAttribute imageFilePathAttribute = element.Attribute("imageFilePath");
                if (imageFilePathAttribute != null)
                {
                    result.ImageFilePath = Path.Combine(AdditionalSettings.ImagesDirectoryPath, imageFilePathAttribute.Value);
                    if (!File.Exists(result.ImageFilePath))
                    {
                        throw new Exception("Brak pliku z rysunkiem " + result.ImageFilePath);
                    }
                    // When images are not read up front, drawRegion loads each one the first time
                    // its region is drawn and keeps it on the region.
                    if (AdditionalSettings.ReadAllImagesAtBeginning)
                    {
                        result.Image = bitmapFromFile(result.ImageFilePath);
                    }
                }

                XAttribute textAttribute = element.Attribute("text");
                if (textAttribute != null)
                {
                    result.Text = textAttribute.Value;
                }

                // Every region must be drawable, either as a picture or as a description.
                if (string.IsNullOrWhiteSpace(result.ImageFilePath) && string.IsNullOrWhiteSpace(result.Description))
                {

                    throw new Exception("Region musi mieć określony opis lub rysunek");
                }
            }
            else //root element
            {
                result.Position = ContentPosition.None;
                result.Image = null;
                result.Text = "";
            }

            // The root is checked too: a root with no region children counts as a leaf with empty
            // text and throws.
            IEnumerable<XElement> regions = element.Elements("region");
            result.IsLeaf = regions.Count() == 0;
            if (result.IsLeaf && string.IsNullOrWhiteSpace(result.Text))
            {
                throw new Exception("Podanie tekstu w regionie nie mającym dzieci jest obowiązkowe");
            }
            if (!result.IsLeaf)
            {
                result.Childes = parseXmlRegionSubelements(regions);
            }

            return result;
        }

       


        /// <summary>
        /// Root of the parsed tree; resetKeyboard returns navigation here.
        /// </summary>
        private ContentRegion contentRoot;

        /// <summary>
        /// The node whose children are on screen, or the leaf whose text is being shown.
        /// </summary>
        private ContentRegion currentRegion;

        /// <summary>
        /// Built once from the history file at load time; it stays null when that file does not
        /// exist.
        /// </summary>
        private ContentRegion lastMessagesRegion;

        /// <summary>
        /// Page of currentRegion's children now on screen. Every move into or out of a node sets it
        /// back to 0.
        /// </summary>
        private int currentPage;

        private SpecialContentRegion specialRegionBack;

        private SpecialContentRegion specialRegionReset;

        private SpecialContentRegion specialRegionCancel;

        private SpecialContentRegion specialRegionSend;

        private SpecialContentRegion specialRegionPreviousPage;

        private SpecialContentRegion specialRegionNextPage;

        private SpecialContentRegion specialRegionLastMessages;

        /// <summary>
        /// Depends on AdditionalSettings already being set, since the configuration path and the
        /// image folder come from it.
        /// </summary>
        private void loadContent()
        {
            XDocument contentDocument = XDocument.Load(AdditionalSettings.ConfigurationFilePath);
            contentRoot = parseXmlRegionElement(contentDocument.Root);

            resetKeyboard();
        }

        /// <summary>
        /// Reads the history file as UTF-16 (Encoding.Unicode) and fills lastMessages with at most
        /// numberOfLastMessages entries, best first. Recent mode drops blank lines and duplicates,
        /// and Distinct keeps each message where it first occurs. Popular mode counts repeats and
        /// orders by count. Example for the lines A, B, A, C: Recent gives C, B, A, while Popular
        /// puts A, seen twice, first.
        /// </summary>
        private void loadLastMessages()
        {
            if(File.Exists(AdditionalSettings.LastMessagesFilePath))
            {
                List<string> messages;

                switch(AdditionalSettings.LastMessagesMode)
                {
                    case ShortMessagesKeyboardSettings._LastMessagesMode.Recent:
                    default:
                        messages = File.ReadAllLines(AdditionalSettings.LastMessagesFilePath, Encoding.Unicode).Distinct().Where(s => !string.IsNullOrWhiteSpace(s)).ToList();
                        break;

                    case ShortMessagesKeyboardSettings._LastMessagesMode.Popular:
                        messages = File.ReadAllLines(AdditionalSettings.LastMessagesFilePath, Encoding.Unicode).ToList();
                        Dictionary<string, int> dictionary = new Dictionary<string, int>();
                        foreach(string message in messages)
                        {
                            if(!dictionary.ContainsKey(message))
                            {
                                dictionary.Add(message, 1);
                            }
                            else
                            {
                                dictionary[message]++;
                            }
                        }
                        List<KeyValuePair<string,int>> list = dictionary.ToList(); //http://stackoverflow.com/questions/4320653/how-to-sort-a-dictionarystring-int-by-its-values
                        list.Sort(new PopularMessagesComparer());
                        messages = list.Select(p => p.Key).ToList();
                        break;
                }

                // Takes the last min(count, cap) entries, walking backwards. For example, with 20
                // messages and a cap of 12, i runs from 19 down to 8.
                int count = messages.Count();
                int numberOfLastMessages = count;
                if (numberOfLastMessages > this.numberOfLastMessages)
                {
                    numberOfLastMessages = this.numberOfLastMessages;
                }
                for (int i = count - 1; i >= count - numberOfLastMessages; i--)
                {
                    lastMessages.Add(messages[i]);
                }

                // Built only here, so messages sent later in the session appear in the on-screen
                // history only after the next load.
                lastMessagesRegion = createRegionWithLastMessages();
            }

            
        }

        /// <summary>
        /// Appends the message sent last to the file, which keeps every message sent, oldest
        /// first, so the next load finds the newest and most frequent ones as before.
        /// </summary>
        private void saveLastMessages()
        {
            if (lastMessages.Count > 0)
            {
                // AppendAllLines creates the file when it is missing, so the first send starts the
                // history.
                File.AppendAllLines(AdditionalSettings.LastMessagesFilePath, new[] { lastMessages.Last() }, Encoding.Unicode);
            }
        }

        /// <summary>
        /// Builds a synthetic branch of one page per four messages, on the cross positions.
        /// Position NextPageOrClose puts it on the corner button, not in the grid.
        /// </summary>
        private ContentRegion createRegionWithLastMessages()
        {
            // Its Text becomes the header while the history is being browsed, and its Description
            // is never drawn, because only its children occupy grid cells.
            ContentRegion region = new ContentRegion();
            region.Description = "Ostatnie";
            region.Text = "Powtórz wiadomość...";
            region.Position = ContentPosition.NextPageOrClose;
            region.Childes = new Dictionary<int, Dictionary<ContentPosition, ContentRegion>>();
            
            //page 1
            region.Childes.Add(0, new Dictionary<ContentPosition, ContentRegion>());
            
            // Pages created: page 0 always, page 1 when there are more than four messages, then
            // pages 2 through (count-1)/4. For example, 12 messages give pages 0 to 2, because
            // (12-1)/4 = 2. Five messages give pages 0 and 1, and the loop adds nothing. With no
            // messages, page 0 stays empty and nothing is drawn in the grid.
            int count = lastMessages.Count;
            if (count > this.numberOfLastMessages)
            {
                count = this.numberOfLastMessages;
            }
            
            //page 2
            if (count > 4)
            {
                region.Childes.Add(1, new Dictionary<ContentPosition, ContentRegion>());
            }

            //page 3 and on
            for (int page = 2; page <= (count - 1) / 4; page++)
            {
                region.Childes.Add(page, new Dictionary<ContentPosition, ContentRegion>());
            }

            for (int i = 0; i < count; i++)
            {
                ContentRegion subregion = new ContentRegion();
                subregion.IsLeaf = true;
                // Four messages per page: the message at index 5 goes to page 1, and the switch
                // below puts it on CrossRight.
                subregion.Page = i / 4;
                subregion.Text = lastMessages[i];
                subregion.Description = subregion.Text;
                // Labels longer than 12 characters are cut to 10 characters plus an ellipsis, so a
                // 15-character message shows as 13 characters. The full text is still what gets
                // sent.
                if (subregion.Description.Length > 12)
                {
                    subregion.Description = subregion.Description.Substring(0, Math.Min(10 ,subregion.Text.Length)) + "...";
                }

                ContentPosition position;
                // The slots repeat every four messages, so pages past the third get them too.
                switch (i % 12)
                {
                    case 0:
                    case 4:
                    case 8:
                    default:
                        position = ContentPosition.CrossLeft;
                        break;
                    case 1:
                    case 5:
                    case 9:
                        position = ContentPosition.CrossRight;
                        break;
                    case 2:
                    case 6:
                    case 10:
                        position = ContentPosition.CrossUpper;
                        break;
                    case 3:
                    case 7:
                    case 11:
                        position = ContentPosition.CrossLower;
                        break;
                }
                subregion.Position = position;

                region.Childes[subregion.Page].Add(subregion.Position, subregion);
            }

            return region;
        }

        /// <summary>
        /// Changes only the page. The gaze areas must still be registered again, because each page
        /// fills a different set of cells.
        /// </summary>
        private void pageSelection(int selectedPage)
        {
            currentPage = selectedPage;
            defineRegions();

            onRedrawRequired();
        }

        /// <summary>
        /// Region was selected - go one level depth
        /// </summary>
        /// <param name="selectedPage"></param>
        /// <param name="selectedRegionPosition"></param>
        private void regionSelection(int selectedPage, ContentPosition selectedRegionPosition)
        {

            if (selectedRegionPosition == ContentPosition.None)
            {
                return;
            }
            // Indexing Childes[selectedPage] throws if that page does not exist; MouseClicked
            // checks for the page before calling.
            if (!currentRegion.Childes[selectedPage].ContainsKey(selectedRegionPosition))
            {
                return;
            }

            ContentRegion subregion = currentRegion.Childes[selectedPage][selectedRegionPosition];

            // The region entered opens at its first page.
            currentPage = 0;

            // Pushing before currentRegion is replaced is what lets Back return to this node.
            regionsHistory.Push(currentRegion);
            currentRegion = subregion;
            visibleText = subregion.Text;

            // AtEveryStep speaks each node as it is entered. AtTheEnd speaks only when the node
            // entered is a leaf, meaning the finished message.
            if (VoiceFeedback)
            {
                if (AdditionalSettings.VoiceFeedbackLevel == ShortMessagesKeyboardSettings._VoiceFeedbackLevel.AtEveryStep ||
                    (isResetAndCloseRegionsVisible() && AdditionalSettings.VoiceFeedbackLevel == ShortMessagesKeyboardSettings._VoiceFeedbackLevel.AtTheEnd))
                {
                    Speaker.Speak(visibleText);
                }
            }

            defineRegions();

            onRedrawRequired();
        }

        /// <summary>
        /// Returns to the parent at its first page, not at the page it was left from, and shows the
        /// parent's Text as the header, which is empty at the root.
        /// </summary>
        private void backSelection()
        {
            ContentRegion parent = regionsHistory.Pop();
            currentRegion = parent;
            currentPage = 0;
            visibleText = currentRegion.Text;

            defineRegions();

            onRedrawRequired();
        }

        /// <summary>
        /// Clears the result and all navigation state and returns to the root. loadContent also
        /// uses it for the first setup, when defineRegions still returns early. Thread.Sleep blocks
        /// the calling thread, so under gaze input the half-second pause happens inside the
        /// selection callback, before the new regions are registered.
        /// </summary>
        private void resetKeyboard()
        {
            Clear();

            regionsHistory.Clear();
            currentRegion = contentRoot;
            currentPage = 0;

            //reset delay
            System.Threading.Thread.Sleep(500);

            defineRegions();

            onRedrawRequired();
        }

        /// <summary>
        /// Back shows anywhere below the root, including inside the history branch.
        /// </summary>
        private bool isBackRegionVisible()
        {
            return currentRegion != contentRoot;
        }

        private bool isPreviousPageRegionVisible()
        {
            return !currentRegion.IsLeaf && currentPage > 0;
        }

        /// <summary>
        /// Next page is offered while further pages remain: with 3 pages it shows on pages 0 and 1.
        /// </summary>
        private bool isNextPageRegionVisible()
        {
            return !currentRegion.IsLeaf && (currentRegion.Childes.Count > currentPage + 1);
        }

        /// <summary>
        /// A node is either a leaf or not, so the paging buttons and the Reset/Send pair never need
        /// the same corners at the same time.
        /// </summary>
        private bool isResetAndCloseRegionsVisible()
        {
            return currentRegion.IsLeaf;
        }

        private bool isLastMessagesRegionVisible()
        {
            // It shares its corner with Next page, so it shows on the root's last page.
            return AdditionalSettings.ShowLastMessagesButton && lastMessages.Count > 0 && currentRegion == contentRoot && !isNextPageRegionVisible();
        }

        /// <summary>
        /// The corner radius scales with the rectangle's width: a radius setting of 0.1 on a
        /// 280-pixel rectangle gives 28 pixels. fillRectangle uses the same rule, so a filled box
        /// and its frame match.
        /// </summary>
        private void drawRectangle(Graphics g, Pen p, Rectangle r)
        {
            if (AdditionalSettings.RoundedRectangles)
            {
                RoundedRectangleHelper.DrawRoundedRectangle(g, p, r, (int)(AdditionalSettings.RoundedRectangleRadius * r.Width), RectangleCorners.All);
            }
            else
            {
                g.DrawRectangle(p, r);
            }
        }

        private void fillRectangle(Graphics g, Brush b, Rectangle r)
        {
            if (AdditionalSettings.RoundedRectangles)
            {
                RoundedRectangleHelper.FillRoundedRectangle(g, b, r, (int)(AdditionalSettings.RoundedRectangleRadius * r.Width), RectangleCorners.All);
            }
            else
            {
                g.FillRectangle(b, r);
            }
        }

        /// <summary>
        /// Centers the string by measuring it first. The text is neither wrapped nor clipped, so
        /// long text can run past the rectangle. smallFont picks 20 points instead of 40.
        /// </summary>
        private void drawStringInCenter(Graphics g, string s, Rectangle rect, Brush letterBrush, bool borderVisible, bool smallFont)
        {
            Font font = new Font(FontFamily.GenericSansSerif, smallFont ? 20 : 40);
            SizeF stringSize = g.MeasureString(s, font);
            PointF point = new PointF((rect.Left + rect.Right - stringSize.Width) / 2, (rect.Top + rect.Bottom - stringSize.Height) / 2);
            g.DrawString(s, font, letterBrush, point);

            //frame
            if (borderVisible)
            {
                Pen borderPen = new Pen(letterBrush, AdditionalSettings.BorderWidth);

                Rectangle innerRect = new Rectangle(rect.Location, rect.Size);

                int margin = AdditionalSettings.BorderMargin;
                innerRect = new Rectangle(innerRect.X + margin, innerRect.Y + margin,innerRect.Width-2*margin,innerRect.Height-2*margin);
                

                drawRectangle(g, borderPen, innerRect);
            }
        }

        /// <summary>
        /// Fits the image inside rect while keeping its aspect ratio, then centers it. For example,
        /// a 400×200 image in a 300×300 cell is limited by width and drawn at 300×150, with 75
        /// pixels above and below.
        /// </summary>
        private void drawScaledImage(Graphics g, Image image, Rectangle rect)
        {
            if (image == null)
            {
                return;
            }

            //czy oryginalna orientacja jest landscape czy portrait
            double originalRatio = (double)image.Width / (double)image.Height;
            //czy orientacja docelowego rectangla jest landscape czy portrait
            double targetRatio = (double)rect.Width / (double)rect.Height;

            int width, height;
            if (originalRatio > targetRatio)
            {
                //oryginalny jest "bardziej landscape"
                width = rect.Width;
                height = (int)(width / originalRatio);
            }
            else
            {
                height = rect.Height;
                width = (int)(height * originalRatio);
            }

            Rectangle destinationRect = new Rectangle(rect.X + rect.Width / 2 - width / 2, rect.Y + rect.Height / 2 - height / 2, width, height);
            g.DrawImage(image, destinationRect);
        }

        /// <summary>
        /// Text mode is used whenever the region has no picture path, so a description is then
        /// required. Pictures that were not preloaded are read on first draw and kept on the
        /// region.
        /// </summary>
        private void drawRegion(Graphics g, ContentRegion region, Brush letterBrush)
        {
            ShortMessagesKeyboardSettings._RegionDisplayMode displayMode = AdditionalSettings.RegionDisplayMode;
            //image
            switch (displayMode)
            {
                case ShortMessagesKeyboardSettings._RegionDisplayMode.Image:
                case ShortMessagesKeyboardSettings._RegionDisplayMode.TextAndImage:
                    if (region.ImageFilePath == null)
                    {
                        displayMode = ShortMessagesKeyboardSettings._RegionDisplayMode.Text;
                    }
                    break;
            }
            switch (displayMode)
            {
                case ShortMessagesKeyboardSettings._RegionDisplayMode.Text:
                    if(string.IsNullOrWhiteSpace(region.Description))
                    {
                        throw new Exception("No region text provided");
                    }
                    break;
                case ShortMessagesKeyboardSettings._RegionDisplayMode.Image:
                    break;
                case ShortMessagesKeyboardSettings._RegionDisplayMode.TextAndImage:
                    break;
            }
            if (region.Image == null && region.ImageFilePath != null)
            {
                region.Image = bitmapFromFile(region.ImageFilePath);
            }
            switch (displayMode)
            {
                case ShortMessagesKeyboardSettings._RegionDisplayMode.Text:
                    drawStringInCenter(g, region.Description, regionGeometry.GetVisibleRegionArea(region.Position), letterBrush, false, false);
                    break;
                case ShortMessagesKeyboardSettings._RegionDisplayMode.Image:
                    drawScaledImage(g, region.Image, regionGeometry.GetVisibleRegionArea(region.Position));
                    break;
                case ShortMessagesKeyboardSettings._RegionDisplayMode.TextAndImage:
                    Rectangle visible = regionGeometry.GetVisibleRegionArea(region.Position);
                    // The picture takes the upper two thirds and the label the lower third; for a
                    // 200-pixel cell that is 133 and 66 pixels.
                    Rectangle bitmapRect = new Rectangle(visible.X, visible.Y, visible.Width, 2 * visible.Height / 3);
                    drawScaledImage(g, region.Image, bitmapRect);
                    Rectangle stringRect = new Rectangle(visible.X, visible.Y + bitmapRect.Height, visible.Width, visible.Height / 3);
                    drawStringInCenter(g, region.Description, stringRect, letterBrush, false, false);
                    break;
            }

            //frame
            if (AdditionalSettings.BorderVisible)
            {
                Pen borderPen = new Pen(letterBrush, AdditionalSettings.BorderWidth);

                Rectangle innerRect = regionGeometry.GetVisibleRegionArea(region.Position);

                int margin = AdditionalSettings.BorderMargin;
                innerRect = new Rectangle(innerRect.X + margin, innerRect.Y + margin, innerRect.Width - 2 * margin, innerRect.Height - 2 * margin);

                drawRectangle(g, borderPen, innerRect);
            }
        }

        /// <summary>
        /// halfSize only shrinks the font; the rectangle's size comes from the geometry.
        /// </summary>
        private void drawSpecialRegion(Graphics g, SpecialContentRegion specialRegion, Brush letterBrush, bool halfSize)
        {
            Rectangle region = regionGeometry.GetVisibleRegionArea(specialRegion.Position);
            switch (AdditionalSettings.SpecialRegionsDisplayMode)
            {
                case ShortMessagesKeyboardSettings._RegionDisplayMode.Text:
                    if (string.IsNullOrWhiteSpace(specialRegion.Text))
                    {
                        throw new Exception("No region text provided");
                    }
                    break;
                case ShortMessagesKeyboardSettings._RegionDisplayMode.Image:
                    break;
                case ShortMessagesKeyboardSettings._RegionDisplayMode.TextAndImage:
                    break;
            }
            switch (AdditionalSettings.SpecialRegionsDisplayMode)
            {
                case ShortMessagesKeyboardSettings._RegionDisplayMode.Text:
                    drawStringInCenter(g, specialRegion.Text, region, letterBrush, false, halfSize);
                    break;
                case ShortMessagesKeyboardSettings._RegionDisplayMode.Image:
                    drawScaledImage(g, specialRegion.Image, region);
                    break;
                case ShortMessagesKeyboardSettings._RegionDisplayMode.TextAndImage:
                    // Corners whose center lies right of the area's middle put the picture on the
                    // outer, right side. With a 300-pixel cell and a margin of 10, the picture is
                    // 85 pixels wide, and the text starts 5 pixels after it with a width of 185.
                    // That leaves 15 pixels of the cell after the last part.
                    bool right = ((region.Left + region.Right) / 2) > area.Width / 2;
                    Rectangle bitmapRect;
                    Rectangle stringRect;
                    int margin = 10;
                    if (!right)
                    {
                        bitmapRect = new Rectangle(region.X + margin, region.Y + margin, region.Width / 3 - 3 * margin / 2, region.Height - 2 * margin);
                        stringRect = new Rectangle(bitmapRect.Right + margin / 2, region.Y + margin, 2 * region.Width / 3 - 3 * margin / 2, region.Height - 2 * margin);
                    }
                    else
                    {
                        stringRect = new Rectangle(region.X + margin, region.Y + margin, 2 * region.Width / 3 - 3 * margin / 2, region.Height - 2 * margin);
                        bitmapRect = new Rectangle(stringRect.Right + margin / 2, region.Y + margin, region.Width / 3 - 3 * margin / 2, region.Height - 2 * margin);
                    }
                    drawScaledImage(g, specialRegion.Image, bitmapRect);
                    drawStringInCenter(g, specialRegion.Text, stringRect, letterBrush, false, halfSize);
                    break;
            }

            //frame
            if (AdditionalSettings.SpecialRegionBorderVisible)
            {
                Pen borderPen = new Pen(letterBrush, AdditionalSettings.BorderWidth);

                Rectangle innerRect = region;

                int margin = AdditionalSettings.BorderMargin;
                innerRect = new Rectangle(innerRect.X + margin, innerRect.Y + margin, innerRect.Width - 2 * margin, innerRect.Height - 2 * margin);

                drawRectangle(g, borderPen, innerRect);
            }
        }

        /// <summary>
        /// Draws visibleText, or an ellipsis when it is empty, in a filled and framed box at
        /// (100,30). The box is sized to the measured text plus innerMargin on each side and uses
        /// the message font and colors.
        /// </summary>
        private int drawMessage(Graphics g, Font font, int outerMargin, int innerMargin)
        {
            string s = visibleText;
            if (string.IsNullOrWhiteSpace(s))
            {
                s = "...";
            }

            Font f = AdditionalSettings.MessageFont;
            SizeF size = g.MeasureString(s, f);

            int width = (int)(size.Width + 2 * innerMargin);
            int height = (int)(size.Height + 2 * innerMargin);
            Rectangle messageRect = new Rectangle(100, 30, width, height);

            Pen borderPen = new Pen(AdditionalSettings.MessageBorderColor, AdditionalSettings.BorderWidth);
            Brush backgroundBrush = new SolidBrush(AdditionalSettings.MessageBackgroundColor);
            Brush foregroundBrush = new SolidBrush(AdditionalSettings.MessageForegroundColor);

            fillRectangle(g, backgroundBrush, messageRect);
            drawRectangle(g, borderPen, messageRect);
            g.DrawString(s, f, foregroundBrush, messageRect.Location.X + innerMargin, messageRect.Location.Y + innerMargin);

            return height;
        }

        protected bool isAreaChanged(Rectangle area)
        {
            return !this.area.Equals(area);
        }

        /// <summary>
        /// Rebuilds the geometry and registers the gaze areas again only when the area changes, so
        /// gaze input starts working only after the first call. The grid sits 50 pixels in from the
        /// sides and the bottom and 150 pixels from the top, leaving room for the header. For
        /// example, a 1920×1080 area gives a 1820×880 grid at (50,150), with 606×293 cells.
        /// </summary>
        public void DrawKeyboard(Graphics g, Rectangle area)
        {
            if (regionGeometry == null || isAreaChanged(area))
            {
                this.area = area;
                int margin = 50;
                Rectangle containerArea = new Rectangle(area.Left + margin, area.Top + 3 * margin, area.Width - 2 * margin, area.Height - 4 * margin);
                regionGeometry = new RegionGeometry(containerArea, AdditionalSettings.SpecialRegionsSize, AdditionalSettings.EnlargedGazeRegions);
                defineRegions();
            }

            Brush letterBrush = new SolidBrush(Settings.DefaultLetterColor);
            if (inactive)
            {
                letterBrush = new SolidBrush(Settings.InactiveLetterColor);
            }
            Font font = new Font(FontFamily.GenericSansSerif, 20);

            // The header is drawn either as plain text or, with ShowTextAsMessage, as a boxed
            // message.
            if (!AdditionalSettings.ShowTextAsMessage)
            {
                g.DrawString(visibleText, font, letterBrush, 100, 30);
            }
            else
            {
                drawMessage(g, font, 30, 10);
            }

            Brush reactionBrush = new SolidBrush(Settings.ActivatedLetterColor);
            if (inactive)
            {
                reactionBrush = new SolidBrush(Settings.InactiveLetterColor);
            }

            // With half-size corners, the corner labels use the smaller font so that they fit.
            bool half = AdditionalSettings.SpecialRegionsSize == ShortMessagesKeyboardSettings._SpecialRegionsSize.Half;

            if (isBackRegionVisible())
            {
                drawSpecialRegion(g, specialRegionBack, reactionBrush, half);
            }
            if (AdditionalSettings.ShowCancelButton)
            {
                drawSpecialRegion(g, specialRegionCancel, reactionBrush, half);
            }

            // A leaf has no children, so at a leaf only the header, Back, Cancel and the
            // Reset/Send pair are drawn.
            if (currentRegion.Childes != null && currentRegion.Childes.Count > 0)
            {
                Dictionary<ContentPosition, ContentRegion> page = currentRegion.Childes[currentPage];
                if (page != null && page.Count > 0)
                {
                    foreach (ContentRegion subregion in page.Values)
                    {
                        drawRegion(g, subregion, letterBrush);
                    }
                }

                if (isPreviousPageRegionVisible())
                {
                    drawSpecialRegion(g, specialRegionPreviousPage, reactionBrush, half);
                }
                if (isNextPageRegionVisible())
                {
                    drawSpecialRegion(g, specialRegionNextPage, reactionBrush, half);
                }
                if (isLastMessagesRegionVisible())
                {
                    drawSpecialRegion(g, specialRegionLastMessages, reactionBrush, half);
                }
            }

            if (isResetAndCloseRegionsVisible())
            {
                // At a leaf, the message is drawn large in the middle of the whole area, over the
                // empty grid.
                drawStringInCenter(g, visibleText, area, new SolidBrush(Settings.ReactionLetterColor), false, false);                
                if(AdditionalSettings.ShowResetButton)
                {
                    drawSpecialRegion(g, specialRegionReset, reactionBrush, half);
                }
                drawSpecialRegion(g, specialRegionSend, reactionBrush, half);
            }

            // Highlights the cell under gaze and, while the gaze dwells there, draws a progress
            // line along the cell's top edge.
            if (activatedRegionPosition != ContentPosition.None)
            {
                Rectangle activatedRect = regionGeometry.GetVisibleRegionArea(activatedRegionPosition);

                int margin = AdditionalSettings.BorderMargin;
                Rectangle innerActivatedRect = new Rectangle(activatedRect.X + margin, activatedRect.Y + margin, activatedRect.Width - 2 * margin, activatedRect.Height - 2 * margin);

                Pen reactionPen = new Pen(Settings.ReactionLetterColor, 3);
                drawRectangle(g, reactionPen, innerActivatedRect);

                // The line runs from offset to offset + value × (width − 2 × offset). For example,
                // with an inner width of 280, a BorderWidth of 2 (offset 8) and a value of 0.5, it
                // ends 132 pixels after its start. With rounded corners the radius is added to the
                // horizontal offset so the line stays clear of the curves, while the vertical
                // position keeps the unrounded offset.
                if (activatedRegionProgressBarValue > 0)
                {
                    float offset = AdditionalSettings.BorderWidth * 4;
                    float undestroedOffset = offset;
                    if (AdditionalSettings.RoundedRectangles)
                    {
                        offset += (int)(AdditionalSettings.RoundedRectangleRadius * innerActivatedRect.Width);
                    }
                    Pen progressPen = new Pen(Settings.ReactionLetterColor, AdditionalSettings.BorderWidth);
                    g.DrawLine(progressPen, innerActivatedRect.Left + offset, innerActivatedRect.Top + undestroedOffset, innerActivatedRect.Left + offset + (float)activatedRegionProgressBarValue * (innerActivatedRect.Width - 2 * offset), innerActivatedRect.Top + undestroedOffset);
                }
            }
        }

        public event EventHandler RedrawRequired;

        protected void onRedrawRequired()
        {
            if (RedrawRequired != null)
            {
                RedrawRequired(this, EventArgs.Empty);
            }
        }

        #endregion

        /// <summary>
        /// Handles a click in screen coordinates, and also every gaze selection, which onSelected
        /// turns into a cell center. The checks are separate ifs run in order, and each one reads
        /// state that an earlier branch may have just changed.
        /// </summary>
        public void MouseClicked(Point cursorLocation)
        {
            if (regionGeometry == null)
            {
                return;
            }
            if (isBackRegionVisible() && regionGeometry.BackRect.Contains(cursorLocation))
            {
                backSelection();
            }
            // The cancel corner empties the text before asking the host to close, so the host then
            // reads an empty Text.
            if (regionGeometry.CancelRect.Contains(cursorLocation))
            {
                Clear();
                onClosingRequired();
            }
            
            if (isPreviousPageRegionVisible() && regionGeometry.PreviousPageOrResetRect.Contains(cursorLocation))
            {
                pageSelection(currentPage - 1);
            }
            if (isNextPageRegionVisible() && regionGeometry.NextPageOrCloseRect.Contains(cursorLocation))
            {
                pageSelection(currentPage + 1);
                // One action per selection: on the page reached this corner may be Last messages.
                return;
            }
            if (isResetAndCloseRegionsVisible())
            {
                if (AdditionalSettings.ShowResetButton && regionGeometry.PreviousPageOrResetRect.Contains(cursorLocation))
                {
                    resetKeyboard();
                }
                if (regionGeometry.NextPageOrCloseRect.Contains(cursorLocation))
                {
                    // Sending copies the shown leaf text into Text, which raises TextChanged. It
                    // then records the text in memory and in the history file, and asks the host
                    // to close.
                    Text = visibleText;
                    lastMessages.Add(Text);
                    saveLastMessages();
                    onClosingRequired();
                }
            }
            // This applies only at the root, on its last page, where Next page does not take the
            // NextPageOrClose corner.
            if (isLastMessagesRegionVisible() && regionGeometry.NextPageOrCloseRect.Contains(cursorLocation))
            {
                // Takes the same steps as regionSelection but gives no voice feedback; Back from
                // here returns to the root.
                ContentRegion subregion = lastMessagesRegion;
                currentPage = 0;
                regionsHistory.Push(currentRegion);
                currentRegion = subregion;
                visibleText = subregion.Text;

                defineRegions();

                onRedrawRequired();
            }

            // A content cell is entered only when the current page has a child at that position,
            // so clicks on empty cells or on corners fall through.
            ContentPosition position = regionGeometry.RegionPositionFromMousePoint(cursorLocation);
            if (!currentRegion.IsLeaf && currentRegion.Childes.ContainsKey(currentPage) && currentRegion.Childes[currentPage].ContainsKey(position))
            {
                regionSelection(currentPage, position);
            }
        }

        

        public event EventHandler ClosingRequired;

        protected void onClosingRequired()
        {
            if (ClosingRequired != null)
            {
                ClosingRequired(this, EventArgs.Empty);
            }
        }

        private GazeSmoothingFilter filter;

        private Control container;

        /// <summary>
        /// Created in defineRegions the first time the geometry exists.
        /// </summary>
        private GazeDwellTimeControlsManager regionsManager;

        /// <summary>
        /// Null until the first DrawKeyboard call.
        /// </summary>
        private RegionGeometry regionGeometry;

        private bool inactive;

        /// <summary>
        /// The cell under gaze, drawn highlighted; it is None when no cell is being looked at.
        /// </summary>
        private ContentPosition activatedRegionPosition = ContentPosition.None;

        /// <summary>
        /// The dwell progress reported by the manager, drawn as the length of the highlight line.
        /// </summary>
        private double activatedRegionProgressBarValue = 0;

        /// <summary>
        /// Fires once: it stops its own timer, ends the inactive colors and requests a redraw.
        /// </summary>
        private void initialActivationTimer_Tick(object sender, EventArgs e)
        {
            initialActivationTimer.Stop();
            inactive = false;
            onRedrawRequired();
        }

        /// <summary>
        /// A manager region id is mapped back through the geometry: the id gives a shape, and the
        /// shape's center gives the point that is matched against the gaze areas.
        /// </summary>
        private Point pointFromRegionId(int regionId)
        {
            return regionsManager.GetRegionShape(regionId).Center.ToPoint().ToSystemDrawingPoint();
        }

        private ContentPosition regionPositionFromRegionId(int regionId)
        {
            Point point = pointFromRegionId(regionId);
            return regionGeometry.RegionPositionFromGazePoint(point);
        }

        /// <summary>
        /// Converts a gaze region to the center of its visible cell, which MouseClicked can
        /// hit-test. The center of an enlarged gaze area may lie off screen and outside every
        /// visible cell; for example, CrossLeft's gaze center is (-150,300) in a 900×600 grid.
        /// </summary>
        private Point visibleRegionCenterFromRegionId(int regionId)
        {
            ContentPosition position = regionPositionFromRegionId(regionId);
            return regionGeometry.GetVisibleRegionArea(position).ToBrivaRixRectangle().Center.ToPoint().ToSystemDrawingPoint();
        }

        /// <summary>
        /// Registers the manager's regions for the current node and page, following DrawKeyboard's
        /// visibility rules so that only the cells and corners drawn can be selected. It must run
        /// after every change of currentRegion, currentPage or geometry, and it returns early until
        /// DrawKeyboard has built the geometry.
        /// </summary>
        private void defineRegions()
        {
            if (regionGeometry == null)
            {
                return;
            }

            if (regionsManager == null)
            {
                // The manager starts with the current Enabled value and the keyboard's dwell,
                // activation and inactivity settings.
                regionsManager = new BrivaRix.Eyetracking.GazeDwellTimeControlsManager(Settings.Eyetracker, filter, Settings.DwellTime, Settings.ActivationTime, Settings.EyeSide, Settings.InitialInactivityTime, GazeDwellTimeControlsManager.ManagerControlType.Eyetracker, container) { Enabled = enabled };
            }
            else
            {
                regionsManager.RemoveAllRegions();
            }

            // All regions share these four callbacks. Each callback finds the position from the
            // region id through the geometry, not from the order in which regions were added.
            Action<int, RegionStateChangedEventArgs> onSelected = delegate(int regionId, RegionStateChangedEventArgs e)
            {
                Point regionCenter = visibleRegionCenterFromRegionId(regionId);
                // MouseClicked may call defineRegions, which replaces all regions while this
                // callback is running. The progress value is then reset for the new screen.
                MouseClicked(regionCenter);
                activatedRegionProgressBarValue = 0;
                onRedrawRequired();
            };

            Action<int, RegionStateChangedEventArgs> onEntered = delegate(int regionId, RegionStateChangedEventArgs e)
            {
                activatedRegionPosition = regionPositionFromRegionId(regionId);
                activatedRegionProgressBarValue = 0;
                onRedrawRequired();
            };

            Action<int, RegionStateChangedEventArgs> onLeft = delegate(int regionId, RegionStateChangedEventArgs e)
            {
                activatedRegionPosition = ContentPosition.None;
                activatedRegionProgressBarValue = 0;
                onRedrawRequired();
            };

            // The Percent reported by the manager becomes the factor for the progress line's
            // length.
            Action<int, RegionActivationProgressEventArgs> onHovered = delegate(int regionId, RegionActivationProgressEventArgs e)
            {
                activatedRegionPosition = regionPositionFromRegionId(regionId);
                activatedRegionProgressBarValue = e.Percent;
                onRedrawRequired();
            };

            //reset progress bar in any situation
            onLeft(0, new RegionStateChangedEventArgs(0, null, new Point(), new Point()));

            bool enlarge = AdditionalSettings.EnlargedGazeRegions;

            if (isBackRegionVisible())
            {
                regionsManager.AddRegion(regionGeometry.GetGazeRegionArea(ContentPosition.Back, enlarge), true, onSelected, onEntered, onLeft, onHovered);
            }
            if (AdditionalSettings.ShowCancelButton)
            {
                regionsManager.AddRegion(regionGeometry.GetGazeRegionArea(ContentPosition.Cancel, enlarge), false, onSelected, onEntered, onLeft, onHovered);
            }

            if (currentRegion.Childes != null && currentRegion.Childes.Count > 0)
            {
                Dictionary<ContentPosition, ContentRegion> page = currentRegion.Childes[currentPage];
                if (page != null && page.Count > 0)
                {
                    foreach (ContentRegion subregion in page.Values)
                    {
                        regionsManager.AddRegion(regionGeometry.GetGazeRegionArea(subregion.Position, enlarge), false, onSelected, onEntered, onLeft, onHovered);
                    }
                }

                if (isPreviousPageRegionVisible())
                {
                    regionsManager.AddRegion(regionGeometry.GetGazeRegionArea(ContentPosition.PreviousPageOrReset, enlarge), true, onSelected, onEntered, onLeft, onHovered);
                }
                if (isNextPageRegionVisible())
                {
                    regionsManager.AddRegion(regionGeometry.GetGazeRegionArea(ContentPosition.NextPageOrClose, enlarge), true, onSelected, onEntered, onLeft, onHovered);
                }
                if (isLastMessagesRegionVisible())
                {
                    // Next page is not visible here, so the corner has this region only.
                    regionsManager.AddRegion(regionGeometry.GetGazeRegionArea(ContentPosition.NextPageOrClose, enlarge), false, onSelected, onEntered, onLeft, onHovered);
                }
            }

            // At a leaf, the Reset and Send corners are the only selectable areas other than Back
            // and Cancel.
            if (isResetAndCloseRegionsVisible())
            {
                if (AdditionalSettings.ShowResetButton)
                {
                    regionsManager.AddRegion(regionGeometry.GetGazeRegionArea(ContentPosition.PreviousPageOrReset, enlarge), false, onSelected, onEntered, onLeft, onHovered);
                }

                regionsManager.AddRegion(regionGeometry.GetGazeRegionArea(ContentPosition.NextPageOrClose, enlarge), false, onSelected, onEntered, onLeft, onHovered);
            }
        }
    }
}
