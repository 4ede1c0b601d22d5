/*
 * Moves the system pointer to each point assigned through Location, hiding it while its rectangle
 * overlaps a fixed screen area and showing it again once it leaves. The constructor sizes that
 * rectangle from a cursor built from the scaled bitmap, and each update moves the rectangle before
 * testing overlap. The hide flag makes Hide and Show run only when the state changes.
 */
using System;
using System.Windows.Forms;
using BrivaRix.Eyetracking;
using System.Drawing;

namespace BrivaRix.Eyetracking.YouTube
{
    /// <summary>
    /// class for setting coursor icon and location 
    /// when the mouse enter YouTube player window,current cursor
    /// will hide.
    /// </summary>
    public class GazeCursor
    {
        private Rectangle _offlineArea;
        private Boolean hide=false;
        private Form _form;
        public Point Location
        {
            set
            {
                UpdatePosition(value);
            }
        }
        /// <summary>
        /// Top-left follows the pointer, while width and height stay as set in the constructor.
        /// </summary>
        private Rectangle _cursorAre;
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="offlineArea">YouTube player Area</param>
        /// <param name="bitmap">cursor picture</param>
        /// <param name="size">new size of cursor</param>
        /// <param name="form">main form</param>
        /// <param name="cursor">original cursor</param>
        public GazeCursor(Rectangle offlineArea,Bitmap bitmap,Size size,Form form,Cursor cursor)
        {
            this._offlineArea = offlineArea;
            _form = form;
            Bitmap temp = new Bitmap(bitmap, size);
            cursor = new Cursor(temp.GetHicon());
            _cursorAre = new Rectangle(Cursor.Position.X, Cursor.Position.Y, cursor.Size.Width, cursor.Size.Height);
        }

        private void UpdatePosition(Point point)
        {
            
            
            Cursor.Position = point;
            _cursorAre.X = point.X;
            _cursorAre.Y = point.Y;
            // The whole rectangle counts, so a 32x32 pointer at (90,90) already overlaps an area
            // starting at (100,100).
            if (_offlineArea.IntersectsWith(_cursorAre))
            {
                

                if (!hide)
                {

                    Cursor.Hide();
                    hide = true;
                    
                }

            }
            else
            {
                if (hide == true)
                {
                    Cursor.Show();
                    hide = false;
                }
            }
            

        }
        /// <summary>
        /// Scales the bitmap, then wraps its icon handle in a cursor.
        /// </summary>
        public static Cursor CreateCursor(Bitmap bmp, Size size)
        {
            using (Bitmap temp = new Bitmap(bmp, size))
                return new Cursor(temp.GetHicon());
        }
    }
    
}
