// Stand-in for Mono.Android's Android.Runtime.JNIEnv and its helpers (JValue, JNINativeWrapper): the calls that the
// generated binding code makes into the Java VM. There is no VM here, so every call is a no-op that returns the default
// (null handles, zero, false); string conversions still pass the text through where they can.
using System;

namespace Android.Runtime
{
    public static class JNIEnv
    {
        public static IntPtr FindClass(string classname) => IntPtr.Zero;

        public static IntPtr FindClass(Type type) => IntPtr.Zero;

        public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle) => cachedJniClassHandle;

        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => IntPtr.Zero;

        public static IntPtr GetStaticMethodID(IntPtr kls, string name, string signature) => IntPtr.Zero;

        public static IntPtr GetFieldID(IntPtr kls, string name, string signature) => IntPtr.Zero;

        public static IntPtr GetObjectClass(IntPtr jobject) => IntPtr.Zero;

        public static string GetClassNameFromInstance(IntPtr jobject) => null;

        public static bool IsInstanceOf(IntPtr jobject, IntPtr jclass) => true;

        public static IntPtr NewGlobalRef(IntPtr jobject) => jobject;

        public static void DeleteGlobalRef(IntPtr jobject)
        {
        }

        public static void DeleteLocalRef(IntPtr jobject)
        {
        }

        public static IntPtr NewString(string text) => IntPtr.Zero;

        public static string GetString(IntPtr value, JniHandleOwnership transfer) => null;

        public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;

        public static IntPtr GetObjectField(IntPtr jobject, IntPtr jfieldID) => IntPtr.Zero;

        public static bool GetBooleanField(IntPtr jobject, IntPtr jfieldID) => false;

        public static int GetIntField(IntPtr jobject, IntPtr jfieldID) => 0;

        public static void SetField(IntPtr jobject, IntPtr jfieldID, IntPtr val)
        {
        }

        public static void SetField(IntPtr jobject, IntPtr jfieldID, bool val)
        {
        }

        public static void SetField(IntPtr jobject, IntPtr jfieldID, int val)
        {
        }

        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod) => IntPtr.Zero;

        public static unsafe IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => IntPtr.Zero;

        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => IntPtr.Zero;

        public static unsafe IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => IntPtr.Zero;

        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod) => IntPtr.Zero;

        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod) => 0;

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod)
        {
        }
    }

    // One argument of a JNI call: the raw handle or number.
    public struct JValue
    {
        private readonly long _value;

        public JValue(IntPtr value)
        {
            _value = value.ToInt64();
        }

        public JValue(bool value)
        {
            _value = value ? 1 : 0;
        }

        public JValue(int value)
        {
            _value = value;
        }

        public JValue(IJavaObject value)
        {
            _value = value == null ? 0 : value.Handle.ToInt64();
        }
    }

    public static class JNINativeWrapper
    {
        // The real one wraps the delegate so Java can call it; here the delegate is returned as it is.
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }
}
