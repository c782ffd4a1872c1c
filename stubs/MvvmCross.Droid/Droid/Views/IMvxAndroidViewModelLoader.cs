// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Views): loads the view model of an activity from the Intent that started it.
using System;
using Android.Content;
using MvvmCross.Core.ViewModels;

namespace MvvmCross.Droid.Views
{
    public interface IMvxAndroidViewModelLoader
    {
        IMvxViewModel Load(Intent intent, IMvxBundle savedState, Type viewModelTypeHint);
    }
}
