// Stand-in for the framework's resource ids (android.R): the ids, layouts, colours and attributes of Android itself
// that the app names. The framework item layout (simple_dropdown_item_1line) is a single TextView with id text1.
namespace Android
{
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Message = 0x0102000b;
            public const int Progress = 0x0102000d;
            public const int Text1 = 0x01020014;
            public const int Title = 0x01020016;
            public const int Button1 = 0x01020019;
            public const int Button2 = 0x0102001a;
            public const int Button3 = 0x0102001b;
            public const int Content = 0x01020002;
            public const int Home = 0x0102002c;
        }

        public sealed class Layout
        {
            public const int SimpleDropDownItem1Line = 0x0109000a;
        }

        public sealed class Color
        {
            public const int White = 0x0106000b;
        }

        public sealed class Attribute
        {
            public const int Text = 0x0101014f;
            public const int ProgressDrawable = 0x0101013c;
            public const int TextColor = 0x01010098;
        }
    }
}
