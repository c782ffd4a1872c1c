// Stand-in for Mono.Android's Android.Runtime.JavaDictionary / JavaSet: the conversions between .NET collections and
// java.util.Map / Set handles. With no VM a handle holds nothing: FromJniHandle gives null for a null handle (as the
// real one does) and ToLocalJniHandle gives a null handle.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Android.Runtime
{
    public class JavaDictionary<K, V> : Java.Lang.Object
    {
        public static IDictionary<K, V> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => null;

        public static IntPtr ToLocalJniHandle(IDictionary<K, V> dictionary) => IntPtr.Zero;
    }

    public class JavaSet : Java.Lang.Object
    {
        public static ICollection FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => null;

        public static IntPtr ToLocalJniHandle(ICollection items) => IntPtr.Zero;
    }

    public class JavaSet<T> : JavaSet
    {
        public static new ICollection<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => null;

        public static IntPtr ToLocalJniHandle(ICollection<T> items) => IntPtr.Zero;
    }
}
