/*
 * Fills the period dialog with bad dates and checks that it refuses them: no UserInputEntered
 * event and a message in messageLabel.
 */
using System.Windows.Forms;
using Xunit;

namespace JalsaVan.Tests
{
    public class SelectPeriodTests
    {
        [Theory]
        [InlineData("01/07/2022", "30/06/2022", "The from date is after the to date.")]
        [InlineData("01/04/2022", "", "Enter both dates as dd/mm/yyyy.")]
        public void AWrongPeriodIsRefusedInTheDialog(string from, string to, string message)
        {
            using (SelectPeriodUI dialog = new SelectPeriodUI())
            {
                // The dialog is shown first because PerformClick does nothing on a button that
                // cannot be selected.
                dialog.Show();
                bool entered = false;
                // The handler is attached before the click, so any accepted period would set
                // entered.
                dialog.UserInputEntered += (sender, e) => entered = true;
                dialog.Controls.Find("fromDate", true)[0].Text = from;
                dialog.Controls.Find("toDate", true)[0].Text = to;
                ((Button)dialog.Controls.Find("okButton", true)[0]).PerformClick();
                // A refusal leaves the dialog open and quiet; ReportRun relies on this to spot
                // refused periods.
                Assert.False(entered);
                Assert.Equal(message, dialog.Controls.Find("messageLabel", true)[0].Text);
            }
        }
    }
}
