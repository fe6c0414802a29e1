/*
 * Displays a picture box clipped to an ellipse that fills the control, with optional initials
 * drawn centred over the image in black.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace ADXAddIn8x8.MeetingControl.UserControls
{
    public class RoundPictureBox : PictureBox
    {
        public string Initials { get; set; }

        public RoundPictureBox()
        {
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            using (GraphicsPath grPath = new GraphicsPath())
            {
                // Width - 1 and Height - 1 keep the ellipse inside the control's pixel bounds; the
                // Region clips both drawing and mouse hits, and is rebuilt on each resize to match
                // the new size.
                grPath.AddEllipse(new Rectangle(0, 0, Width - 1, Height - 1));
                Region = new Region(grPath);
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            if (string.IsNullOrEmpty(Initials))
            {
                return;
            }
            pe.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            SizeF textSize = pe.Graphics.MeasureString(Initials, this.Font);
            PointF locationToDraw = new PointF();
            // Width / 2 is integer division, so a 41-pixel control with 20-pixel-wide text gives X
            // = 20 - 10 = 10.
            locationToDraw.X = (this.Width / 2) - (textSize.Width / 2);
            locationToDraw.Y = (this.Height / 2) - (textSize.Height / 2);
            pe.Graphics.DrawString(Initials, this.Font, Brushes.Black, locationToDraw);
        }
    }
}
