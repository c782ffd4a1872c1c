/*
 * A listing whose items are icon list entries, held in a settable list.
 */
using System.Collections.Generic;

namespace ZentaNo.Controls
{
    public interface IListingWithIcons: IListing
    {
        List<IListItemIcon> Items { get; set; }
    }
}
