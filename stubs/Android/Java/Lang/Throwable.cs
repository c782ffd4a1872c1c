// Stand-in for Mono.Android's Java exceptions (java.lang.Throwable, Exception, RuntimeException): .NET exceptions
// that also count as Java objects, as in Xamarin.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public class Throwable : System.Exception, IJavaObject, IDisposable
    {
        public Throwable(string message) : base(message)
        {
        }

        /// <summary>
        /// Always IntPtr.Zero in this stub, whereas in Mono.Android it is the Java throwable's JNI
        /// handle.
        /// </summary>
        public IntPtr Handle => IntPtr.Zero;

        public void Dispose()
        {
        }
    }

    public class Exception : Throwable
    {
        public Exception(string message) : base(message)
        {
        }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException(string message) : base(message)
        {
        }
    }
}

namespace Java.Lang
{
    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException(string message) : base(message)
        {
        }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message) : base(message)
        {
        }
    }
}
