/*
 * Each test opens reports by name for the sample firm and checks data set columns, row counts or
 * entries in the parameter text. Most tests use the same period, and Column order matters in every
 * array comparison.
 */
using System;
using System.Linq;
using Xunit;

namespace JalsaVan.Tests
{
    public class ReportViewerTests
    {
        /// <summary>
        /// 1 April to 30 June 2022; April.AddDays(29) gives 30 April, so only April's bills are
        /// read.
        /// </summary>
        private static readonly DateTime April = new DateTime(2022, 4, 1), June = new DateTime(2022, 6, 30);

        [Fact]
        public void SaleReturnReportsSplitTheBillsByReturnTable()
        {
            // T000001 is listed twice because each data row counts and this bill has two rows in
            // the data set.
            Assert.Equal(new[] { "T000001", "T000001", "T000002", "T000005" }, ReportRun.Open("Sale_ReturnWise_B2B", April, June).Column("ItemWiseSalesDataSet", "invoice_no"));
            Assert.Equal(new[] { "T000004" }, ReportRun.Open("Sale_ReturnWise_B2CL", April, June).Column("ItemWiseSalesDataSet", "invoice_no"));
            Assert.Equal(new[] { "T000003" }, ReportRun.Open("Sale_ReturnWise_B2CS", April, June).Column("ItemWiseSalesDataSet", "invoice_no"));
            ReportRun nil = ReportRun.Open("Sale_ReturnWise_Nil", April, June);
            Assert.Equal(new[] { "R000001" }, nil.Column("ItemWiseSalesDataSet", "invoice_no"));
            // Parameter text is searched as "Name: value" pairs.
            Assert.Contains("Variant: Nil", nil.Parameters);
            // The same report also carries the firm's name in its own data set.
            Assert.Equal(new[] { "ZENITH GENERIC MEDICALS" }, nil.Column("FirmDataSet", "firm_nm"));
        }

        [Fact]
        public void NoteReportsShowTheNotesOfTheirSide()
        {
            ReportRun customer = ReportRun.Open("CreditNote_NoteWise_Cust", April, June);
            Assert.Equal(new[] { "C0001" }, customer.Column("CrDrNoteDataSet", "note_no"));
            Assert.Contains("FilterHeading: (CUSTOMER)", customer.Parameters);
            ReportRun supplier = ReportRun.Open("DebitNote_NoteWise_Supp", April, June);
            Assert.Equal(new[] { "D0001" }, supplier.Column("CrDrNoteDataSet", "note_no"));
            // The place of supply is read from the note data, not from the firm's Gujarat state.
            Assert.Equal(new[] { "29-Karnataka" }, supplier.Column("CrDrNoteDataSet", "pos"));
        }

        [Fact]
        public void GSTR1ViewsReadTheTaxBillsOfThePeriod()
        {
            ReportRun b2b = ReportRun.Open("GSTR1_B2B", April, April.AddDays(29));
            Assert.Equal(new[] { "T000001", "T000002", "T000005" }, b2b.Column("GSTSaleInvoicesDataSet", "invoice_no"));
            // Four rows come back for three bills, and amounts are compared as text with two
            // decimals.
            Assert.Equal(new[] { "1000.00", "1000.00", "500.00", "500.00" }, b2b.Column("GSTWiseSaleInvoicesDataSet", "taxable_amt"));
            ReportRun cdnr = ReportRun.Open("GSTR1_CDNR", April, June);
            Assert.Contains("TotalNoteValue: 112.00", cdnr.Parameters);
            ReportRun hsn = ReportRun.Open("GSTR1_HSN", April, June);
            // Only the row count is checked, not the HSN codes themselves.
            Assert.Equal(7, hsn.DataSets["ItemWiseSalesDataSet"].Rows.Count);
        }

        [Fact]
        public void GSTR2ViewsReadThePurchasesOfRegisteredSuppliers()
        {
            ReportRun purchases = ReportRun.Open("GSTR2_3", April, June);
            Assert.Equal(new[] { "P-101", "MH-55" }, purchases.Column("GSTR2DataSet", "bill_no"));
            Assert.Contains("TotalInvoiceValue: 14140.00", purchases.Parameters);
            ReportRun hsn = ReportRun.Open("GSTR2_13", April, June);
            // The codes must come back in ascending order.
            Assert.Equal(new[] { "12119099", "30039011", "30049099" }, hsn.Column("GSTR2DataSet", "hsn_code"));
            ReportRun debitNotes = ReportRun.Open("GSTR2_6C", April, June);
            Assert.Contains("TotalNoteValue: 315.00", debitNotes.Parameters);
        }

        [Fact]
        public void GSTR3BWithNotesTotalsTheNotesByTax()
        {
            // Credit and debit note totals are checked per tax head, and the heading tells this
            // variant apart from plain GSTR_3B.
            ReportRun summary = ReportRun.Open("GSTR_3B_WithCrDrNote", April, June);
            Assert.Contains("CrNoteTaxable: 100.00", summary.Parameters);
            Assert.Contains("CrNoteSGST: 6.00", summary.Parameters);
            Assert.Contains("DrNoteIGST: 15.00", summary.Parameters);
            Assert.Contains("ReportHeading: INCLUDING CR/DR NOTE", summary.Parameters);
            Assert.Equal(3, summary.DataSets["ItemWisePurchaseDataSet"].Rows.Count);
            Assert.Contains("ReportHeading: EXCLUDING CR/DR NOTE", ReportRun.Open("GSTR_3B", April, June).Parameters);
        }

        [Fact]
        public void GSTR4ViewsTotalPurchasesAndSalesByRate()
        {
            Assert.Contains("TotalInvoiceValue: 14140.00", ReportRun.Open("GSTR4_4", April, June).Parameters);
            ReportRun sales = ReportRun.Open("GSTR4_6", April, June);
            // Rates are checked in ascending order, including the zero rate.
            Assert.Equal(new[] { "0.00", "5.00", "12.00", "18.00" }, sales.Column("GSTR4_SaleDataSet", "gst_rate"));
            ReportRun debitNotes = ReportRun.Open("GSTR4_DN_Cust", April, June);
            Assert.Contains("TotalNoteValue: 112.00", debitNotes.Parameters);
            Assert.Contains("Heading: REGISTERED DEBIT NOTE (CUSTOMER)", debitNotes.Parameters);
        }

        [Fact]
        public void ValidateGSTINMarksTheWrongCheckDigit()
        {
            ReportRun run = ReportRun.Open("ValidateGSTIN", April, June);
            var rows = run.DataSets["GSTINDataSet"].Rows.Cast<System.Data.DataRow>();
            // The valid column is cast to int, so the cast throws if it holds another type;
            // exactly one party, C05, fails and four pass.
            Assert.Equal(new[] { "C05" }, rows.Where(r => (int)r["valid"] == 0).Select(r => (string)r["party_code"]));
            Assert.Equal(4, rows.Count(r => (int)r["valid"] == 1));
        }
    }
}
