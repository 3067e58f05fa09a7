/*
 * Extends the masked text box into a fixed date entry of the form 00/00/0000. Typing overwrites
 * characters in place, and blank positions show as spaces. On entry, a deferred call puts the
 * caret at the start. Key handling lets digits fill the mask, blocks Space and Delete, and makes
 * Backspace move the caret left instead of deleting. Return and Down move focus forward, and Up
 * moves it back on key up.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

#pragma warning disable IDE0051
#pragma warning disable IDE1006

namespace JalsaVan
{
    public class ALTAVEXDateMaskedTextBox : MaskedTextBox
    {
        private IContainer components = null;

        public ALTAVEXDateMaskedTextBox()
        {
            InitializeComponent();
            DoubleBuffered = true;
            BorderStyle = BorderStyle.FixedSingle;
            Font = new Font("Segoe UI Semibold" , 11);
            ForeColor = Color.Navy;
            Anchor = AnchorStyles.Left | AnchorStyles.Right;
            PromptChar = ' ';
            InsertKeyMode = InsertKeyMode.Overwrite;
            Mask = "00/00/0000";
        }

        /// <summary>
        /// Entering brings the caret back to the first digit, so a date is always typed from the
        /// start.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            // BeginInvoke defers the caret move until the current focus message is handled, so the
            // caret ends up at the start even if that handling sets it elsewhere.
            this.BeginInvoke(new Action(() =>
            {
                SelectionStart = 0;
            }));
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
                // Swallowed on key down; the Shift+Tab is sent from OnKeyUp.
                case Keys.Up:
                    e.SuppressKeyPress = true;
                    e.Handled = true;
                    break;
                // Neither key reaches the base control, so typed digits cannot be blanked or
                // shifted with them.
                case Keys.Space:
                case Keys.Delete:
                    e.SuppressKeyPress = true;
                    e.Handled = true;
                    break;
                // Backspace only steps the caret left and deletes nothing; with overwrite mode the
                // next digit replaces that character. For example, caret 3 becomes 2, while caret
                // 0 stays 0.
                case Keys.Back:    // Backspace
                    e.SuppressKeyPress = true;
                    e.Handled = true;
                    if (SelectionStart > 0)
                        SelectionStart -= 1;
                    SelectionLength = 0;
                    break;
                default:
                    base.OnKeyDown(e);
                    break;
            }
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
                default:
                    base.OnKeyUp(e);
                    break;
            }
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
