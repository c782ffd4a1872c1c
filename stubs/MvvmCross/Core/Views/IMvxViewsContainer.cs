// Stand-in for MvvmCross 4.x (MvvmCross.Core.Views): the view model -> view table the presenter looks views up in.
using System;
using System.Collections.Generic;

namespace MvvmCross.Core.Views
{
    public interface IMvxViewsContainer
    {
        void AddAll(IDictionary<Type, Type> viewModelViewLookup);

        Type GetViewType(Type viewModelType);
    }
}
