/*
 * Supplies the Top Up tab of the command centre. When no view model was set, OnCreateView takes
 * the one from the host CommandCentreContainerActivity, so this tab shares it. In any other host
 * the as-cast gives null, and reading ViewModel then throws.
 */
using Android.OS;
using Android.Views;
using ZentaNo.ViewModels;
using Android.App;
using Android.Runtime;

namespace ZentaNo.Droid.Views
{
    [Register("zentano.droid.views.CommandCentreTopUpFragment")]
    public class CommandCentreTopUpFragment : BaseFragment
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.CommandCentreTopUpFragment;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            ViewModel = ViewModel ?? (Activity as CommandCentreContainerActivity).ViewModel;
            return base.OnCreateView(inflater, container, savedInstanceState); 
        }
    }
}
