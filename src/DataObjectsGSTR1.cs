/*
 * Holds a GSTR-1 return as a tree of plain property classes whose lowercase names are the return's
 * JSON keys. GSTR1 carries the filer's gstin and fp, plus one member per schedule: lists for b2b,
 * b2cl, b2cs and cdnr, and single objects for nil, doc_issue and hsn. Bill schedules nest. A b2b
 * entry groups invoices under one ctin, each invoice holds numbered itms, and each itms wraps one
 * itm_det with the rate and amounts. b2cl groups by pos and cdnr by ctin in the same way. The
 * classes hold no logic and check nothing, so totals, numbering and list order are whatever the
 * filling code sets.
 */
using System.Collections.Generic;

// The GSTR-1 return as the GST portal's JSON takes it. Amounts that apply only to some supplies
// (IGST, or CGST with SGST) are nullable, so that the ones not set are left out of the file.
namespace DataObjectsGSTR1
{
    public class GSTR1
    {
        public string gstin { get; set; }
        public string fp { get; set; }
        public string version { get; set; }
        public string hash { get; set; }
        public List<b2b> b2b { get; set; }
        public List<b2cl> b2cl { get; set; }
        public List<b2cs> b2cs { get; set; }
        /// <summary>
        /// A single object, not a list. Its own inv list holds nil_inv entries, each with a sply_ty
        /// and three amounts.
        /// </summary>
        public nil nil { get; set; }
        public List<cdnr> cdnr { get; set; }
        public doc_issue doc_issue { get; set; }
        public hsn hsn { get; set; }
    }

    public class b2b
    {
        public string ctin { get; set; }
        public List<inv> inv { get; set; }
    }

    public class inv
    {
        public string inum { get; set; }
        public string idt { get; set; }
        public decimal val { get; set; }
        public string pos { get; set; }
        public string rchrg { get; set; }
        public string inv_typ { get; set; }
        public List<itms> itms { get; set; }
    }

    public class itms
    {
        /// <summary>
        /// num numbers the item within its invoice. The item's figures sit one level lower in
        /// itm_det rather than inline, which keeps the JSON nesting.
        /// </summary>
        public int num { get; set; }
        public itm_det itm_det { get; set; }
    }

    public class itm_det
    {
        public decimal txval { get; set; }
        public int rt { get; set; }
        /// <summary>
        /// With these nullable, a line can carry iamt alone or the camt and samt pair, leaving the
        /// others null. csamt is a plain decimal, so it always has a value, 0 if never set.
        /// </summary>
        public decimal? iamt { get; set; }
        public decimal? camt { get; set; }
        public decimal? samt { get; set; }
        public decimal csamt { get; set; }
    }

    public class b2cl
    {
        public string pos { get; set; }
        public List<b2cl_inv> inv { get; set; }
    }

    public class b2cl_inv
    {
        public string inum { get; set; }
        public string idt { get; set; }
        public decimal val { get; set; }
        public List<b2cl_itms> itms { get; set; }
    }

    public class b2cl_itms
    {
        public int num { get; set; }
        public b2cl_itm_det itm_det { get; set; }
    }

    public class b2cl_itm_det
    {
        public decimal txval { get; set; }
        public int rt { get; set; }
        /// <summary>
        /// Unlike itm_det, a b2cl item has a non-nullable iamt and no camt or samt, so every such
        /// item carries an iamt figure, 0 if never set.
        /// </summary>
        public decimal iamt { get; set; }
        public decimal csamt { get; set; }
    }

    public class b2cs
    {
        /// <summary>
        /// b2cs rows are flat: each row stands alone with its own rate, typ, pos and amounts, with
        /// no invoice or item level beneath it.
        /// </summary>
        public string sply_ty { get; set; }
        public int rt { get; set; }
        public string typ { get; set; }
        public string pos { get; set; }
        public decimal txval { get; set; }
        public decimal? iamt { get; set; }
        public decimal? camt { get; set; }
        public decimal? samt { get; set; }
        public decimal csamt { get; set; }
    }

    public class cdnr
    {
        public string ctin { get; set; }
        public List<nt> nt { get; set; }
    }

    public class nt
    {
        /// <summary>
        /// A note has an invoice's fields plus ntty, nt_num and nt_dt. Its items repeat the itms
        /// and itm_det nesting through the cdnr_ classes, which have the same fields.
        /// </summary>
        public string ntty { get; set; }
        public string nt_num { get; set; }
        public string nt_dt { get; set; }
        public decimal val { get; set; }
        public string pos { get; set; }
        public string rchrg { get; set; }
        public string inv_typ { get; set; }
        public List<cdnr_itms> itms { get; set; }
    }

    public class cdnr_itms
    {
        public int num { get; set; }
        public cdnr_itm_det itm_det { get; set; }
    }

    public class cdnr_itm_det
    {
        public decimal txval { get; set; }
        public int rt { get; set; }
        public decimal? iamt { get; set; }
        public decimal? camt { get; set; }
        public decimal? samt { get; set; }
        public decimal csamt { get; set; }
    }

    public class nil
    {
        public List<nil_inv> inv { get; set; }
    }

    public class nil_inv
    {
        public string sply_ty { get; set; }
        public decimal expt_amt { get; set; }
        public decimal nil_amt { get; set; }
        public decimal ngsup_amt { get; set; }
    }

    public class doc_issue
    {
        public List<doc_det> doc_det { get; set; }
    }

    public class doc_det
    {
        /// <summary>
        /// doc_det groups number ranges under a doc_num and doc_typ. Each docs entry gives from and
        /// to as text, with integer totnum, cancel and net_issue counts.
        /// </summary>
        public int doc_num { get; set; }
        public string doc_typ { get; set; }
        public List<docs> docs { get; set; }
    }

    public class docs
    {
        public int num { get; set; }
        public string from { get; set; }
        public string to { get; set; }
        public int totnum { get; set; }
        public int cancel { get; set; }
        public int net_issue { get; set; }
    }

    public class hsn
    {
        /// <summary>
        /// hsn_b2b and hsn_b2c add nothing to data, so all three lists hold rows of the same eleven
        /// fields. Here rt and qty are decimals, unlike the int rt of the item classes.
        /// </summary>
        public List<data> data { get; set; }
        public List<hsn_b2b> hsn_b2b { get; set; }
        public List<hsn_b2c> hsn_b2c { get; set; }
    }

    public class data
    {
        public int num { get; set; }
        public string hsn_sc { get; set; }
        public string desc { get; set; }
        public string uqc { get; set; }
        public decimal qty { get; set; }
        public decimal rt { get; set; }
        public decimal txval { get; set; }
        public decimal iamt { get; set; }
        public decimal samt { get; set; }
        public decimal camt { get; set; }
        public decimal csamt { get; set; }
    }

    public class hsn_b2b : data
    {
    }

    public class hsn_b2c : data
    {
    }
}
