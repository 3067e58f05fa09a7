/*
 * Resolves the absolute path of each report definition (.rdlc) once, when the class is first used,
 * by joining the folder that holds the program's assembly, its Reports subfolder and a file name.
 * Each field's file name is its own field name plus ".rdlc". Nothing here checks that a file
 * exists, so a missing or renamed definition is not caught at this point.
 */
using System.IO;

namespace JalsaVan
{
    /// <summary>
    /// The report definitions (.rdlc) shipped in the Reports folder beside the program.
    /// </summary>
    public static class ReportList
    {
        /// <summary>
        /// Static field initializers run in the order they are written, so Folder must stay above
        /// the report fields. If it were moved below them, they would call Path.Combine with a null
        /// folder, which throws. For a program whose assembly sits in folder D, Folder is
        /// D\Reports.
        /// </summary>
        private static readonly string Folder = Path.Combine(Path.GetDirectoryName(typeof(ReportList).Assembly.Location), "Reports");

        /// <summary>
        /// Every field follows the same pattern. For a program in folder D this one resolves to
        /// D\Reports\Company_SaleStatement_ItemWise_All.rdlc. To add a report, add a field whose
        /// name matches its file name.
        /// </summary>
        public static readonly string Company_SaleStatement_ItemWise_All = Path.Combine(Folder, "Company_SaleStatement_ItemWise_All.rdlc");
        public static readonly string Company_SaleStatement_RepresentativeWise_All = Path.Combine(Folder, "Company_SaleStatement_RepresentativeWise_All.rdlc");
        public static readonly string CompositionSaleDayWise = Path.Combine(Folder, "CompositionSaleDayWise.rdlc");
        public static readonly string CreditNote_NoteWise = Path.Combine(Folder, "CreditNote_NoteWise.rdlc");
        public static readonly string DebitNote_NoteWise = Path.Combine(Folder, "DebitNote_NoteWise.rdlc");
        public static readonly string DuesAndBalances_Customer_InvoiceWise_All = Path.Combine(Folder, "DuesAndBalances_Customer_InvoiceWise_All.rdlc");
        public static readonly string DuesAndBalances_Customer_SalesManagerWise_All = Path.Combine(Folder, "DuesAndBalances_Customer_SalesManagerWise_All.rdlc");
        public static readonly string GSTR1_B2B = Path.Combine(Folder, "GSTR1_B2B.rdlc");
        public static readonly string GSTR1_B2CL = Path.Combine(Folder, "GSTR1_B2CL.rdlc");
        public static readonly string GSTR1_B2CS = Path.Combine(Folder, "GSTR1_B2CS.rdlc");
        public static readonly string GSTR1_CDNR = Path.Combine(Folder, "GSTR1_CDNR.rdlc");
        public static readonly string GSTR1_HSN = Path.Combine(Folder, "GSTR1_HSN.rdlc");
        public static readonly string GSTR1_Nil = Path.Combine(Folder, "GSTR1_Nil.rdlc");
        /// <summary>
        /// The fields are in ordinal order of their names, which is why GSTR2_13 comes before
        /// GSTR2_3 and GSTR_3B follows GSTR4_6.
        /// </summary>
        public static readonly string GSTR2_13 = Path.Combine(Folder, "GSTR2_13.rdlc");
        public static readonly string GSTR2_3 = Path.Combine(Folder, "GSTR2_3.rdlc");
        public static readonly string GSTR2_6C = Path.Combine(Folder, "GSTR2_6C.rdlc");
        public static readonly string GSTR2_7 = Path.Combine(Folder, "GSTR2_7.rdlc");
        public static readonly string GSTR4_4 = Path.Combine(Folder, "GSTR4_4.rdlc");
        public static readonly string GSTR4_5B = Path.Combine(Folder, "GSTR4_5B.rdlc");
        public static readonly string GSTR4_6 = Path.Combine(Folder, "GSTR4_6.rdlc");
        public static readonly string GSTR_3B = Path.Combine(Folder, "GSTR_3B.rdlc");
        public static readonly string GST_Summary = Path.Combine(Folder, "GST_Summary.rdlc");
        public static readonly string InvalidGSTIN = Path.Combine(Folder, "InvalidGSTIN.rdlc");
        public static readonly string Purchase_TaxWise_DayWise_All = Path.Combine(Folder, "Purchase_TaxWise_DayWise_All.rdlc");
        public static readonly string Purchase_TaxWise_InvoiceWise_All = Path.Combine(Folder, "Purchase_TaxWise_InvoiceWise_All.rdlc");
        public static readonly string Purchase_TaxWise_SupplierWise_All = Path.Combine(Folder, "Purchase_TaxWise_SupplierWise_All.rdlc");
        public static readonly string RepresentativeWise_Collections = Path.Combine(Folder, "RepresentativeWise_Collections.rdlc");
        public static readonly string Sale_ReturnWise_B2B = Path.Combine(Folder, "Sale_ReturnWise_B2B.rdlc");
        public static readonly string Sale_TaxWise_CustomerWise_All = Path.Combine(Folder, "Sale_TaxWise_CustomerWise_All.rdlc");
        public static readonly string Sale_TaxWise_DayWise_All = Path.Combine(Folder, "Sale_TaxWise_DayWise_All.rdlc");
        public static readonly string Sale_TaxWise_InvoiceWise_All = Path.Combine(Folder, "Sale_TaxWise_InvoiceWise_All.rdlc");
    }
}
