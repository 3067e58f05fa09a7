/*
 * Models a composition dealer's GSTR-4 as plain classes whose lowercase names are the JSON keys.
 * The return holds b2b invoices grouped by ctin, cdnr notes grouped the same way, and a single
 * txos object of per-rate rows. Invoices and notes each carry a flag string and nest numbered itms
 * around one itm_det, as the GSTR-1 classes do. Every tax amount here is a plain decimal, so each
 * one is written, 0 when never set.
 */
using System.Collections.Generic;

// The GSTR-4 return of a composition dealer as the GST portal's JSON takes it.
namespace DataObjectsGSTR4
{
    public class GSTR4
    {
        public string gstin { get; set; }
        public string fp { get; set; }
        public string version { get; set; }
        public string hash { get; set; }
        public List<b2b> b2b { get; set; }
        public List<cdnr> cdnr { get; set; }
        public txos txos { get; set; }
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
        public string flag { get; set; }
        public List<itms> itms { get; set; }
    }

    public class itms
    {
        public int num { get; set; }
        public itm_det itm_det { get; set; }
    }

    public class itm_det
    {
        public int rt { get; set; }
        public decimal txval { get; set; }
        public decimal iamt { get; set; }
        public decimal camt { get; set; }
        public decimal samt { get; set; }
        public decimal csamt { get; set; }
    }

    public class cdnr
    {
        public string ctin { get; set; }
        public List<nt> nt { get; set; }
    }

    public class nt
    {
        public string ntty { get; set; }
        public string nt_num { get; set; }
        public string nt_dt { get; set; }
        /// <summary>
        /// A note names the bill it adjusts through inum and idt, alongside its own nt_num and
        /// nt_dt. It has sply_ty where the GSTR-1 note has pos and inv_typ.
        /// </summary>
        public string inum { get; set; }
        public string idt { get; set; }
        public decimal val { get; set; }
        public string rchrg { get; set; }
        public string sply_ty { get; set; }
        public string flag { get; set; }
        public List<cdnr_itms> itms { get; set; }
    }

    public class cdnr_itms
    {
        public int num { get; set; }
        public cdnr_itm_det itm_det { get; set; }
    }

    public class cdnr_itm_det
    {
        public int rt { get; set; }
        public decimal txval { get; set; }
        public decimal iamt { get; set; }
        public decimal camt { get; set; }
        public decimal samt { get; set; }
        public decimal csamt { get; set; }
    }

    public class txos
    {
        public List<txos_itms> itms { get; set; }
    }

    public class txos_itms
    {
        /// <summary>
        /// One row per rt, holding trnovr with only samt and camt; this level has no iamt field.
        /// </summary>
        public int rt { get; set; }
        public decimal trnovr { get; set; }
        public decimal samt { get; set; }
        public decimal camt { get; set; }
    }
}
