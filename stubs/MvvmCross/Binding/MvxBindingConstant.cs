// Stand-in for MvvmCross 4.x (MvvmCross.Binding): values a converter returns to say "no value" (the binding then
// uses its fallback, if any) or "leave the target as it is".
namespace MvvmCross.Binding
{
    public static class MvxBindingConstant
    {
        public static readonly object UnsetValue = new Marker("UnsetValue");

        public static readonly object DoNothing = new Marker("DoNothing");

        private sealed class Marker
        {
            private readonly string _name;

            public Marker(string name)
            {
                _name = name;
            }

            public override string ToString() => _name;
        }
    }
}
