/*
 * Shows the product wallet as a list. Its attributes let it be placed either in the alternative
 * generic container's content frame or in the ONNET tab's tab content area. When resumed, it marks
 * the view model as being in the foreground.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.Droid.Controls;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerAlternativeViewModel), Resource.Id.ContentFrame, false)]
    [MvxFragment(typeof(ONNETTabViewModel), Resource.Id.tabcontent, false)]
    [Register("zentano.droid.views.MyBillProductWalletFragment")]
    public class MyBillProductWalletFragment : BaseFragment<MyBillProductWalletViewModel>
    {
        protected override int FragmentId => Resource.Layout.MyBillProductWalletView;

        protected override bool CanBindHud => false;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            RecyclerView recyclerView = view.FindViewById<RecyclerView>(Resource.Id.myBillProductWalletRecyclerView);
            // Adds the white item decoration between entries of the list, created with the host
            // activity.
            recyclerView.AddItemDecoration(new WhiteItemDecoration(this.Activity));
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // The flag is set on every resume, and this fragment never sets it back to false.
            ViewModel.InForeGround = true;
        }
    }
}
