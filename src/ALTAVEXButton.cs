/*
 * Flat-styled button that fills its container, changes colour while it holds focus, and turns
 * arrow keys into focus moves, so a layout of these buttons can be walked with the keyboard. Right
 * and Down move focus forward, Left and Backspace move it back, and Up moves it back when the key
 * is released.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace JalsaVan
{
    public class ALTAVEXButton : Button
    {
        private IContainer components = null;
        public ALTAVEXButton()
        {
            InitializeComponent();
            DoubleBuffered = true;
            Dock = DockStyle.Fill;
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            FlatAppearance.MouseOverBackColor = Color.DeepSkyBlue;
            Font = new Font("Segoe UI Semibold", 10);
            ForeColor = Color.White;
            BackColor = Color.SlateGray;
        }

        /// <summary>
        /// OnLeave restores the same SlateGray that the constructor sets, so the two colours must
        /// be changed together.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            BackColor = SystemColors.Highlight;
            base.OnEnter(e);
        }
        protected override void OnLeave(EventArgs e)
        {
            BackColor = Color.SlateGray;
            base.OnLeave(e);
        }

        /// <summary>
        /// Returning true marks the key as handled, so the base button does not act on it. Up is
        /// swallowed here on key-down, and the focus move for it happens in OnKeyUp.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Right:
                case Keys.Down:
                    SendKeys.Send("{TAB}");
                    return true;
                case Keys.Back:
                case Keys.Left:
                    SendKeys.Send("+{TAB}");
                    return true;
                case Keys.Up:
                    return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnKeyUp(KeyEventArgs kevent)
        {
            switch (kevent.KeyData)
            {
                case Keys.Up:
                    SendKeys.Send("+{TAB}");
                    return;
            }
            base.OnKeyUp(kevent);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
