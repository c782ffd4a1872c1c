/*
 * A listing whose items are period list entries, held in a settable list.
 */
using System.Collections.Generic;

namespace ZentaNo.Controls
{
    public interface IListingWithPeriods : IListing
    {
        List<IListItemPeriod> Items { get; set; }
    }
}
