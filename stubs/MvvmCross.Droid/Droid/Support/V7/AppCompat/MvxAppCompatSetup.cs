// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Support.V7.AppCompat): the setup of an AppCompat app: its views include
// the support widgets and MvvmCross's support views, the default binding of MvxRecyclerView and MvxAppCompatSpinner
// is ItemsSource, and its presenter shows [MvxFragment] fragments (MvxFragmentsPresenter).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using MvvmCross.Binding.Binders;
using MvvmCross.Droid.Platform;
using MvvmCross.Droid.Shared.Presenter;
using MvvmCross.Droid.Support.V7.AppCompat.Widget;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Droid.Views;

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    public abstract class MvxAppCompatSetup : MvxAndroidSetup
    {
        protected MvxAppCompatSetup(Context applicationContext) : base(applicationContext)
        {
        }

        protected override IEnumerable<Assembly> AndroidViewAssemblies =>
            base.AndroidViewAssemblies.Concat(new[] { typeof(Android.Support.V7.Widget.Toolbar).Assembly, typeof(MvxRecyclerView).Assembly }).Distinct();

        protected override void FillBindingNames(IMvxBindingNameRegistry registry)
        {
            registry.AddOrOverwrite(typeof(MvxRecyclerView), "ItemsSource");
            registry.AddOrOverwrite(typeof(MvxAppCompatSpinner), "ItemsSource");
            base.FillBindingNames(registry);
        }

        protected override IMvxAndroidViewPresenter CreateViewPresenter()
        {
            return new MvxFragmentsPresenter(AndroidViewAssemblies);
        }
    }
}
