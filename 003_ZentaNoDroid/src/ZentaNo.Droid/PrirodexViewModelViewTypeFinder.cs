using System;
using MvvmCross.Core.ViewModels;

namespace ZentaNo.Droid
{
    /// <summary>
    /// Finds the view model of a view, picking the views made for the device: a view whose name ends in "Tablet" is
    /// used on a tablet only, and on a tablet it replaces the phone view of the same name.
    /// </summary>
    public class PrirodexViewModelViewTypeFinder : MvxViewModelViewTypeFinder
    {
        private const string TabletSuffix = "Tablet";

        private readonly bool _isTablet;

        public PrirodexViewModelViewTypeFinder(IMvxViewModelByNameLookup viewModelByNameLookup,
                                               IMvxNameMapping viewToViewModelNameMapping,
                                               bool isTablet)
            : base(viewModelByNameLookup, viewToViewModelNameMapping)
        {
            _isTablet = isTablet;
        }

        public override Type FindTypeOrNull(Type candidateType)
        {
            // Ordinal and case-sensitive: "HistoryTablet" matches, "Historytablet" does not.
            var isTabletView = candidateType.Name.EndsWith(TabletSuffix, StringComparison.Ordinal);

            if (isTabletView && !_isTablet)
            {
                return null;
            }

            // The tablet variant is looked up by full name in the same assembly. For example,
            // "Views.BarFragment" is dropped if "Views.BarFragmentTablet" exists.
            if (!isTabletView && _isTablet && candidateType.Assembly.GetType(candidateType.FullName + TabletSuffix) != null)
            {
                return null;
            }

            return base.FindTypeOrNull(candidateType);
        }
    }
}
