// Stand-in for the framework's resource ids (android.R): the ids, layouts, colours and attributes of Android itself
// that the app names. The framework item layouts (simple_list_item_1, ...) are a single TextView with id text1.
namespace Android
{
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Empty = 0x01020004;
            public const int Icon = 0x01020006;
            public const int List = 0x0102000a;
            public const int Message = 0x0102000b;
            public const int Progress = 0x0102000d;
            public const int Text1 = 0x01020014;
            public const int Text2 = 0x01020015;
            public const int Title = 0x01020016;
            public const int Button1 = 0x01020019;
            public const int Button2 = 0x0102001a;
            public const int Button3 = 0x0102001b;
            public const int Content = 0x01020002;
            public const int Home = 0x0102002c;
        }

        public sealed class Layout
        {
            public const int SimpleListItem1 = 0x01090003;
            public const int SimpleListItem2 = 0x01090004;
            public const int SimpleSpinnerItem = 0x01090008;
            public const int SimpleSpinnerDropDownItem = 0x01090009;
            public const int SimpleDropDownItem1Line = 0x0109000a;
        }

        public sealed class Color
        {
            public const int Transparent = 0x01060000;
            public const int White = 0x0106000b;
            public const int Black = 0x0106000c;
        }

        public sealed class Attribute
        {
            public const int Text = 0x0101014f;
            public const int ProgressDrawable = 0x0101013c;
            public const int TextColor = 0x01010098;
            public const int EditTextStyle = 0x0101006e;
            public const int StateChecked = 0x010100a0;
            public const int StatePressed = 0x010100a7;
            public const int StateSelected = 0x010100a1;
            public const int StateEnabled = 0x0101009e;
            public const int StateFocused = 0x0101009c;
        }

        public sealed class Style
        {
            public const int ThemeTranslucentNoTitleBar = 0x01030010;
            public const int ThemeDeviceDefaultLightDialog = 0x010301ee;
        }

        public sealed class Drawable
        {
            public const int IcDialogAlert = 0x01080027;
        }
    }
}
