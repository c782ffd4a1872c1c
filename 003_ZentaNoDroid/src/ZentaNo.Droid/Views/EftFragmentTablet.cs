/*
 * Shows an EFT reference in the navigation pane of the two-panel container. The reference comes
 * from the caller, then from the fragment arguments, then from the view model, in that order.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;
using Button = Android.Widget.Button;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerTwoPanelViewModel), Resource.Id.NavigationListView)]
    [Register("zentano.droid.views.EftFragmentTablet")]
    public class EftFragmentTablet : BaseFragment<EFTDetailsViewModel>
    {
        string _eftRef;

        public EftFragmentTablet() : base()
        {
        }

        /// <summary>
        /// Storing the reference in Arguments as well as in the field lets a fragment rebuilt by
        /// the system through the parameterless constructor recover it.
        /// </summary>
        public EftFragmentTablet(string eftRef) : base()
        {
            _eftRef = eftRef;
            var args = new Bundle();
            args.PutString("eftRef", eftRef);
            Arguments = args;
        }
    
        protected override int FragmentId => Resource.Layout.eft_fragment;


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {


            // When the field is empty, as on the parameterless path, the saved argument is used;
            // if that is null too, the text view falls back to the view model's EftReference.
            if (_eftRef == null)
                _eftRef = Arguments?.GetString("eftRef");
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            var eftReferenceTextView = view.FindViewById<Controls.PrirodexTextView>(Resource.Id.EftReferenceTextView);
            eftReferenceTextView.Text = _eftRef ?? ViewModel?.EftReference;
            return view;
        }
    }
}
