/*
 * Shows the fault-logging screen inside the general container of GenericContainerViewModel. It
 * adds an options menu whose items rerun the view model's refresh command, flags the view model as
 * in the foreground on each resume, and reports true for CanBindHud to the base class.
 */
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;
using Android.Runtime;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.generalcontainer)]
    [Register("zentano.droid.views.LogAFaultFragment")]
    public class LogAFaultFragment : BaseFragment<LogAFaultViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            HasOptionsMenu = true;
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            ViewModel.InForeGround = true;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // Clearing first stops items left by other fragments or by earlier inflations from
            // piling up beside this menu's items.
            menu?.Clear();
            inflater.Inflate(Resource.Menu.LogAnErrorReport, menu);
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The item id is not checked, so selecting any item triggers the refresh.
            ViewModel.RefreshCommand.Execute();
            return base.OnOptionsItemSelected(item);
        }

        protected override bool CanBindHud
        {
            get
            {
                return true;
            }
        }

        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.LogAFaultFragment;
            }
        }
    }
}
