// Stand-in for android.os.Build: the device the app runs on. The stand-in is a phone on Android 8.1 (API 27).
namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Base = 1,
        IceCreamSandwich = 14,
        JellyBean = 16,
        JellyBeanMr1 = 17,
        JellyBeanMr2 = 18,
        Kitkat = 19,
        Lollipop = 21,
        LollipopMr1 = 22,
        M = 23,
        N = 24,
        NMr1 = 25,
        O = 26,
        OMr1 = 27,
        P = 28,
    }

    public static class Build
    {
        public static string Manufacturer => "Android";

        public static string Model => "Stand-in phone";

        public static string Brand => "android";

        public static string Device => "standin";

        public static string Product => "standin";

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.OMr1;

            public static string Release => "8.1.0";

            public static string Sdk => "27";
        }
    }
}
