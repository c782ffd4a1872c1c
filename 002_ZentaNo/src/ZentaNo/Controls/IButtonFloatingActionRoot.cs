/*
 * A button that holds a list of child buttons and an affiliated command centre listing.
 */
using System.Collections.Generic;

namespace ZentaNo.Controls
{
    public interface IButtonFloatingActionRoot : IButton
    {
        List<IButtonFloatingActionChild> Buttons { get; set; }
        IListingCommandCentre CommandCentreAffiliated { get; set; }
    }
}
