// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): the view model types known by class name.
using System;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxViewModelByNameLookup
    {
        bool TryLookupByName(string name, out Type viewModelType);
    }

    public interface IMvxViewModelByNameRegistry
    {
    }
}
