/*
 * Drop-down entry that adds a bill date and a document id to DropDownItem.
 */
using System;

namespace ZentaNo.Models
{
    public class InvoiceDropDownItem: DropDownItem
    {
        public DateTime BillDate{get;set;}
        public string DocumentId { get; set; }
    }
}
