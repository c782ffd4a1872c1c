/*
 * Fragment for ViewPUKStep2ViewModel, placed in genericContainer of the GenericContainerViewModel
 * screen and added to the back stack. It only supplies its layout.
 */
using Android.Graphics;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.genericContainer, true)]
    public class ViewPukStep2Fragment : BaseFragment<ViewPUKStep2ViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.fragment_view_puk_step2;
            }
        }
    }
}
