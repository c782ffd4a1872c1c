// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Shared.Presenter): the presenter of activities and [MvxFragment]
// fragments. A request whose view (IMvxViewsContainer) is a fragment class marked [MvxFragment] is shown as that
// fragment: in the top activity when it is a fragment host showing a parent view model the fragment names
// (ShowFragment: the host's Show with the request in the fragment's arguments), otherwise by starting the first named
// parent activity with the fragment request in its Intent, which the host shows once created (ShowActivity). Other
// requests start their activity (ShowActivity without fragment). Close(viewModel) asks the top fragment host first,
// then finishes the top activity if it shows that view model.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.OS;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;

namespace MvvmCross.Droid.Shared.Presenter
{
    public class MvxFragmentsPresenter : MvxAndroidViewPresenter
    {
        public const string ViewModelRequestBundleKey = "__mvxViewModelRequest";
        public const string FragmentRequestKey = "__mvxFragmentViewModelRequest";

        private readonly Dictionary<Type, MvxFragmentAttribute[]> _fragmentAttributes = new Dictionary<Type, MvxFragmentAttribute[]>();

        public MvxFragmentsPresenter(IEnumerable<Assembly> androidViewAssemblies)
        {
            foreach (var type in androidViewAssemblies.Where(a => a != null).Distinct().SelectMany(TypesOf))
            {
                if (!type.IsClass || type.IsAbstract || type.ContainsGenericParameters)
                {
                    continue;
                }

                var attributes = type.GetCustomAttributes<MvxFragmentAttribute>(true).ToArray();
                if (attributes.Length > 0)
                {
                    _fragmentAttributes[type] = attributes;
                }
            }
        }

        public override void Show(MvxViewModelRequest request)
        {
            Type fragmentType;
            MvxFragmentAttribute[] attributes;
            if (!TryGetFragment(request.ViewModelType, out fragmentType, out attributes))
            {
                ShowActivity(request);
                return;
            }

            if (AttributeForHost(attributes, Activity) != null)
            {
                ShowFragment(request);
                return;
            }

            var activityRequest = new MvxViewModelRequest(attributes[0].ParentActivityViewModelType, null, null, request.RequestedBy);
            ShowActivity(activityRequest, request);
        }

        protected virtual void ShowActivity(MvxViewModelRequest request, MvxViewModelRequest fragmentRequest = null)
        {
            var intent = CreateIntentForRequest(request);
            if (fragmentRequest != null)
            {
                intent.PutExtra(FragmentRequestKey, MvxViewModelRequestSerializer.Serialize(fragmentRequest));
            }

            Show(intent);
        }

        protected virtual void ShowFragment(MvxViewModelRequest request)
        {
            Type fragmentType;
            MvxFragmentAttribute[] attributes;
            if (!TryGetFragment(request.ViewModelType, out fragmentType, out attributes))
            {
                Mvx.Error("Cannot show {0} as a fragment: its view is not an [MvxFragment] fragment", request.ViewModelType?.Name);
                return;
            }

            var activity = Activity;
            var attribute = AttributeForHost(attributes, activity);
            if (attribute == null)
            {
                Mvx.Error("Cannot show the fragment {0}: the top activity {1} is not a host it names", fragmentType.Name, activity?.GetType().Name);
                return;
            }

            var bundle = new Bundle();
            bundle.PutString(ViewModelRequestBundleKey, MvxViewModelRequestSerializer.Serialize(request));
            if (!((IMvxFragmentHost)activity).Show(request, bundle, fragmentType, attribute))
            {
                Mvx.Warning("{0} did not show the fragment {1}", activity.GetType().Name, fragmentType.Name);
            }
        }

        public override void Close(IMvxViewModel viewModel)
        {
            var host = Activity as IMvxFragmentHost;
            if (host != null && host.Close(viewModel))
            {
                return;
            }

            base.Close(viewModel);
        }

        // True when the activity is a fragment host that the view of the view model (a fragment) names as a parent.
        internal bool CanHostFragmentOf(Activity activity, Type viewModelType)
        {
            Type fragmentType;
            MvxFragmentAttribute[] attributes;
            return TryGetFragment(viewModelType, out fragmentType, out attributes) && AttributeForHost(attributes, activity) != null;
        }

        private bool TryGetFragment(Type viewModelType, out Type fragmentType, out MvxFragmentAttribute[] attributes)
        {
            fragmentType = null;
            attributes = null;
            IMvxViewsContainer container;
            if (viewModelType == null || !Mvx.TryResolve(out container))
            {
                return false;
            }

            try
            {
                fragmentType = container.GetViewType(viewModelType);
            }
            catch (KeyNotFoundException)
            {
                return false;
            }

            return fragmentType != null && _fragmentAttributes.TryGetValue(fragmentType, out attributes);
        }

        private static MvxFragmentAttribute AttributeForHost(MvxFragmentAttribute[] attributes, Activity activity)
        {
            var hostViewModel = (activity as IMvxView)?.ViewModel;
            if (!(activity is IMvxFragmentHost) || hostViewModel == null)
            {
                return null;
            }

            var hostViewModelType = hostViewModel.GetType();
            return attributes.FirstOrDefault(a => a.ParentActivityViewModelType == hostViewModelType)
                   ?? attributes.FirstOrDefault(a => a.ParentActivityViewModelType.IsAssignableFrom(hostViewModelType));
        }

        private static IEnumerable<Type> TypesOf(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException exception)
            {
                return exception.Types.Where(t => t != null);
            }
        }
    }
}
