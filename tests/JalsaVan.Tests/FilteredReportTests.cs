/*
 * Checks that a report run through its filter dialog keeps only the rows of the picked customer,
 * supplier, company, representative, sales manager or GST rate. Each test goes through Filtered,
 * which loads firm ZGM, builds the report's filter dialog, answers it with a choices string, a
 * parameter index and ids, and opens the report with those answers. The assertions then read a
 * column of a named dataset, the report's parameters or its layout path.
 */
using System;
using System.Linq;
using Xunit;

namespace JalsaVan.Tests
{
    public class FilteredReportTests
    {
        /// <summary>The report's filter dialog as the home screen builds it, answered for April to June.</summary>
        private static ReportRun Filtered(string reportName, string choices = "", int parameter = -1, params string[] ids)
        {
            // Called on every run, so each test starts from firm ZGM whatever an earlier test
            // loaded.
            ALTAVEXReportingHomeUI.LoadFirm("ZGM");
            // With the defaults (no choices, parameter -1, no ids) the filter stays empty, which
            // AnEmptyFilterKeepsAllRowsOfThePeriod relies on.
            UserInputParameters userInput = FilterDialogRun.Answer(ALTAVEXReportingHomeUI.CreateFilterDialog(reportName), choices, parameter, ids);
            return ReportRun.Open(reportName, DateTime.MinValue, DateTime.MinValue, userInput);
        }

        [Fact]
        public void SaleReportsKeepThePickedCustomer()
        {
            // The dataset is item-wise, so T000001 appears once per line of the invoice.
            ReportRun run = Filtered("Sale_TaxWise_InvoiceWise_All", "", 0, "C01");
            Assert.Equal(new[] { "T000001", "T000001", "T000005" }, run.Column("ItemWiseSalesDataSet", "invoice_no"));
            // The heading must name the customer, not its code C01.
            Assert.Contains("FilterHeading: (CUSTOMER: SHREE MEDICAL STORES)", run.Parameters);
        }

        [Fact]
        public void AnEmptyFilterKeepsAllRowsOfThePeriod()
        {
            // Seven is the count of item-wise sales rows of the period with no filter at all.
            Assert.Equal(7, Filtered("Sale_TaxWise_DayWise_All").DataSets["ItemWiseSalesDataSet"].Rows.Count);
        }

        [Fact]
        public void PurchaseReportsKeepThePickedSupplier()
        {
            Assert.Equal(new[] { "T0002" }, Filtered("Purchase_TaxWise_InvoiceWise_All", "", 0, "S02").Column("ItemWisePurchaseDataSet", "receive_no"));
        }

        [Fact]
        public void CompanyStatementsKeepThePickedCompany()
        {
            ReportRun run = Filtered("Company_SaleStatement_ItemWise_All", "", 0, "CO2");
            // Sorted first, because only which items of CO2 come back is checked, not their order.
            Assert.Equal(new[] { "I002", "I002", "I003" }, run.Column("ItemWiseSalesDataSet", "item_code").OrderBy(c => c));
        }

        [Fact]
        public void TheRepresentativeWiseStatementOfAllCompaniesTakesItsOwnLayout()
        {
            Assert.EndsWith("Company_SaleStatement_RepresentativeWise_All.rdlc", Filtered("Company_SaleStatement_RepresentativeWise_All").ReportPath);
        }

        [Fact]
        public void DuesKeepTheBillsOfThePickedRepresentative()
        {
            // Parameter 1 picks a representative rather than a customer, and the bills must come
            // in this order.
            Assert.Equal(new[] { "T000004", "T000002" }, Filtered("DuesAndBalances_Customer_InvoiceWise_All", "", 1, "2").Column("DuesAndBalancesDataSet", "invoice_no"));
        }

        [Fact]
        public void CollectionsKeepTheBillsOfThePickedSalesManager()
        {
            Assert.Equal(new[] { "C03", "C03", "C01", "C01" }, Filtered("RepresentativeWise_Collections", "", 1, "1").Column("DuesAndBalancesDataSet", "customer_code"));
        }

        [Fact]
        public void GSTSummaryKeepsThePickedRateAndSide()
        {
            // The choices string picks the central side and id 12.00 the rate; the filter applies
            // to sales, purchases and debit notes alike, and no purchase row matches.
            ReportRun run = Filtered("GST_Summary", "stateCentral=CENTRAL", 0, "12.00");
            Assert.Equal(new[] { "T000002", "T000004" }, run.Column("ItemWiseSalesDataSet", "invoice_no"));
            Assert.Empty(run.DataSets["ItemWisePurchaseDataSet"].Rows);
            Assert.Equal(new[] { "D0002" }, run.Column("DebitNoteCustDataSet", "note_no"));
        }
    }
}
