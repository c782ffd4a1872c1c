// Stand-in for MvvmCross 4.x (MvvmCross.Core.Views): the view model -> view table the presenter looks views up in.
using System;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;

namespace MvvmCross.Core.Views
{
    public interface IMvxViewsContainer
    {
        void Add(Type viewModelType, Type viewType);

        void Add<TViewModel, TView>() where TViewModel : IMvxViewModel where TView : IMvxView;

        void AddAll(IDictionary<Type, Type> viewModelViewLookup);

        Type GetViewType(Type viewModelType);
    }
}
