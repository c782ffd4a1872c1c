// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Support.V7.AppCompat): the MvvmCross activity over AppCompatActivity
// (support action bar, support fragments), with the same view model life and binding as MvxActivity.
using Android.OS;
using Android.Support.V7.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Views;

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    public class MvxAppCompatActivity : AppCompatActivity, IMvxAndroidView
    {
        protected MvxAppCompatActivity()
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

        protected virtual void OnViewModelSet()
        {
        }

        public override void SetContentView(int layoutResID) => SetContentView(this.BindingInflate(layoutResID, null));

        protected override void OnCreate(Bundle bundle) => MvxActivityHelper.OnCreate(this, bundle, base.OnCreate);

        protected override void OnDestroy() => MvxActivityHelper.OnDestroy(this, base.OnDestroy);
    }

    public class MvxAppCompatActivity<TViewModel> : MvxAppCompatActivity where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            // A view model of another type gives null in this stub, whereas MvvmCross casts it and
            // so throws an InvalidCastException.
            get { return base.ViewModel as TViewModel; }
            set { base.ViewModel = value; }
        }
    }
}
