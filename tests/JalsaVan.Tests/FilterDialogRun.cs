using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace JalsaVan.Tests
{
    /// <summary>
    /// Answers a filter dialog as a user would: April to June, the given choices, and in one
    /// parameter the rows with the given ids marked in the pick grid, then OK.
    /// </summary>
    internal static class FilterDialogRun
    {
        /// <param name="choices">Each choice set, as name=value: "stateCentral=CENTRAL|cashCredit=CASH".</param>
        public static UserInputParameters Answer(SelectFilterUI dialog, string choices = "", int parameter = -1, params string[] ids)
        {
            UserInputParameters userInput = null;
            using (dialog)
            {
                dialog.UserInputParametersSelected += (sender, e) => userInput = e.UserInputParameters;
                dialog.Show();
                dialog.Controls.Find("fromDate", true)[0].Text = "01/04/2022";
                dialog.Controls.Find("toDate", true)[0].Text = "30/06/2022";
                foreach (string choice in choices.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                    ((ComboBox)dialog.Controls.Find(choice.Split('=')[0], true)[0]).SelectedItem = choice.Split('=')[1];
                if (parameter >= 0)
                {
                    dialog.Controls.Find("parameter" + parameter, true)[0].Select();
                    Application.DoEvents();
                    SearchAndSelectDGV pick = (SearchAndSelectDGV)dialog.Controls.Find("searchAndSelectDGV1", true)[0];
                    DataTable master = (DataTable)((BindingSource)pick.DataGridView.DataSource).DataSource;
                    foreach (DataRow row in master.Rows)
                        row["selected"] = ids.Contains(Convert.ToString(row["id"]));
                }
                ((Button)dialog.Controls.Find("okButton", true)[0]).PerformClick();
            }
            return userInput;
        }
    }
}
