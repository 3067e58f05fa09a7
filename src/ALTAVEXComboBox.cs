/*
 * Extends the WinForms combo box with a painted border, focus colours and keyboard rules that join
 * list navigation with moving focus between controls. A key passes through ProcessCmdKey first,
 * which may consume it. If it is not consumed, it reaches OnKeyDown, OnKeyPress and OnKeyUp, and
 * each of these acts on DroppedDown and SelectedIndex. SetDataSource binds a table on the UI
 * thread and then applies DefaultSelectedIndex. With the default of -1 nothing is selected, so the
 * next OnEnter opens the list.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

#pragma warning disable IDE0051
#pragma warning disable IDE1006

namespace JalsaVan
{
    public class ALTAVEXComboBox : ComboBox
    {
        /// <summary>
        /// Read only by SetDataSource; changing it later does not change the current selection.
        /// </summary>
        private int defaultSelectedIndex = -1;
        private IContainer components = null;

        public ALTAVEXComboBox()
        {
            InitializeComponent();
            DoubleBuffered = true;
            Font = new Font("Segoe UI Semibold", 11);
            ForeColor = Color.Navy;
            Anchor = AnchorStyles.Left | AnchorStyles.Right;
            // Lets the drop-down height follow MaxDropDownItems instead of snapping to whole
            // items.
            IntegralHeight = false;
            MaxDropDownItems = 10;
            FlatStyle = FlatStyle.Flat;
        }

        protected override void WndProc(ref Message m)
        {
            // The base paint runs first, so the border drawn afterwards stays on top of the
            // flat-style drawing.
            base.WndProc(ref m);
            if (m.Msg == 0xf)  // WM_PAINT
            {
                // Disabled boxes keep the base drawing without the grey border.
                if (Enabled)
                {
                    using (var g = Graphics.FromHwnd(Handle))
                    {
                        // Covers the whole control, so DrawBorder draws along its outer edge.
                        var r = new Rectangle(0, 0, Width, Height);
                        ControlPaint.DrawBorder(g, r, Color.Gray, ButtonBorderStyle.Solid);
                    }
                }
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            BackColor = Color.LightCyan;
            ForeColor = Color.Black;
            // Opens the list on entry only when there is something to pick and nothing is picked
            // yet, for example right after SetDataSource with DefaultSelectedIndex -1.
            if (SelectedIndex == -1 && Items.Count > 0 )
                DroppedDown = true;
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            BackColor = Color.White;
            ForeColor = Color.Navy;
            base.OnLeave(e);
        }

        /// <summary>
        /// keyData includes modifiers, so these cases match only unmodified keys. Returning true
        /// consumes the key before OnKeyDown sees it; a break hands it to the base processing and
        /// then to the key events.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData) 
            {
                // With the list closed, Return moves to the next control; with it open, Return
                // only closes the list and keeps the highlighted item.
                case Keys.Return:
                    if (!DroppedDown)
                        SendKeys.Send("{TAB}");
                    else
                        DroppedDown = false;
                    return true;
                // Up is passed on only when the list is open and an item is selected, so it moves
                // within the list. Otherwise it is swallowed here, and OnKeyUp may send Shift+Tab.
                case Keys.Up:
                    if (DroppedDown)
                    {
                        if (SelectedIndex == -1)
                        {
                            return true;
                        }
                        else
                            break;
                    }
                    else
                        return true;
                // With the list closed and an item chosen, Down moves to the next control; with
                // nothing chosen, it falls through to OnKeyDown, which also tabs. With the list
                // open, Down moves through the items.
                case Keys.Down:
                    if (!DroppedDown)
                    {
                        if (SelectedIndex > -1)
                        {
                            SendKeys.Send("{TAB}");
                            return true;
                        }
                        break;
                    }
                    else
                        break;
                // Clears the choice and closes the list, so the box goes back to the no-selection
                // state that makes OnEnter open the list.
                case Keys.Delete:
                    DroppedDown = false;
                    SelectedIndex = -1;
                    return true;
                case Keys.Left:
                case Keys.Right:
                    return true;
                // Escape is consumed only when it closes an open list; otherwise the base
                // processing gets it.
                case Keys.Escape:
                    if (DroppedDown)
                    {
                        DroppedDown = false;
                        return true;
                    }
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Only the default branch calls the base method, so KeyDown handlers never see Return,
        /// Space, Up or Down.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    e.SuppressKeyPress = true;
                    e.Handled = true;
                    break;
                // Suppressing the key press matters here: otherwise OnKeyPress would set
                // DroppedDown to true again right after the toggle closed the list.
                case Keys.Space:
                    e.SuppressKeyPress = true;
                    DroppedDown = !DroppedDown;
                    e.Handled = true;
                    break;
                case Keys.Up:
                    if (SelectedIndex == -1)
                    {
                        e.SuppressKeyPress = true;
                        e.Handled = true;
                    }
                    break;
                // KeyCode ignores modifiers, so a closed list also tabs forward on Shift+Down.
                case Keys.Down:
                    if (!DroppedDown)
                    {
                        e.SuppressKeyPress = true;
                        SendKeys.Send("{TAB}");
                        e.Handled = true;
                    }
                    break;
                default:
                    base.OnKeyDown(e);
                    break;
            }
        }

        /// <summary>
        /// Any character key that reaches here opens the list, so typing always shows the matching
        /// items.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            DroppedDown = true;
            base.OnKeyPress(e);
        }
        /// <summary>
        /// Up moves focus back only on key up: always when the list is closed, and when it is open
        /// only if nothing is selected. With an open list and a selection, the key-up does nothing.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Up:
                    if (!DroppedDown)
                    {
                        e.SuppressKeyPress = true;
                        SendKeys.Send("+{TAB}");
                        e.Handled = true;
                    }
                    else
                    {
                        if (SelectedIndex == -1)
                        {
                            e.SuppressKeyPress = true;
                            SendKeys.Send("+{TAB}");
                            e.Handled = true;
                        }
                    }
                    break;
                default:
                    base.OnKeyUp(e);
                    break;
            }
        }

        public void SetDataSource(DataTable dataTable, string valueMember, string displayMember)
        {
            // Invoke runs the binding on the control's UI thread and waits for it to finish, so a
            // worker thread can call this method.
            this.Invoke(new Action(() =>
            {
                BeginUpdate();
                try
                {
                    this.DataSource = dataTable;
                    this.ValueMember = valueMember;
                    this.DisplayMember = displayMember;
                    // Binding a table normally selects its first row, so this line replaces that
                    // choice with the default. The value must be -1 or a valid row index.
                    this.SelectedIndex = defaultSelectedIndex;
                }
                finally
                {
                    EndUpdate();
                }
            }));
        }

        /// <summary>
        /// Shown in the designer's property grid under this category.
        /// </summary>
        [Description("Default selected index to select after setting datasource")]
        [Category("ALTAVEXProperties")]
        public int DefaultSelectedIndex
        {
            get
            {
                return defaultSelectedIndex;
            }
            set
            {
                defaultSelectedIndex = value;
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
