/*
 * A listing whose items are command centre list items, held in a settable list.
 */
using System.Collections.Generic;

namespace ZentaNo.Controls
{
    public interface IListingCommandCentre: IListing
    {
        List<IListItemCommandCentre> Items { get; set; }
    }
}
