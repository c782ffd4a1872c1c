// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Support.V7.AppCompat): the AppCompat activity that hosts [MvxFragment]
// fragments for the fragments presenter. Show keeps a fragment info per tag (the fragment class name) and calls
// ShowFragment, which puts a new fragment of that class (the request in its arguments) in the container with a support
// fragment transaction (Replace, on the back stack when the info says so and something was shown there before, or
// when forced), with the hooks OnBeforeFragmentChanging, OnFragmentCreated, OnFragmentChanging (before the commit)
// and OnFragmentChanged (after it ran). A fragment request in the Intent that started the activity (or a new Intent)
// is shown once it is created. Close(viewModel) pops the back stack down to the fragment showing it.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Shared.Caching;
using MvvmCross.Droid.Shared.Fragments;
using MvvmCross.Droid.Shared.Presenter;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using Fragment = Android.Support.V4.App.Fragment;

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    public class MvxCachingFragmentCompatActivity : MvxAppCompatActivity, IMvxFragmentHost
    {
        private readonly Dictionary<string, IMvxCachedFragmentInfo> _fragmentInfos = new Dictionary<string, IMvxCachedFragmentInfo>();

        protected MvxCachingFragmentCompatActivity()
        {
        }

        public virtual bool Show(MvxViewModelRequest request, Bundle bundle, Type fragmentType, MvxFragmentAttribute fragmentAttribute)
        {
            var tag = GetFragmentTag(request, bundle, fragmentType);
            if (!_fragmentInfos.ContainsKey(tag))
            {
                _fragmentInfos[tag] = new MvxCachedFragmentInfo(tag, fragmentType, request.ViewModelType, fragmentAttribute.AddToBackStack);
            }

            ShowFragment(tag, fragmentAttribute.FragmentContentId, bundle);
            return true;
        }

        public virtual bool Close(IMvxViewModel viewModel)
        {
            var fragment = SupportFragmentManager.Fragments.LastOrDefault(f => (f as IMvxFragmentView)?.ViewModel == viewModel);
            if (fragment == null || fragment.Tag == null)
            {
                return false;
            }

            for (var i = 0; i < SupportFragmentManager.BackStackEntryCount; i++)
            {
                if (SupportFragmentManager.GetBackStackEntryAt(i).Name == fragment.Tag)
                {
                    SupportFragmentManager.PopBackStackImmediate(fragment.Tag, global::Android.Support.V4.App.FragmentManager.PopBackStackInclusive);
                    return true;
                }
            }

            return false;
        }

        protected virtual string GetFragmentTag(MvxViewModelRequest request, Bundle bundle, Type fragmentType)
        {
            return fragmentType.FullName;
        }

        protected virtual void ShowFragment(string tag, int contentId, Bundle bundle, bool forceAddToBackStack = false, bool forceReplaceFragment = false)
        {
            IMvxCachedFragmentInfo info;
            if (!_fragmentInfos.TryGetValue(tag, out info))
            {
                Mvx.Error("No fragment registered with the tag {0}", tag);
                return;
            }

            var currentFragment = SupportFragmentManager.FindFragmentById(contentId);
            if (currentFragment != null && currentFragment.Tag == tag && !forceReplaceFragment)
            {
                return;
            }

            var transaction = SupportFragmentManager.BeginTransaction();
            OnBeforeFragmentChanging(info, transaction);
            info.ContentId = contentId;
            var fragment = (Fragment)Activator.CreateInstance(info.FragmentType);
            fragment.Arguments = new Bundle(bundle);
            info.CachedFragment = fragment as IMvxFragmentView;
            OnFragmentCreated(info, transaction);
            transaction.Replace(contentId, fragment, tag);
            if ((currentFragment != null && info.AddToBackStack) || forceAddToBackStack)
            {
                transaction.AddToBackStack(tag);
            }

            OnFragmentChanging(info, transaction);
            transaction.Commit();
            SupportFragmentManager.ExecutePendingTransactions();
            OnFragmentChanged(info);
        }

        // The info of the fragment added last among those this activity showed; null when none shows.
        protected IMvxCachedFragmentInfo GetLastFragmentInfo()
        {
            var last = SupportFragmentManager.Fragments.LastOrDefault(f => f.Tag != null && _fragmentInfos.ContainsKey(f.Tag));
            return last == null ? null : _fragmentInfos[last.Tag];
        }

        public virtual void OnBeforeFragmentChanging(IMvxCachedFragmentInfo fragmentInfo, FragmentTransaction transaction)
        {
        }

        public virtual void OnFragmentCreated(IMvxCachedFragmentInfo fragmentInfo, FragmentTransaction transaction)
        {
        }

        public virtual void OnFragmentChanging(IMvxCachedFragmentInfo fragmentInfo, FragmentTransaction transaction)
        {
        }

        public virtual void OnFragmentChanged(IMvxCachedFragmentInfo fragmentInfo)
        {
        }

        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);
            ShowFragmentRequestOf(Intent);
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            ShowFragmentRequestOf(intent);
        }

        private void ShowFragmentRequestOf(Intent intent)
        {
            var text = intent?.GetStringExtra(MvxFragmentsPresenter.FragmentRequestKey);
            if (text == null)
            {
                return;
            }

            var request = MvxViewModelRequestSerializer.Deserialize(text);
            var presenter = Mvx.Resolve<IMvxAndroidViewPresenter>() as MvxFragmentsPresenter;
            if (presenter == null || !presenter.CanHostFragmentOf(this, request.ViewModelType))
            {
                Mvx.Error("{0} cannot show the fragment of {1} it was started for", GetType().Name, request.ViewModelType?.Name);
                return;
            }

            presenter.Show(request);
        }
    }

    public class MvxCachingFragmentCompatActivity<TViewModel> : MvxCachingFragmentCompatActivity where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get { return base.ViewModel as TViewModel; }
            set { base.ViewModel = value; }
        }
    }
}
