/*
 * A listing whose items are action item entries, held in a settable list.
 */
using System.Collections.Generic;

namespace ZentaNo.Controls
{
    public interface IListingWithActionItems: IListing
    {
        List<IListItemActionItem> Items { get; set; }
    }
}
