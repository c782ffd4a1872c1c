// Stand-in for MvvmCross 4.x (MvvmCross.Platform.Droid): a Java object that carries a .NET object, as adapters hand
// their items to Android (AdapterView.SelectedItem, GetItemAtPosition).
namespace MvvmCross.Platform.Droid
{
    public class MvxJavaContainer : Java.Lang.Object
    {
        public MvxJavaContainer(object theObject)
        {
            Object = theObject;
        }

        public object Object { get; private set; }

        public override string ToString()
        {
            return Object?.ToString();
        }
    }

    public class MvxJavaContainer<T> : MvxJavaContainer
    {
        public MvxJavaContainer(T theObject) : base(theObject)
        {
        }

        public new T Object => (T)base.Object;
    }
}
