/*
 * Left-hand personal dashboard navigation for tablets, built from a ProductBaseNavigation. The
 * product is kept as JSON in Arguments, so a recreated instance can rebuild its view model in
 * OnCreate. Neither the HUD nor the title is bound.
 */
using Android.OS;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.Droid.Converters;
using ZentaNo.Navigation;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerTwoPanelViewModel), Resource.Id.RHSContainer, false)] //Added Tablet
    [MvxFragment(typeof(ONNETTabViewModel), Resource.Id.lhs_frame, false)] //Added Tablet
    public class PersonalDashboardNavigationFragmentTablet : BaseFragment<PersonalDashboardNavigationViewModel>
    {
        protected override int FragmentId => Resource.Layout.personal_dashboard_navigation_fragment_tablet;

        protected override bool CanBindHud => false;

        public PersonalDashboardNavigationFragmentTablet()
        {
        }

        /// <summary>
        /// The view model is created straight away, and the product is also serialised into
        /// Arguments. This covers the case where Android recreates the fragment through the
        /// parameterless constructor.
        /// </summary>
        public PersonalDashboardNavigationFragmentTablet(ProductBaseNavigation product)
        {
            ViewModel = new PersonalDashboardNavigationViewModel(product);
            var args = new Bundle();
            args.PutString("product", Newtonsoft.Json.JsonConvert.SerializeObject(product));
            Arguments = args;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            // Only rebuilds the view model when the constructor did not set one, deserialising the
            // stored product.
            if (ViewModel == null && Arguments != null)
                ViewModel = new PersonalDashboardNavigationViewModel(Newtonsoft.Json.JsonConvert.DeserializeObject<ProductBaseNavigation>(Arguments.GetString("product")));
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Set before the base creates the view, so this pane does not bind the title.
            CanBindTitle = false;
            return base.OnCreateView(inflater, container, savedInstanceState);
        }
    }
}
