/*
 * Fragment for MoveLineStep4ViewModel, shown in genericContainer of the GenericContainerViewModel
 * screen and added to the back stack. It contributes only its layout.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.genericContainer, true)]
    public class MoveLineStep4Fragment : BaseFragment<MoveLineStep4ViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.fragment_move_line_step4;
            }
        }
    }
}
