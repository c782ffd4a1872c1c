// Stand-in for android.content.pm: the manifest enums used in [Activity] attributes and the package manager, which
// answers from the app's own Properties/AndroidManifest.xml (package name, version name and code).
using System;
using System.IO;
using System.Xml.Linq;

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Portrait = 1,
        UserLandscape = 11,
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3,
    }

    [Flags]
    public enum PackageInfoFlags
    {
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName;
        public string VersionName;
        public int VersionCode;
    }

    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();

        private PackageManager()
        {
        }

        /// <summary>
        /// Both arguments are ignored, so any package name gives this app's manifest values;
        /// Android throws NameNotFoundException for a package that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            return new PackageInfo
            {
                PackageName = AppManifest.PackageName,
                VersionName = AppManifest.VersionName,
                VersionCode = AppManifest.VersionCode,
            };
        }

        public PackageInfo GetPackageInfo(string packageName, int flags) => GetPackageInfo(packageName, (PackageInfoFlags)flags);

        public const string FeatureCamera = "android.hardware.camera";
        public const string FeatureCameraFront = "android.hardware.camera.front";

        // The stand-in phone has a rear and a front camera.
        public bool HasSystemFeature(string featureName) => featureName == FeatureCamera || featureName == FeatureCameraFront;
    }
}

namespace Android.Content
{
    // The app's Properties/AndroidManifest.xml under the app root (see Resources.AppRoot); defaults when it is absent.
    internal static class AppManifest
    {
        private static XElement _root;
        private static bool _loaded;

        private static readonly XNamespace Android = "http://schemas.android.com/apk/res/android";

        public static string PackageName => (string)Root?.Attribute("package") ?? "app.standin";

        public static string VersionName => (string)Root?.Attribute(Android + "versionName") ?? "1.0";

        public static int VersionCode => int.TryParse((string)Root?.Attribute(Android + "versionCode"), out var code) ? code : 1;

        private static XElement Root
        {
            get
            {
                if (!_loaded)
                {
                    _loaded = true;
                    var path = Path.Combine(global::Android.Content.Res.Resources.AppRoot, "Properties", "AndroidManifest.xml");
                    if (File.Exists(path))
                        _root = XDocument.Load(path).Root;
                }
                return _root;
            }
        }
    }
}
