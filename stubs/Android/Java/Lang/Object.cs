// Stand-in for Mono.Android's Java.Lang.Object: the base of every Java-backed class. There is no Java VM here, so it is
// a plain managed object; Handle is always IntPtr.Zero and the handle-taking constructors keep nothing.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IJavaObject, IDisposable
    {
        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
        }

        public IntPtr Handle => IntPtr.Zero;

        protected virtual IntPtr ThresholdClass => IntPtr.Zero;

        protected virtual Type ThresholdType => GetType();

        public bool IsDisposed { get; private set; }

        // Without a Java VM no handle stands for an object, so a handle never maps back to one.
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => null;

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => null;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only sets IsDisposed; Xamarin's also releases the Java peer, absent here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            IsDisposed = true;
        }

        public static implicit operator Object(string value) => value == null ? null : new String(value);
    }
}
