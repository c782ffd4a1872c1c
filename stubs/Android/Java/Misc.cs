// Stand-in for the few Java library types the binding code names (java.net.URL, java.util.Map, java.io): URL and Map
// as types only, the java.io exceptions as .NET exceptions with their message.
namespace Java.Net
{
    public class URL : Java.Lang.Object
    {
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
        public IOException(string message) : base(message)
        {
        }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message)
        {
        }
    }
}
