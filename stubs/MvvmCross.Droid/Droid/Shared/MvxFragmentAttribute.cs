// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Shared.Attributes): marks a fragment as shown inside the activity of
// ParentActivityViewModelType, in the container view FragmentContentId, optionally added to the back stack. A fragment
// may name several parent activities.
using System;

namespace MvvmCross.Droid.Shared.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class MvxFragmentAttribute : Attribute
    {
        public MvxFragmentAttribute(Type parentActivityViewModelType, int fragmentContentId, bool addToBackStack = false)
        {
            ParentActivityViewModelType = parentActivityViewModelType;
            FragmentContentId = fragmentContentId;
            AddToBackStack = addToBackStack;
        }

        public Type ParentActivityViewModelType { get; private set; }

        public int FragmentContentId { get; private set; }

        public bool AddToBackStack { get; private set; }
    }
}
