// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Shared.Presenter): an activity that shows fragments for the fragments
// presenter (Show: a fragment of fragmentType for the request, its arguments in bundle) and closes them (Close: false
// when no fragment of it shows that view model).
using System;
using Android.OS;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Shared.Attributes;

namespace MvvmCross.Droid.Shared.Presenter
{
    public interface IMvxFragmentHost
    {
        bool Show(MvxViewModelRequest request, Bundle bundle, Type fragmentType, MvxFragmentAttribute fragmentAttribute);

        bool Close(IMvxViewModel viewModel);
    }
}
