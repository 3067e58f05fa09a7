/*
 * Event data carrying one set of e-way bill header fields to handlers.
 */
using System;

namespace JalsaVan
{
    public class EWayBillHeaderEventArgs : EventArgs
    {
        public EWayBillHeaderFields EWayBillHeaderFields { get; set; }
    }
}
