// Stand-in for android.os.Build: the device the app runs on. The stand-in is a phone on Android 8.1 (API 27).
namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Kitkat = 19,
        OMr1 = 27,
    }

    public static class Build
    {
        public static string Manufacturer => "Android";

        public static string Model => "Stand-in phone";

        public static string Device => "standin";

        public static string Product => "standin";

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.OMr1;

            public static string Release => "8.1.0";
        }
    }
}
