/*
 * Drives the application's WinForms controls on shown forms and checks how they handle focus and
 * how they look: a GSTR-9 option box, the custom radio button, and the pick grid of a filter
 * dialog. Each test shows its form, moves focus with Select, and then calls Application.DoEvents
 * so that queued focus events such as Leave are processed before the asserts run.
 */
using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace JalsaVan.Tests
{
    public class ControlTests
    {
        [Fact]
        public void ACheckedGSTR9OptionBoxRaisesLeave()
        {
            using (SelectGSTR9OptionsUI options = new SelectGSTR9OptionsUI())
            {
                // Showing the dialog creates its handles; until then Select cannot move focus, so
                // Leave would not fire.
                options.Show();
                CheckBox calcGST = (CheckBox)options.Controls.Find("calcGSTCheckBox", true)[0];
                bool left = false;
                calcGST.Leave += (sender, e) => left = true;
                calcGST.Select();
                // Selecting another box in the same dialog takes focus off calcGST. The test never
                // sets Checked, so the first assert expects the box to start out checked.
                options.Controls.Find("adjustCNDNCheckBox", true)[0].Select();
                Application.DoEvents();
                Assert.True(calcGST.Checked);
                Assert.True(left);
            }
        }

        [Fact]
        public void ARadioButtonUncheckedByItsGroupTakesThePlainLookAndACheckedOneRaisesLeave()
        {
            using (Form form = new Form())
            {
                ALTAVEXRadioButton first = new ALTAVEXRadioButton(), second = new ALTAVEXRadioButton { Top = 30 };
                TextBox other = new TextBox { Top = 60 };
                form.Controls.AddRange(new Control[] { first, second, other });
                form.Show();
                // Checking first gives it Navy. Checking second unchecks first through the radio
                // group of their shared parent, and first must then show Purple.
                first.Checked = true;
                Assert.Equal(Color.Navy, first.ForeColor);
                second.Checked = true;
                Assert.False(first.Checked);
                Assert.Equal(Color.Purple, first.ForeColor);
                bool left = false;
                second.Leave += (sender, e) => left = true;
                second.Select();
                other.Select();
                Application.DoEvents();
                Assert.True(left);
            }
        }

        [Fact]
        public void SpaceInThePickGridMarksTheCurrentRowAndDoesNothingWhenNoRowMatches()
        {
            ALTAVEXReportingHomeUI.LoadFirm("ZGM");
            using (SelectFilterUI dialog = ALTAVEXReportingHomeUI.CreateFilterDialog("Sale_TaxWise_InvoiceWise_All"))
            {
                dialog.Show();
                dialog.Controls.Find("parameter0", true)[0].Select();
                Application.DoEvents();
                SearchAndSelectDGV pick = (SearchAndSelectDGV)dialog.Controls.Find("searchAndSelectDGV1", true)[0];
                Control filter = pick.Controls.Find("altavexTextBox1", true)[0];
                // The Space handler is private, so the test reaches it by reflection and calls it
                // as though the filter text box had raised KeyDown.
                MethodInfo keyDown = typeof(SearchAndSelectDGV).GetMethod("altavexTextBox1_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
                pick.DataGridView.CurrentCell = pick.DataGridView.Rows[0].Cells["name"];
                keyDown.Invoke(pick, new object[] { filter, new KeyEventArgs(Keys.Space) });
                DataGridViewRow marked = pick.DataGridView.Rows[0];
                Assert.True(Convert.ToBoolean(marked.Cells["selected"].Value));
                Assert.Equal(Color.LightPink, marked.DefaultCellStyle.BackColor);
                // A filter that matches no row leaves the grid with no current row. The second
                // Space must then mark nothing, so only the row marked before has selected true.
                pick.TextBoxFilter = "NO SUCH PARTY";
                Application.DoEvents();
                Assert.Null(pick.DataGridView.CurrentRow);
                keyDown.Invoke(pick, new object[] { filter, new KeyEventArgs(Keys.Space) });
                Assert.Single(((DataTable)((BindingSource)pick.DataGridView.DataSource).DataSource).Select("selected = true"));
            }
        }
    }
}
