using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Preferences;
using ZentaNo.Interfaces;

namespace ZentaNo.Droid.Plugins
{
    /// <summary>
    /// The device the app runs on, as Android reports it: screen from the display metrics, app version from the
    /// package info, make, model and OS version from Build.
    /// </summary>
    public class DeviceInfoService : IDeviceInfoService
    {
        private const string DeviceIdSetting = "DeviceInfoService.DeviceId";

        public int ScreenHeight => Application.Context.Resources.DisplayMetrics.HeightPixels;

        public int ScreenWidth => Application.Context.Resources.DisplayMetrics.WidthPixels;

        public int Scale => (int)Math.Round(Application.Context.Resources.DisplayMetrics.Density);

        public string AppVersion
        {
            get
            {
                var context = Application.Context;
                return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
            }
        }

        /// <summary>
        /// An id made on the first run of the app on this device, and kept in its preferences.
        /// </summary>
        public string DeviceId
        {
            get
            {
                var preferences = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
                var deviceId = preferences.GetString(DeviceIdSetting, null);
                if (string.IsNullOrEmpty(deviceId))
                {
                    deviceId = Guid.NewGuid().ToString("N");
                    preferences.Edit().PutString(DeviceIdSetting, deviceId).Commit();
                }
                return deviceId;
            }
        }

        public string Manufacturer => Build.Manufacturer;

        public string Model => Build.Model;

        public string OperatingSystem => "Android";

        public string OperatingSystemShort => "Android";

        public string OperatingSystemVersion => Build.VERSION.Release;

        public bool IsFrontCameraAvailable => Application.Context.PackageManager.HasSystemFeature(PackageManager.FeatureCameraFront);

        public bool IsRearCameraAvailable => Application.Context.PackageManager.HasSystemFeature(PackageManager.FeatureCamera);

        public bool IsSimulator => Build.Product.Contains("sdk") || Build.Model.Contains("Emulator") || Build.Device.StartsWith("generic", StringComparison.Ordinal);

        public bool IsMobile => !Application.Context.Resources.GetBoolean(Resource.Boolean.isTablet);
    }
}
