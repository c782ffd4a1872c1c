/*
 * Wraps a Java object that implements the tracker interface so managed code can read and set HTTP
 * request details through JNI, and also lets Java call managed implementations of the same
 * interface. Each managed property or method looks up a JNI method ID against the instance's own
 * class reference the first time it is used, calls it on Handle, and turns the returned local
 * reference into a managed string, wrapper or dictionary. The static n_ methods carry calls the
 * other way: native code passes raw handles, they recover the managed object, call the interface
 * member and hand back a fresh local reference. The constructor must validate the handle and
 * create the global class reference before any member runs, and Dispose releases that reference.
 * The with methods return a tracker object from Java, so setters can be chained.
 */
using System;
using System.Collections.Generic;
using JavaObject = Java.Lang.Object;
using JniHandleOwnership = Android.Runtime.JniHandleOwnership;

namespace AlviRel.Agent.Droid.Binding
{
    /// <summary>
    /// Register binds this managed type to the Java class name. DoNotGenerateAcw tells the build
    /// not to emit a Java callable wrapper for it.
    /// </summary>
    [global::Android.Runtime.Register("com/alvirel/eumagent/runtime/HttpRequestTracker", DoNotGenerateAcw=true)]
    internal class IHttpRequestTrackerInvoker : Java.Lang.Object, IHttpRequestTracker {
        /// <summary>
        /// Resolved once, when the type is first initialized, and shared by every instance. Only
        /// Validate reads it, to test whether an incoming handle is an instance of the Java
        /// interface.
        /// </summary>
        static IntPtr java_class_ref = Android.Runtime.JNIEnv.FindClass ("com/alvirel/eumagent/runtime/HttpRequestTracker");

        /// <summary>
        /// Gives the base class the instance's own runtime class reference. That value is
        /// IntPtr.Zero while the base constructor is running, because class_ref is only set in this
        /// constructor's body, and it is IntPtr.Zero again after Dispose.
        /// </summary>
        protected override IntPtr ThresholdClass => class_ref;

        /// <summary>
        /// Pairs with ThresholdClass and names this wrapper type as the managed side of the
        /// threshold.
        /// </summary>
        protected override System.Type ThresholdType => typeof (IHttpRequestTrackerInvoker);

        /// <summary>
        /// Global reference to the class of the wrapped object, created in the constructor and
        /// deleted in Dispose. Every GetMethodID call in this type resolves against it, so the
        /// cached method IDs belong to the concrete class and are kept per instance, not per type.
        /// </summary>
        IntPtr class_ref;
        /// <summary>
        /// Hides the inherited GetObject for this interface type. Given a raw handle it returns a
        /// managed wrapper through Java.Lang.Object.GetObject, and transfer states whether that
        /// call takes over the reference the handle carries.
        /// </summary>
        public static new IHttpRequestTracker GetObject (IntPtr handle, JniHandleOwnership transfer)
        {
            return Java.Lang.Object.GetObject<IHttpRequestTracker> (handle, transfer);
        }

        /// <summary>
        /// Runs in the base constructor's argument list. A handle whose object does not implement
        /// the Java interface therefore throws InvalidCastException before any wrapper state
        /// exists. A matching handle is returned unchanged.
        /// </summary>
        static IntPtr Validate (IntPtr handle)
        {
            // The message names both the object's actual Java class and the expected interface, so
            // a failed conversion shows both sides of the mismatch.
            if (!Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                        Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.alvirel.eumagent.runtime.HttpRequestTracker"));
            // Returning the same handle lets Validate sit inline in the base call without changing
            // what the base constructor receives.
            return handle;
        }

        /// <summary>
        /// Deletes the global class reference before the base disposal runs.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (class_ref != IntPtr.Zero)
                Android.Runtime.JNIEnv.DeleteGlobalRef (class_ref);
            // Resetting to IntPtr.Zero makes a second Dispose skip DeleteGlobalRef, so the same
            // reference is not released twice.
            class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        /// <summary>
        /// Order matters here. Validate checks the handle, the base constructor takes it as
        /// transfer directs, and only after that is Handle available for GetObjectClass.
        /// </summary>
        public IHttpRequestTrackerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // GetObjectClass yields a local reference, which is only valid within the current
            // native frame. It is promoted to a global reference so later property calls can keep
            // using it.
            IntPtr local_ref = Android.Runtime.JNIEnv.GetObjectClass (Handle);
            class_ref = Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
            // The local reference is deleted at once, because the global one now holds the class.
            // This frees the local slot.
            Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
        }

        /// <summary>
        /// Static cache for the delegate that backs the native getError callback. Keeping it in a
        /// static field keeps the delegate reachable for as long as the type is loaded.
        /// </summary>
        static Delegate cb_getError;
#pragma warning disable 0169
        /// <summary>
        /// Creates the wrapper delegate around n_GetError on the first call and returns that same
        /// delegate on every later call.
        /// </summary>
        static Delegate GetGetErrorHandler ()
        {
            if (cb_getError == null)
                cb_getError = Android.Runtime.JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetError);
            return cb_getError;
        }

        /// <summary>
        /// Entry point for Java code calling getError on a managed implementation. It maps
        /// native__this to the managed object without taking ownership, reads Error, and returns a
        /// new Java string as a local reference for the caller.
        /// </summary>
        static IntPtr n_GetError (IntPtr jnienv, IntPtr native__this)
        {
            var __this = GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return Android.Runtime.JNIEnv.NewString (__this.Error);
        }
#pragma warning restore 0169
        /// <summary>
        /// Cached method ID. It stays IntPtr.Zero until Error is first read on this instance.
        /// </summary>
        IntPtr id_getError;
        /// <summary>
        /// The descriptor "()Ljava/lang/String;" means getError takes no arguments and returns a
        /// java.lang.String.
        /// </summary>
        public unsafe string Error {
            get {
                // For example, the first read finds id_getError at zero and looks it up against
                // class_ref. Every later read on the same instance skips that lookup.
                if (id_getError == IntPtr.Zero)
                    id_getError = Android.Runtime.JNIEnv.GetMethodID (class_ref, "getError", "()Ljava/lang/String;");
                try {
                    // TransferLocalRef lets GetString take over the local reference returned by
                    // CallObjectMethod, so the reference is released once the text has been copied
                    // into a managed string.
                    return Android.Runtime.JNIEnv.GetString (Android.Runtime.JNIEnv.CallObjectMethod  (Handle, id_getError), JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
        }

        /// <summary>
        /// Same caching scheme as cb_getError, here for the getException callback.
        /// </summary>
        static Delegate cb_getException;
#pragma warning disable 0169
        static Delegate GetGetExceptionHandler ()
        {
            if (cb_getException == null)
                cb_getException = Android.Runtime.JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetException);
            return cb_getException;
        }

        /// <summary>
        /// Maps the Java caller's handle to the managed tracker and reads its Exception.
        /// </summary>
        static IntPtr n_GetException (IntPtr jnienv, IntPtr native__this)
        {
            var __this = GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // ToLocalJniHandle turns the managed wrapper back into a local reference that the Java
            // caller receives as the return value.
            return Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Exception);
        }
#pragma warning restore 0169
        /// <summary>
        /// Lazily filled method ID for getException on this instance's class.
        /// </summary>
        IntPtr id_getException;
        public unsafe Java.Lang.Exception Exception {
            get {
                if (id_getException == IntPtr.Zero)
                    id_getException = Android.Runtime.JNIEnv.GetMethodID (class_ref, "getException", "()Ljava/lang/Exception;");
                try {
                    // GetObject supplies a managed Java.Lang.Exception wrapper for the returned
                    // handle and takes over the local reference through TransferLocalRef.
                    return Java.Lang.Object.GetObject<Java.Lang.Exception> (Android.Runtime.JNIEnv.CallObjectMethod  (Handle, id_getException), JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
        }

        /// <summary>
        /// Delegate cache for the getInstrumentationSource callback. It follows the same pattern as
        /// the getter callbacks above.
        /// </summary>
        static Delegate cb_getInstrumentationSource;
#pragma warning disable 0169
        static Delegate GetGetInstrumentationSourceHandler ()
        {
            if (cb_getInstrumentationSource == null)
                cb_getInstrumentationSource = Android.Runtime.JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetInstrumentationSource);
            return cb_getInstrumentationSource;
        }

        /// <summary>
        /// Returns the managed tracker's InstrumentationSource to Java as a newly created string
        /// reference.
        /// </summary>
        static IntPtr n_GetInstrumentationSource (IntPtr jnienv, IntPtr native__this)
        {
            var __this = GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return Android.Runtime.JNIEnv.NewString (__this.InstrumentationSource);
        }
#pragma warning restore 0169
        /// <summary>
        /// Stays IntPtr.Zero until InstrumentationSource is first read.
        /// </summary>
        IntPtr id_getInstrumentationSource;
        public unsafe string InstrumentationSource {
            get {
                if (id_getInstrumentationSource == IntPtr.Zero)
                    id_getInstrumentationSource = Android.Runtime.JNIEnv.GetMethodID (class_ref, "getInstrumentationSource", "()Ljava/lang/String;");
                try {
                    // The string result is handled the same way as Error: the local reference is
                    // handed to GetString and released after the copy.
                    return Android.Runtime.JNIEnv.GetString (Android.Runtime.JNIEnv.CallObjectMethod  (Handle, id_getInstrumentationSource), JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
        }

        /// <summary>
        /// Delegate cache for the getRequestContentLength callback.
        /// </summary>
        static Delegate cb_getRequestContentLength;
#pragma warning disable 0169
        static Delegate GetGetRequestContentLengthHandler ()
        {
            if (cb_getRequestContentLength == null)
                cb_getRequestContentLength = Android.Runtime.JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRequestContentLength);
            return cb_getRequestContentLength;
        }

        /// <summary>
        /// Passes the managed object's boxed length back to Java as a new local reference.
        /// </summary>
        static IntPtr n_GetRequestContentLength (IntPtr jnienv, IntPtr native__this)
        {
            var __this = GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return Android.Runtime.JNIEnv.ToLocalJniHandle (__this.RequestContentLength);
        }
#pragma warning restore 0169
        /// <summary>
        /// Method ID for getRequestContentLength. It is looked up on first use.
        /// </summary>
        IntPtr id_getRequestContentLength;
        /// <summary>
        /// The value is a Java.Lang.Long object rather than a C# long. Being a reference type, it
        /// can be null where a plain long could not.
        /// </summary>
        public unsafe Java.Lang.Long RequestContentLength {
            get {
                if (id_getRequestContentLength == IntPtr.Zero)
                    id_getRequestContentLength = Android.Runtime.JNIEnv.GetMethodID (class_ref, "getRequestContentLength", "()Ljava/lang/Long;");
                try {
                    // The descriptor "()Ljava/lang/Long;" asks for a boxed java.lang.Long, so the
                    // call goes through CallObjectMethod and GetObject rather than a primitive JNI
                    // call.
                    return Java.Lang.Object.GetObject<Java.Lang.Long> (Android.Runtime.JNIEnv.CallObjectMethod  (Handle, id_getRequestContentLength), JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
        }

        /// <summary>
        /// Delegate cache for the getRequestHeaderFields callback.
        /// </summary>
        static Delegate cb_getRequestHeaderFields;
#pragma warning disable 0169
        static Delegate GetGetRequestHeaderFieldsHandler ()
        {
            if (cb_getRequestHeaderFields == null)
                cb_getRequestHeaderFields = Android.Runtime.JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRequestHeaderFields);
            return cb_getRequestHeaderFields;
        }

        /// <summary>
        /// Converts the managed dictionary back into a Java Map handle for the caller through
        /// JavaDictionary.ToLocalJniHandle.
        /// </summary>
        static IntPtr n_GetRequestHeaderFields (IntPtr jnienv, IntPtr native__this)
        {
            var __this = GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return Android.Runtime.JavaDictionary<string, IList<string>>.ToLocalJniHandle (__this.RequestHeaderFields);
        }
#pragma warning restore 0169
        /// <summary>
        /// Method ID for getRequestHeaderFields. It is resolved on the first read.
        /// </summary>
        IntPtr id_getRequestHeaderFields;
        /// <summary>
        /// Each header name maps to a list of values. The matching setter, WithRequestHeaderFields,
        /// takes a Java.Util.IMap, so callers cannot pass this dictionary type to it directly.
        /// </summary>
        public unsafe IDictionary<string, IList<string>> RequestHeaderFields {
            get {
                if (id_getRequestHeaderFields == IntPtr.Zero)
                    id_getRequestHeaderFields = Android.Runtime.JNIEnv.GetMethodID (class_ref, "getRequestHeaderFields", "()Ljava/util/Map;");
                try {
                    // FromJniHandle presents the returned java.util.Map as an IDictionary<string,
                    // IList<string>> and takes ownership of the local reference.
                    return Android.Runtime.JavaDictionary<string, IList<string>>.FromJniHandle (Android.Runtime.JNIEnv.CallObjectMethod  (Handle, id_getRequestHeaderFields), JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
        }

        /// <summary>
        /// The delegate type here ends in int rather than IntPtr, because getResponseCode returns a
        /// Java primitive.
        /// </summary>
        static Delegate cb_getResponseCode;
#pragma warning disable 0169
        static Delegate GetGetResponseCodeHandler ()
        {
            if (cb_getResponseCode == null)
                cb_getResponseCode = Android.Runtime.JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetResponseCode);
            return cb_getResponseCode;
        }

        /// <summary>
        /// Returns the managed ResponseCode as a plain int. No reference is created, so the caller
        /// has nothing to release.
        /// </summary>
        static int n_GetResponseCode (IntPtr jnienv, IntPtr native__this)
        {
            var __this = GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.ResponseCode;
        }
#pragma warning restore 0169
        /// <summary>
        /// Method ID for getResponseCode. It is cached after the first read.
        /// </summary>
        IntPtr id_getResponseCode;
        public unsafe int ResponseCode {
            get {
                // The descriptor "()I" means no arguments and a Java int result.
                if (id_getResponseCode == IntPtr.Zero)
                    id_getResponseCode = Android.Runtime.JNIEnv.GetMethodID (class_ref, "getResponseCode", "()I");
                // CallIntMethod returns the primitive directly. There is no local reference, and
                // no try block is needed around it.
                return Android.Runtime.JNIEnv.CallIntMethod (Handle, id_getResponseCode);
            }
        }

        /// <summary>
        /// Delegate cache for the getResponseContentLength callback.
        /// </summary>
        static Delegate cb_getResponseContentLength;
#pragma warning disable 0169
        static Delegate GetGetResponseContentLengthHandler ()
        {
            if (cb_getResponseContentLength == null)
                cb_getResponseContentLength = Android.Runtime.JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetResponseContentLength);
            return cb_getResponseContentLength;
        }

        /// <summary>
        /// Hands the managed response length back to Java as a local reference to a java.lang.Long.
        /// </summary>
        static IntPtr n_GetResponseContentLength (IntPtr jnienv, IntPtr native__this)
        {
            var __this = GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return Android.Runtime.JNIEnv.ToLocalJniHandle (__this.ResponseContentLength);
        }
#pragma warning restore 0169
        /// <summary>
        /// Method ID for getResponseContentLength, filled on first use.
        /// </summary>
        IntPtr id_getResponseContentLength;
        public unsafe Java.Lang.Long ResponseContentLength {
            get {
                if (id_getResponseContentLength == IntPtr.Zero)
                    id_getResponseContentLength = Android.Runtime.JNIEnv.GetMethodID (class_ref, "getResponseContentLength", "()Ljava/lang/Long;");
                try {
                    // Mirrors RequestContentLength: a boxed Long that can come back as null.
                    return Java.Lang.Object.GetObject<Java.Lang.Long> (Android.Runtime.JNIEnv.CallObjectMethod  (Handle, id_getResponseContentLength), JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
        }

        /// <summary>
        /// Delegate cache for the getResponseHeaderFields callback.
        /// </summary>
        static Delegate cb_getResponseHeaderFields;
#pragma warning disable 0169
        static Delegate GetGetResponseHeaderFieldsHandler ()
        {
            if (cb_getResponseHeaderFields == null)
                cb_getResponseHeaderFields = Android.Runtime.JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetResponseHeaderFields);
            return cb_getResponseHeaderFields;
        }

        /// <summary>
        /// Converts the managed response header dictionary to a Java Map handle for the Java
        /// caller.
        /// </summary>
        static IntPtr n_GetResponseHeaderFields (IntPtr jnienv, IntPtr native__this)
        {
            var __this = GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return Android.Runtime.JavaDictionary<string, IList<string>>.ToLocalJniHandle (__this.ResponseHeaderFields);
        }
#pragma warning restore 0169
        /// <summary>
        /// Method ID for getResponseHeaderFields, resolved lazily against class_ref.
        /// </summary>
        IntPtr id_getResponseHeaderFields;
        public unsafe IDictionary<string, IList<string>> ResponseHeaderFields {
            get {
                if (id_getResponseHeaderFields == IntPtr.Zero)
                    id_getResponseHeaderFields = Android.Runtime.JNIEnv.GetMethodID (class_ref, "getResponseHeaderFields", "()Ljava/util/Map;");
                try {
                    // Like RequestHeaderFields, it wraps the returned Map as a dictionary of
                    // header names to value lists and takes over the local reference.
                    return Android.Runtime.JavaDictionary<string, IList<string>>.FromJniHandle (Android.Runtime.JNIEnv.CallObjectMethod  (Handle, id_getResponseHeaderFields), JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
        }

        /// <summary>
        /// Delegate cache for the getThrowable callback.
        /// </summary>
        static Delegate cb_getThrowable;
#pragma warning disable 0169
        static Delegate GetGetThrowableHandler ()
        {
            if (cb_getThrowable == null)
                cb_getThrowable = Android.Runtime.JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetThrowable);
            return cb_getThrowable;
        }

        /// <summary>
        /// Returns the managed tracker's Throwable to Java as a new local reference.
        /// </summary>
        static IntPtr n_GetThrowable (IntPtr jnienv, IntPtr native__this)
        {
            var __this = GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Throwable);
        }
#pragma warning restore 0169
        /// <summary>
        /// Method ID for getThrowable, cached per instance.
        /// </summary>
        IntPtr id_getThrowable;
        /// <summary>
        /// The type is the broader Java.Lang.Throwable, unlike the Exception property, so it can
        /// carry any Java throwable.
        /// </summary>
        public unsafe Java.Lang.Throwable Throwable {
            get {
                if (id_getThrowable == IntPtr.Zero)
                    id_getThrowable = Android.Runtime.JNIEnv.GetMethodID (class_ref, "getThrowable", "()Ljava/lang/Throwable;");
                try {
                    // The descriptor "()Ljava/lang/Throwable;" returns an object reference, which
                    // GetObject wraps as Java.Lang.Throwable.
                    return Java.Lang.Object.GetObject<Java.Lang.Throwable> (Android.Runtime.JNIEnv.CallObjectMethod  (Handle, id_getThrowable), JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
        }

        /// <summary>
        /// Delegate cache for the getURL callback.
        /// </summary>
        static Delegate cb_getURL;
#pragma warning disable 0169
        static Delegate GetGetURLHandler ()
        {
            if (cb_getURL == null)
                cb_getURL = Android.Runtime.JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetURL);
            return cb_getURL;
        }

        /// <summary>
        /// Returns the managed tracker's URL as a local reference to a java.net.URL.
        /// </summary>
        static IntPtr n_GetURL (IntPtr jnienv, IntPtr native__this)
        {
            var __this = GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return Android.Runtime.JNIEnv.ToLocalJniHandle (__this.URL);
        }
#pragma warning restore 0169
        /// <summary>
        /// Method ID for getURL, cached on first use.
        /// </summary>
        IntPtr id_getURL;
        public unsafe Java.Net.URL URL {
            get {
                if (id_getURL == IntPtr.Zero)
                    id_getURL = Android.Runtime.JNIEnv.GetMethodID (class_ref, "getURL", "()Ljava/net/URL;");
                try {
                    // The returned handle is wrapped as Java.Net.URL, with ownership of the local
                    // reference passed to GetObject.
                    return Java.Lang.Object.GetObject<Java.Net.URL> (Android.Runtime.JNIEnv.CallObjectMethod  (Handle, id_getURL), JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
        }

        /// <summary>
        /// The delegate is an Action rather than a Func, because reportDone returns nothing to
        /// Java.
        /// </summary>
        static Delegate cb_reportDone;
#pragma warning disable 0169
        static Delegate GetReportDoneHandler ()
        {
            if (cb_reportDone == null)
                cb_reportDone = Android.Runtime.JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ReportDone);
            return cb_reportDone;
        }

        /// <summary>
        /// Called from Java to run the managed ReportDone. It has no return value to convert.
        /// </summary>
        static void n_ReportDone (IntPtr jnienv, IntPtr native__this)
        {
            var __this = GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.ReportDone ();
        }
#pragma warning restore 0169
        /// <summary>
        /// Method ID for reportDone. It is resolved the first time ReportDone is called.
        /// </summary>
        IntPtr id_reportDone;
        public unsafe void ReportDone ()
        {
            // The descriptor "()V" means no arguments and a void result.
            if (id_reportDone == IntPtr.Zero)
                id_reportDone = Android.Runtime.JNIEnv.GetMethodID (class_ref, "reportDone", "()V");
            // CallVoidMethod produces no reference, so nothing has to be converted or released
            // afterwards.
            Android.Runtime.JNIEnv.CallVoidMethod (Handle, id_reportDone);
        }

        /// <summary>
        /// Delegate cache for the withError callback. Its Func signature has three IntPtr inputs:
        /// the environment, the target object and the string argument.
        /// </summary>
        static Delegate cb_withError_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetWithError_Ljava_lang_String_Handler ()
        {
            if (cb_withError_Ljava_lang_String_ == null)
                cb_withError_Ljava_lang_String_ = Android.Runtime.JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithError_Ljava_lang_String_);
            return cb_withError_Ljava_lang_String_;
        }

        /// <summary>
        /// Converts Java's string argument to managed text, calls WithError, and returns the
        /// resulting tracker to Java as a new local reference.
        /// </summary>
        static IntPtr n_WithError_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // DoNotTransfer copies the text but leaves the argument reference owned by the Java
            // caller, which releases it when its frame ends.
            string p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithError (p0));
            return __ret;
        }
#pragma warning restore 0169
        /// <summary>
        /// Method ID for withError, resolved lazily.
        /// </summary>
        IntPtr id_withError_Ljava_lang_String_;
        /// <summary>
        /// Passes p0 to the Java object's withError. The result is whatever tracker Java returns,
        /// wrapped for managed use.
        /// </summary>
        public unsafe AlviRel.Agent.Droid.Binding.IHttpRequestTracker WithError (string p0)
        {
            // The descriptor takes one java.lang.String and returns the Java tracker type, which
            // allows the result to be chained.
            if (id_withError_Ljava_lang_String_ == IntPtr.Zero)
                id_withError_Ljava_lang_String_ = Android.Runtime.JNIEnv.GetMethodID (class_ref, "withError", "(Ljava/lang/String;)Lcom/alvirel/eumagent/runtime/HttpRequestTracker;");
            // NewString creates a local reference holding the managed text. This method owns that
            // reference until the call completes.
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
            // A one-slot JValue array on the stack holds the single argument, so passing it
            // allocates nothing on the heap.
            Android.Runtime.JValue* __args = stackalloc Android.Runtime.JValue [1];
            __args [0] = new Android.Runtime.JValue (native_p0);
            var __rm = Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (Android.Runtime.JNIEnv.CallObjectMethod  (Handle, id_withError_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
            // The argument's local reference is deleted only after CallObjectMethod has returned,
            // because Java needs the string for the duration of the call.
            Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
            return __rm;
        }

        /// <summary>
        /// Delegate cache for the withInstrumentationSource callback.
        /// </summary>
        static Delegate cb_withInstrumentationSource_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetWithInstrumentationSource_Ljava_lang_String_Handler ()
        {
            if (cb_withInstrumentationSource_Ljava_lang_String_ == null)
                cb_withInstrumentationSource_Ljava_lang_String_ = Android.Runtime.JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithInstrumentationSource_Ljava_lang_String_);
            return cb_withInstrumentationSource_Ljava_lang_String_;
        }

        /// <summary>
        /// Reads the string argument without taking ownership, calls the managed
        /// WithInstrumentationSource, and returns the resulting tracker handle.
        /// </summary>
        static IntPtr n_WithInstrumentationSource_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithInstrumentationSource (p0));
            return __ret;
        }
#pragma warning restore 0169
        /// <summary>
        /// Method ID for withInstrumentationSource, filled on the first call.
        /// </summary>
        IntPtr id_withInstrumentationSource_Ljava_lang_String_;
        public unsafe AlviRel.Agent.Droid.Binding.IHttpRequestTracker WithInstrumentationSource (string p0)
        {
            if (id_withInstrumentationSource_Ljava_lang_String_ == IntPtr.Zero)
                id_withInstrumentationSource_Ljava_lang_String_ = Android.Runtime.JNIEnv.GetMethodID (class_ref, "withInstrumentationSource", "(Ljava/lang/String;)Lcom/alvirel/eumagent/runtime/HttpRequestTracker;");
            // This follows the same pattern as WithError: a temporary Java string is created for
            // the call and released on the line after it.
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
            Android.Runtime.JValue* __args = stackalloc Android.Runtime.JValue [1];
            __args [0] = new Android.Runtime.JValue (native_p0);
            var __rm = Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (Android.Runtime.JNIEnv.CallObjectMethod  (Handle, id_withInstrumentationSource_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
            Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
            return __rm;
        }

        /// <summary>
        /// Delegate cache for the withRequestContentLength callback.
        /// </summary>
        static Delegate cb_withRequestContentLength_Ljava_lang_Long_;
#pragma warning disable 0169
        static Delegate GetWithRequestContentLength_Ljava_lang_Long_Handler ()
        {
            if (cb_withRequestContentLength_Ljava_lang_Long_ == null)
                cb_withRequestContentLength_Ljava_lang_Long_ = Android.Runtime.JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithRequestContentLength_Ljava_lang_Long_);
            return cb_withRequestContentLength_Ljava_lang_Long_;
        }

        /// <summary>
        /// Wraps the incoming Long handle without taking ownership before passing it to the managed
        /// implementation.
        /// </summary>
        static IntPtr n_WithRequestContentLength_Ljava_lang_Long_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = GetObject<Java.Lang.Long> (native_p0, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithRequestContentLength (p0));
            return __ret;
        }
#pragma warning restore 0169
        /// <summary>
        /// Method ID for withRequestContentLength, resolved lazily.
        /// </summary>
        IntPtr id_withRequestContentLength_Ljava_lang_Long_;
        /// <summary>
        /// The length is passed as a Java.Lang.Long, so Java receives a boxed value and no
        /// primitive conversion takes place.
        /// </summary>
        public unsafe AlviRel.Agent.Droid.Binding.IHttpRequestTracker WithRequestContentLength (Java.Lang.Long p0)
        {
            if (id_withRequestContentLength_Ljava_lang_Long_ == IntPtr.Zero)
                id_withRequestContentLength_Ljava_lang_Long_ = Android.Runtime.JNIEnv.GetMethodID (class_ref, "withRequestContentLength", "(Ljava/lang/Long;)Lcom/alvirel/eumagent/runtime/HttpRequestTracker;");
            Android.Runtime.JValue* __args = stackalloc Android.Runtime.JValue [1];
            // The JValue carries p0's existing handle. No local reference is created here, so,
            // unlike the string setters, nothing is deleted after the call.
            __args [0] = new Android.Runtime.JValue (p0);
            var __rm = Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (Android.Runtime.JNIEnv.CallObjectMethod  (Handle, id_withRequestContentLength_Ljava_lang_Long_, __args), JniHandleOwnership.TransferLocalRef);
            return __rm;
        }

        /// <summary>
        /// Delegate cache for the withRequestHeaderFields callback.
        /// </summary>
        static Delegate cb_withRequestHeaderFields_Ljava_util_Map_;
#pragma warning disable 0169
        static Delegate GetWithRequestHeaderFields_Ljava_util_Map_Handler ()
        {
            if (cb_withRequestHeaderFields_Ljava_util_Map_ == null)
                cb_withRequestHeaderFields_Ljava_util_Map_ = Android.Runtime.JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithRequestHeaderFields_Ljava_util_Map_);
            return cb_withRequestHeaderFields_Ljava_util_Map_;
        }

        /// <summary>
        /// Presents the incoming Java Map to the managed implementation as a Java.Util.IMap
        /// wrapper, without taking ownership of it.
        /// </summary>
        static IntPtr n_WithRequestHeaderFields_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = GetObject<Java.Util.IMap> (native_p0, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithRequestHeaderFields (p0));
            return __ret;
        }
#pragma warning restore 0169
        /// <summary>
        /// Method ID for withRequestHeaderFields, looked up on first use.
        /// </summary>
        IntPtr id_withRequestHeaderFields_Ljava_util_Map_;
        /// <summary>
        /// Expects a Java map object. A plain managed dictionary like the one RequestHeaderFields
        /// returns must be converted to a Java map before it can be passed.
        /// </summary>
        public unsafe AlviRel.Agent.Droid.Binding.IHttpRequestTracker WithRequestHeaderFields (Java.Util.IMap p0)
        {
            if (id_withRequestHeaderFields_Ljava_util_Map_ == IntPtr.Zero)
                id_withRequestHeaderFields_Ljava_util_Map_ = Android.Runtime.JNIEnv.GetMethodID (class_ref, "withRequestHeaderFields", "(Ljava/util/Map;)Lcom/alvirel/eumagent/runtime/HttpRequestTracker;");
            Android.Runtime.JValue* __args = stackalloc Android.Runtime.JValue [1];
            // The map's own handle is placed in the single argument slot and passed as it stands.
            __args [0] = new Android.Runtime.JValue (p0);
            var __rm = Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (Android.Runtime.JNIEnv.CallObjectMethod  (Handle, id_withRequestHeaderFields_Ljava_util_Map_, __args), JniHandleOwnership.TransferLocalRef);
            return __rm;
        }

        /// <summary>
        /// The callback signature takes an int for the primitive argument rather than a handle.
        /// </summary>
        static Delegate cb_withResponseCode_I;
#pragma warning disable 0169
        static Delegate GetWithResponseCode_IHandler ()
        {
            if (cb_withResponseCode_I == null)
                cb_withResponseCode_I = Android.Runtime.JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithResponseCode_I);
            return cb_withResponseCode_I;
        }

        /// <summary>
        /// Receives the status code as a plain int and returns the managed result as a local
        /// reference to a tracker.
        /// </summary>
        static IntPtr n_WithResponseCode_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithResponseCode (p0));
            return __ret;
        }
#pragma warning restore 0169
        /// <summary>
        /// Method ID for withResponseCode, resolved on first use.
        /// </summary>
        IntPtr id_withResponseCode_I;
        public unsafe AlviRel.Agent.Droid.Binding.IHttpRequestTracker WithResponseCode (int p0)
        {
            if (id_withResponseCode_I == IntPtr.Zero)
                id_withResponseCode_I = Android.Runtime.JNIEnv.GetMethodID (class_ref, "withResponseCode", "(I)Lcom/alvirel/eumagent/runtime/HttpRequestTracker;");
            Android.Runtime.JValue* __args = stackalloc Android.Runtime.JValue [1];
            // For example, WithResponseCode(404) stores 404 as a jint in the only slot, and Java's
            // withResponseCode receives 404 directly.
            __args [0] = new Android.Runtime.JValue (p0);
            var __rm = Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (Android.Runtime.JNIEnv.CallObjectMethod  (Handle, id_withResponseCode_I, __args), JniHandleOwnership.TransferLocalRef);
            return __rm;
        }

        /// <summary>
        /// Delegate cache for the withResponseContentLength callback.
        /// </summary>
        static Delegate cb_withResponseContentLength_Ljava_lang_Long_;
#pragma warning disable 0169
        static Delegate GetWithResponseContentLength_Ljava_lang_Long_Handler ()
        {
            if (cb_withResponseContentLength_Ljava_lang_Long_ == null)
                cb_withResponseContentLength_Ljava_lang_Long_ = Android.Runtime.JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithResponseContentLength_Ljava_lang_Long_);
            return cb_withResponseContentLength_Ljava_lang_Long_;
        }

        /// <summary>
        /// Wraps the incoming Long handle without taking ownership and forwards it to the managed
        /// setter.
        /// </summary>
        static IntPtr n_WithResponseContentLength_Ljava_lang_Long_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = GetObject<Java.Lang.Long> (native_p0, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithResponseContentLength (p0));
            return __ret;
        }
#pragma warning restore 0169
        /// <summary>
        /// Method ID for withResponseContentLength, filled lazily.
        /// </summary>
        IntPtr id_withResponseContentLength_Ljava_lang_Long_;
        public unsafe AlviRel.Agent.Droid.Binding.IHttpRequestTracker WithResponseContentLength (Java.Lang.Long p0)
        {
            if (id_withResponseContentLength_Ljava_lang_Long_ == IntPtr.Zero)
                id_withResponseContentLength_Ljava_lang_Long_ = Android.Runtime.JNIEnv.GetMethodID (class_ref, "withResponseContentLength", "(Ljava/lang/Long;)Lcom/alvirel/eumagent/runtime/HttpRequestTracker;");
            Android.Runtime.JValue* __args = stackalloc Android.Runtime.JValue [1];
            // The existing Long handle is passed as the argument. There is no temporary reference
            // to release.
            __args [0] = new Android.Runtime.JValue (p0);
            var __rm = Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (Android.Runtime.JNIEnv.CallObjectMethod  (Handle, id_withResponseContentLength_Ljava_lang_Long_, __args), JniHandleOwnership.TransferLocalRef);
            return __rm;
        }

        /// <summary>
        /// Delegate cache for the withResponseHeaderFields callback.
        /// </summary>
        static Delegate cb_withResponseHeaderFields_Ljava_util_Map_;
#pragma warning disable 0169
        static Delegate GetWithResponseHeaderFields_Ljava_util_Map_Handler ()
        {
            if (cb_withResponseHeaderFields_Ljava_util_Map_ == null)
                cb_withResponseHeaderFields_Ljava_util_Map_ = Android.Runtime.JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithResponseHeaderFields_Ljava_util_Map_);
            return cb_withResponseHeaderFields_Ljava_util_Map_;
        }

        /// <summary>
        /// Wraps the Java map argument and returns the tracker produced by the managed
        /// WithResponseHeaderFields.
        /// </summary>
        static IntPtr n_WithResponseHeaderFields_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = GetObject<Java.Util.IMap> (native_p0, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithResponseHeaderFields (p0));
            return __ret;
        }
#pragma warning restore 0169
        /// <summary>
        /// Method ID for withResponseHeaderFields, cached after the first call.
        /// </summary>
        IntPtr id_withResponseHeaderFields_Ljava_util_Map_;
        public unsafe AlviRel.Agent.Droid.Binding.IHttpRequestTracker WithResponseHeaderFields (Java.Util.IMap p0)
        {
            if (id_withResponseHeaderFields_Ljava_util_Map_ == IntPtr.Zero)
                id_withResponseHeaderFields_Ljava_util_Map_ = Android.Runtime.JNIEnv.GetMethodID (class_ref, "withResponseHeaderFields", "(Ljava/util/Map;)Lcom/alvirel/eumagent/runtime/HttpRequestTracker;");
            Android.Runtime.JValue* __args = stackalloc Android.Runtime.JValue [1];
            // The map's handle goes into the single argument slot as it stands, as with the
            // request headers.
            __args [0] = new Android.Runtime.JValue (p0);
            var __rm = Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (Android.Runtime.JNIEnv.CallObjectMethod  (Handle, id_withResponseHeaderFields_Ljava_util_Map_, __args), JniHandleOwnership.TransferLocalRef);
            return __rm;
        }

        /// <summary>
        /// Delegate cache for the withStatusLine callback.
        /// </summary>
        static Delegate cb_withStatusLine_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetWithStatusLine_Ljava_lang_String_Handler ()
        {
            if (cb_withStatusLine_Ljava_lang_String_ == null)
                cb_withStatusLine_Ljava_lang_String_ = Android.Runtime.JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithStatusLine_Ljava_lang_String_);
            return cb_withStatusLine_Ljava_lang_String_;
        }

        /// <summary>
        /// Copies the status line text from Java, calls the managed WithStatusLine, and returns the
        /// resulting tracker handle.
        /// </summary>
        static IntPtr n_WithStatusLine_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithStatusLine (p0));
            return __ret;
        }
#pragma warning restore 0169
        /// <summary>
        /// Method ID for withStatusLine, resolved on first use.
        /// </summary>
        IntPtr id_withStatusLine_Ljava_lang_String_;
        public unsafe AlviRel.Agent.Droid.Binding.IHttpRequestTracker WithStatusLine (string p0)
        {
            if (id_withStatusLine_Ljava_lang_String_ == IntPtr.Zero)
                id_withStatusLine_Ljava_lang_String_ = Android.Runtime.JNIEnv.GetMethodID (class_ref, "withStatusLine", "(Ljava/lang/String;)Lcom/alvirel/eumagent/runtime/HttpRequestTracker;");
            // A temporary Java string for the status line. It is owned here and deleted once the
            // call returns.
            IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
            Android.Runtime.JValue* __args = stackalloc Android.Runtime.JValue [1];
            __args [0] = new Android.Runtime.JValue (native_p0);
            var __rm = Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (Android.Runtime.JNIEnv.CallObjectMethod  (Handle, id_withStatusLine_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
            // It is deleted after the call so that the local reference does not outlive its use.
            Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
            return __rm;
        }

        /// <summary>
        /// Delegate cache for the withThrowable callback.
        /// </summary>
        static Delegate cb_withThrowable_Ljava_lang_Throwable_;
#pragma warning disable 0169
        static Delegate GetWithThrowable_Ljava_lang_Throwable_Handler ()
        {
            if (cb_withThrowable_Ljava_lang_Throwable_ == null)
                cb_withThrowable_Ljava_lang_Throwable_ = Android.Runtime.JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithThrowable_Ljava_lang_Throwable_);
            return cb_withThrowable_Ljava_lang_Throwable_;
        }

        /// <summary>
        /// Wraps the incoming Throwable without taking ownership and hands it to the managed
        /// implementation.
        /// </summary>
        static IntPtr n_WithThrowable_Ljava_lang_Throwable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = GetObject<Java.Lang.Throwable> (native_p0, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithThrowable (p0));
            return __ret;
        }
#pragma warning restore 0169
        /// <summary>
        /// Method ID for withThrowable, filled lazily.
        /// </summary>
        IntPtr id_withThrowable_Ljava_lang_Throwable_;
        public unsafe AlviRel.Agent.Droid.Binding.IHttpRequestTracker WithThrowable (Java.Lang.Throwable p0)
        {
            if (id_withThrowable_Ljava_lang_Throwable_ == IntPtr.Zero)
                id_withThrowable_Ljava_lang_Throwable_ = Android.Runtime.JNIEnv.GetMethodID (class_ref, "withThrowable", "(Ljava/lang/Throwable;)Lcom/alvirel/eumagent/runtime/HttpRequestTracker;");
            Android.Runtime.JValue* __args = stackalloc Android.Runtime.JValue [1];
            // The throwable's existing handle is passed directly, so no cleanup follows the call.
            __args [0] = new Android.Runtime.JValue (p0);
            var __rm = Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (Android.Runtime.JNIEnv.CallObjectMethod  (Handle, id_withThrowable_Ljava_lang_Throwable_, __args), JniHandleOwnership.TransferLocalRef);
            return __rm;
        }

        /// <summary>
        /// Delegate cache for the withURL callback.
        /// </summary>
        static Delegate cb_withURL_Ljava_net_URL_;
#pragma warning disable 0169
        static Delegate GetWithURL_Ljava_net_URL_Handler ()
        {
            if (cb_withURL_Ljava_net_URL_ == null)
                cb_withURL_Ljava_net_URL_ = Android.Runtime.JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithURL_Ljava_net_URL_);
            return cb_withURL_Ljava_net_URL_;
        }

        /// <summary>
        /// Wraps the incoming URL handle and returns the managed WithURL result as a local
        /// reference.
        /// </summary>
        static IntPtr n_WithURL_Ljava_net_URL_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = GetObject<Java.Net.URL> (native_p0, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithURL (p0));
            return __ret;
        }
#pragma warning restore 0169
        /// <summary>
        /// Method ID for withURL, resolved the first time WithURL is called.
        /// </summary>
        IntPtr id_withURL_Ljava_net_URL_;
        public unsafe AlviRel.Agent.Droid.Binding.IHttpRequestTracker WithURL (Java.Net.URL p0)
        {
            if (id_withURL_Ljava_net_URL_ == IntPtr.Zero)
                id_withURL_Ljava_net_URL_ = Android.Runtime.JNIEnv.GetMethodID (class_ref, "withURL", "(Ljava/net/URL;)Lcom/alvirel/eumagent/runtime/HttpRequestTracker;");
            Android.Runtime.JValue* __args = stackalloc Android.Runtime.JValue [1];
            // The URL object's handle is the only argument. The returned tracker is wrapped with
            // ownership of its local reference.
            __args [0] = new Android.Runtime.JValue (p0);
            var __rm = Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.IHttpRequestTracker> (Android.Runtime.JNIEnv.CallObjectMethod  (Handle, id_withURL_Ljava_net_URL_, __args), JniHandleOwnership.TransferLocalRef);
            return __rm;
        }

    }

}
