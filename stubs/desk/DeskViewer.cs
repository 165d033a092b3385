// Stand-in for the desk's document preview control, which this platform does not have: a picture
// box that shows the first page of a desk document (.xdw, .xbd) as the stand-in stores it. A page
// without an image is shown as a blank page of its size.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DravoNor.FB.SymeDor.Toolkit
{
    /// <summary>Shows the first page of a desk document.</summary>
    public class DeskViewer : PictureBox
    {
        public DeskViewer()
        {
            this.SizeMode = PictureBoxSizeMode.Zoom;
            this.BackColor = SystemColors.AppWorkspace;
        }

        /// <summary>Shows the document's first page; no path or an unreadable file clears the view.</summary>
        /// <returns>true when a page is shown</returns>
        public bool ShowDocument(string path)
        {
            Image old = this.Image;
            this.Image = null;
            if (old != null)
            {
                old.Dispose();
            }
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return false;
            }
            try
            {
                DeskDocument doc = DeskDocument.Load(path);
                if (doc.Pages.Count == 0)
                {
                    return false;
                }
                DeskPage page = doc.Pages[0];
                if (page.Image.Length != 0)
                {
                    this.Image = new Bitmap(Image.FromStream(new MemoryStream(page.Image)));
                }
                else
                {
                    Bitmap blank = new Bitmap(Math.Max(page.Width, 1), Math.Max(page.Height, 1));
                    using (Graphics g = Graphics.FromImage(blank))
                    {
                        g.Clear(Color.White);
                    }
                    this.Image = blank;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
