using System;
using System.Data;
using System.Windows.Forms;

namespace JalsaVan
{
    /// <summary>
    /// Groups one set of user choices (period, company code, filters, heading and GSTR-9 options)
    /// into a single object. Every setter is public and none checks its value, so any of these may
    /// be null when read.
    /// </summary>
    public class UserInputParameters
    {
        // Properties
        public Period Period { get; set; }
        public MonthYear MonthYear { get; set; }
        public string CompanyCode { get; set; }
        public FilterParameters FilterParameters { get; set; }
        public string FilterHeading { get; set; }
        public GSTR9Parameters GSTR9Parameters { get; set; }
    }

    public class Period
    {
        private DateTime fromDate;
        private DateTime toDate;

        /// <summary>
        /// Both dates are stored exactly as given; nothing checks that fromDate falls on or before
        /// toDate.
        /// </summary>
        public Period(DateTime fromDate, DateTime toDate)
        {
            this.fromDate = fromDate;
            this.toDate = toDate;
        }

        // Properties
        public DateTime FromDate
        {
            get { return fromDate; }
        }
        public DateTime ToDate
        {
            get { return toDate; }
        }
    }

    /// <summary>
    /// Has no members, so an instance carries no data beyond being null or not null.
    /// </summary>
    public class MonthYear
    {
    }

    /// <summary>
    /// The three string filters and the DataTable filters stay null until a caller assigns them, so
    /// a reader must handle null for each one.
    /// </summary>
    public class FilterParameters
    {
        // Properties
        public string RegUnreg { get; set; }
        public string StateCentral { get; set; }
        public string CashCredit { get; set; }
        public DataTable Customers { get; set; }
        public DataTable Suppliers { get; set; }
        public DataTable GSTRate { get; set; }
        public DataTable SaleSeries { get; set; }
        public DataTable PurchaseSeries { get; set; }
        public DataTable Company { get; set; }
        public DataTable Representative { get; set; }
        public DataTable SalesManager { get; set; }
        public DataTable Items { get; set; }
        public DataTable HSN { get; set; }
        public DataTable ItemGroup { get; set; }
        public DataTable CustomerArea { get; set; }
        public DataTable SupplierArea { get; set; }
        public DataTable Party { get; set; }
    }

    public class GSTR9Parameters
    {
        private bool _calcGSTonHSNWiseTotalTaxable;
        private bool _adjustCNDNinHSNSummary;

        /// <summary>
        /// Both flags are fixed here; with no setters, changing an option means building a new
        /// instance.
        /// </summary>
        public GSTR9Parameters(bool calcGSTonHSNWiseTotalTaxable, bool adjustCNDNinHSNSummary)
        {
            this._calcGSTonHSNWiseTotalTaxable = calcGSTonHSNWiseTotalTaxable;
            this._adjustCNDNinHSNSummary = adjustCNDNinHSNSummary;
        }

        //Properties
        public bool CalcGSTonHSNWiseTotalTaxable
        {
            get { return _calcGSTonHSNWiseTotalTaxable; }
        }
        public bool AdjustCNDNinHSNSummary
        {
            get { return _adjustCNDNinHSNSummary; }
        }
    }

    /// <summary>
    /// Passes a UserInputParameters object to event handlers through the standard EventArgs
    /// pattern.
    /// </summary>
    public class UserInputEventArgs : EventArgs
    {
        // Fields
        private UserInputParameters uiParameters;

        public UserInputEventArgs(UserInputParameters userInputParameters)
        {
            // Only the reference is stored, so anyone holding this object sees later changes made
            // through the parameters' public setters.
            this.uiParameters = userInputParameters;
        }

        // Properties
        public UserInputParameters UserInputParameters
        {
            get { return uiParameters; }
        }
    }
}
