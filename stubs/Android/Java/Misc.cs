// Stand-in for the few Java library types the binding code names (java.net.URL, java.util.Map, java.io): plain
// managed carriers.
namespace Java.Net
{
    public class URL : Java.Lang.Object
    {
        public URL(string spec)
        {
            Spec = spec;
        }

        public string Spec { get; }

        public override string ToString() => Spec;
    }
}

namespace Java.Util
{
    public interface IMap : Android.Runtime.IJavaObject
    {
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException()
        {
        }

        public IOException(string message) : base(message)
        {
        }
    }
}

namespace Java.IO
{
    // A path on the device's file system; the app's own folders (files, cache) live under a temporary folder.
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            Path = path;
        }

        public File(File parent, string name) : this(System.IO.Path.Combine(parent.Path, name))
        {
        }

        public string Path { get; }

        public string AbsolutePath => System.IO.Path.GetFullPath(Path);

        public string Name => System.IO.Path.GetFileName(Path);

        public bool Exists() => System.IO.File.Exists(Path) || System.IO.Directory.Exists(Path);

        public bool Mkdirs()
        {
            System.IO.Directory.CreateDirectory(Path);
            return true;
        }

        public override string ToString() => Path;

        internal static File AppDir(string name)
        {
            var root = System.Environment.GetEnvironmentVariable("ANDROID_APP_DATA");
            if (string.IsNullOrEmpty(root))
                root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "android-app-data");
            var path = System.IO.Path.Combine(root, name);
            System.IO.Directory.CreateDirectory(path);
            return new File(path);
        }
    }
}

namespace Java.IO
{
    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message)
        {
        }
    }
}

