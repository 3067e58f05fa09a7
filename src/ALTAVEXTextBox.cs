/*
 * Extends the text box with upper-case entry, focus colours and Tab-style navigation, and can
 * filter typed characters by SetInputType. OnKeyDown and OnKeyUp move focus on Return, Down and Up
 * and then always call the base method. OnKeyPress always rejects the apostrophe. In Decimal or
 * Integer mode it also limits which characters are accepted and how many, using the current Text
 * and IntegralLength.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;

#pragma warning disable IDE1006
#pragma warning disable IDE0051

namespace JalsaVan
{
    public class ALTAVEXTextBox : TextBox
    {
        /// <summary>
        /// None and String add no filtering beyond the apostrophe rule.
        /// </summary>
        public enum InputType { None, String, Decimal, Integer }
        public InputType SetInputType { get; set; }
        /// <summary>
        /// The largest Text length at which a digit is still accepted before any decimal point
        /// (Decimal) or at all (Integer); it defaults to 9 in the constructor.
        /// </summary>
        public int IntegralLength { get; set; }

        private IContainer components = null;

        public ALTAVEXTextBox()
        {
            InitializeComponent();
            DoubleBuffered = true;
            Font = new Font("Segoe UI Semibold" , 11);
            ForeColor = Color.Navy;
            Anchor = AnchorStyles.Left | AnchorStyles.Right;
            CharacterCasing = CharacterCasing.Upper;
            IntegralLength = 9;
            BorderStyle = BorderStyle.FixedSingle;
        }

        protected override void OnEnter(EventArgs e)
        {
            // Puts the caret after the existing text on entry, so typing adds to the value.
            SelectionStart = Text.Length;
            BackColor = Color.LightCyan;
            ForeColor = Color.Black;
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            BackColor = Color.White;
            ForeColor = Color.Navy;
            base.OnLeave(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                case Keys.Down:
                    e.SuppressKeyPress = true;
                    SendKeys.Send("{TAB}");
                    e.Handled = true;
                    break;
                case Keys.Up:
                    e.SuppressKeyPress = true;
                    e.Handled = true;
                    break;
            }
            // The base method is always called, so KeyDown handlers see every key, including those
            // already handled above.
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    e.SuppressKeyPress = true;
                    SendKeys.Send("+{TAB}");
                    e.Handled = true;
                    break;
            }
            base.OnKeyUp(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Rejected in every mode, including None and String.
            if (e.KeyChar == '\'')
                e.Handled = true;
            switch (SetInputType)
            {
                // Control characters such as Backspace always pass. A second point, any other
                // non-digit, a digit once Text reaches IntegralLength with no point, and any
                // character once a point has three digits after it are all rejected. With 9,
                // "123456789" refuses a digit but takes "." and "12.34" accepts one more digit,
                // while "12.345" accepts nothing more.
                case InputType.Decimal:
                    if (!Char.IsControl(e.KeyChar))
                    {
                        if ((e.KeyChar == '.') && (Text.Contains('.')))
                            e.Handled = true;
                        else if (!Char.IsDigit(e.KeyChar) && !(e.KeyChar == '.'))     // not valid, not digit, not decimal
                            e.Handled = true;
                        else if (Char.IsDigit(e.KeyChar) && !Text.Contains('.') && !(Text.Length < IntegralLength))
                            e.Handled = true;
                        else if (Text.Contains('.') && Regex.IsMatch(Text, @"\.\d\d\d"))
                            e.Handled = true;
                    }
                    break;
                // Digits only, so a minus sign is rejected; with IntegralLength 9 a tenth digit is
                // refused.
                case InputType.Integer:
                    if (!Char.IsControl(e.KeyChar)) // backspace
                    {
                        if (!Char.IsDigit(e.KeyChar))     // not valid
                            e.Handled = true;
                        else if (!(Text.Length < IntegralLength))
                            e.Handled = true;
                    }
                    break;
            }
            base.OnKeyPress(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
