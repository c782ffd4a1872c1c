/*
 * Fragment for ViewPUKStep1ViewModel, placed in genericContainer of the GenericContainerViewModel
 * screen. It stays off the back stack and only supplies its layout.
 */
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.genericContainer, false)]
    public class ViewPukStep1Fragment : BaseFragment<ViewPUKStep1ViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.fragment_view_puk_step1;
            }
        }
    }
}
