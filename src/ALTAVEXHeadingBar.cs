using System.Drawing;
using System.Windows.Forms;

namespace JalsaVan
{
    /// <summary>
    /// Heading strip across the top of a form: HeadingText in HeadingFont, white on slate grey.
    /// </summary>
    public class ALTAVEXHeadingBar : Label
    {
        public ALTAVEXHeadingBar()
        {
            DoubleBuffered = true;
            BackColor = Color.SlateGray;
            ForeColor = Color.White;
            TextAlign = ContentAlignment.MiddleCenter;
        }

        public string HeadingText { get { return Text; } set { Text = value; } }
        public Font HeadingFont { get { return Font; } set { Font = value; } }
    }
}
