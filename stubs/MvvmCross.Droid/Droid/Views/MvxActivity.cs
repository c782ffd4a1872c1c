// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Views): the MvvmCross activity. Its view model is loaded in OnCreate
// from the Intent the presenter made (IMvxAndroidViewModelLoader) and becomes the data context of its binding
// context; SetContentView(layout) inflates with bindings (local:MvxBind). OnViewModelSet follows each ViewModel set.
using Android.App;
using Android.OS;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;

namespace MvvmCross.Droid.Views
{
    public class MvxActivity : Activity, IMvxAndroidView
    {
        protected MvxActivity()
        {
            BindingContext = new MvxAndroidBindingContext(this, this);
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

        internal virtual bool LoadsViewModel => true;

        protected virtual void OnViewModelSet()
        {
        }

        public override void SetContentView(int layoutResID) => SetContentView(this.BindingInflate(layoutResID, null));

        protected override void OnCreate(Bundle bundle) => MvxActivityHelper.OnCreate(this, bundle, base.OnCreate, LoadsViewModel);

        protected override void OnDestroy() => MvxActivityHelper.OnDestroy(this, base.OnDestroy);
    }

    public class MvxActivity<TViewModel> : MvxActivity where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get { return base.ViewModel as TViewModel; }
            set { base.ViewModel = value; }
        }
    }
}
