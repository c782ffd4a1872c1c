// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Support.V4): the MvvmCross support fragment. In OnCreate, when it has
// no view model yet, it loads the one of the request the fragments presenter put in its arguments; in OnCreateView its
// binding context gets the activity and the inflater (for this.BindingInflate); its bindings are cleared with its view.
// ViewModel is the binding context's data context; OnViewModelSet follows each set.
using Android.OS;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Shared.Fragments;
using MvvmCross.Droid.Shared.Presenter;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using Fragment = Android.Support.V4.App.Fragment;

namespace MvvmCross.Droid.Support.V4
{
    public class MvxFragment : Fragment, IMvxFragmentView
    {
        public MvxFragment()
        {
            BindingContext = new MvxAndroidBindingContext(null, null);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get { return BindingContext.DataContext; }
            set { BindingContext.DataContext = value; }
        }

        public IMvxViewModel ViewModel
        {
            get { return DataContext as IMvxViewModel; }
            set { DataContext = value; OnViewModelSet(); }
        }

        public virtual void OnViewModelSet()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (ViewModel != null)
            {
                return;
            }

            var requestText = Arguments?.GetString(MvxFragmentsPresenter.ViewModelRequestBundleKey);
            if (requestText != null)
            {
                var request = MvxViewModelRequestSerializer.Deserialize(requestText);
                ViewModel = Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null);
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var androidContext = BindingContext as IMvxAndroidBindingContext;
            if (androidContext == null)
            {
                BindingContext = new MvxAndroidBindingContext(Activity, new MvxSimpleLayoutInflaterHolder(inflater), DataContext);
            }
            else
            {
                androidContext.LayoutInflaterHolder = new MvxSimpleLayoutInflaterHolder(inflater);
            }

            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            BindingContext?.ClearAllBindings();
        }
    }
}
