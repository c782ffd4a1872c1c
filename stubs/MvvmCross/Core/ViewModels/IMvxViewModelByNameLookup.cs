// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): the view model types known by class name.
using System;
using System.Reflection;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxViewModelByNameLookup
    {
        bool TryLookupByName(string name, out Type viewModelType);

        bool TryLookupByFullName(string name, out Type viewModelType);
    }

    public interface IMvxViewModelByNameRegistry
    {
        void Add(Type viewModelType);

        void Add<TViewModel>() where TViewModel : IMvxViewModel;

        void AddAll(Assembly assembly);
    }
}
