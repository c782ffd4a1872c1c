// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Droid.Views): holds a given layout inflater (a fragment's).
using Android.Views;

namespace MvvmCross.Binding.Droid.Views
{
    public class MvxSimpleLayoutInflaterHolder : IMvxLayoutInflaterHolder
    {
        public MvxSimpleLayoutInflaterHolder(LayoutInflater layoutInflater)
        {
            LayoutInflater = layoutInflater;
        }

        public LayoutInflater LayoutInflater { get; private set; }
    }
}
