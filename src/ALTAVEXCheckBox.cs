/*
 * Extends the WinForms check box so that focus and check state set its look, and so that Return,
 * arrow and Backspace keys move focus by sending Tab or Shift+Tab. Entering applies the focus
 * look. Leaving, or a check change while the box lacks focus, applies the checked or unchecked
 * look, and both paths use the two shared static fonts. ProcessCmdKey consumes the navigation
 * keys, while Up is swallowed on key down and acted on in OnKeyUp.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

#pragma warning disable IDE0051
#pragma warning disable IDE1006

namespace JalsaVan
{
    public class ALTAVEXCheckBox : CheckBox
    {
        private IContainer components = null;
        // One font of each look for all such controls, so focus changes allocate none.
        private static readonly Font regularFont = new Font("Segoe UI", 10);
        private static readonly Font emphasisFont = new Font("Segoe UI Semibold", 11);

        public ALTAVEXCheckBox()
        {
            InitializeComponent();
            DoubleBuffered = true;
            Font = regularFont;
            ForeColor = Color.Purple;
            Anchor = AnchorStyles.Left;
        }

        protected override void OnEnter(EventArgs e)
        {
            Font = emphasisFont;
            ForeColor = Color.Black;
            BackColor = Color.LightCyan;
            base.OnEnter(e);
        }

        /// <summary>
        /// Clears the focus background and picks the resting look from Checked; without this the
        /// focus look set by OnEnter would stay after focus moves on.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            BackColor = SystemColors.Window;
            if(!Checked)
            {
                Font = regularFont;
                ForeColor = Color.Purple;
            }
            else
            {
                Font = emphasisFont;
                ForeColor = Color.Navy;
            }
            base.OnLeave(e);
        }

        /// <summary>
        /// keyData carries modifiers, so only unmodified keys match these cases; Shift+Down, for
        /// example, goes to the default branch. Returning true consumes the key, while Space is not
        /// listed and still reaches the base control, which toggles Checked.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData) 
            {
                case Keys.Return:
                case Keys.Right:
                case Keys.Down:
                    SendKeys.Send("{TAB}");
                    return true;
                case Keys.Back:
                case Keys.Left:
                    SendKeys.Send("+{TAB}");
                    return true;
                // Up is only swallowed here; the backward move is sent from OnKeyUp.
                case Keys.Up:
                    return true;
                default:
                    return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        /// <summary>
        /// The key-up message still arrives after ProcessCmdKey consumed the Up key down, so
        /// Shift+Tab is sent at this point; any other key goes to the base handler.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs kevent)
        {
            switch (kevent.KeyData)
            {
                case Keys.Up:
                    SendKeys.Send("+{TAB}");
                    break;
                default:
                    base.OnKeyUp(kevent); 
                    break;
            }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            // The look follows Checked (emphasised when checked) only when the box lacks focus;
            // while it is focused the focus colours stay and OnLeave sets the final look.
            if (!ContainsFocus)
            {
                Font = Checked ? emphasisFont : regularFont;
                ForeColor = Checked ? Color.Navy : Color.Purple;
            }
            base.OnCheckedChanged(e);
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
