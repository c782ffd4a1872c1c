/*
 * Wraps a Java class with one static method, Generate, which is called through raw JNI and returns
 * a Java Map converted to a dictionary of header names to value lists. The class handle and method
 * ID are looked up on first use and cached in static fields, so later calls skip those lookups.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.Collections.Generic;
using System.Runtime;

namespace AlviRel.Agent.Droid.Binding {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='ServerCorrelationHeaders']"
	[global::Android.Runtime.Register ("com/alvirel/eumagent/runtime/ServerCorrelationHeaders", DoNotGenerateAcw=true)]
	public class ServerCorrelationHeaders : global::Java.Lang.Object {
		internal static new IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// FindClass fills java_class_handle through the ref argument on first use and
				// returns the cached handle afterwards.
				return JNIEnv.FindClass ("com/alvirel/eumagent/runtime/ServerCorrelationHeaders", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ServerCorrelationHeaders); }
		}

		protected ServerCorrelationHeaders (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_generate;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='ServerCorrelationHeaders']/method[@name='generate' and count(parameter)=0]"
		[Register ("generate", "()Ljava/util/Map;", "")]
		public static global::System.Collections.Generic.IDictionary<string, global::System.Collections.Generic.IList<string>> Generate ()
		{
			// A zero ID means the method has not been resolved yet; once set, the stored ID is
			// reused on every call.
			if (id_generate == IntPtr.Zero)
				id_generate = JNIEnv.GetStaticMethodID (class_ref, "generate", "()Ljava/util/Map;");
			// TransferLocalRef hands the local reference returned by the call to the dictionary
			// wrapper, which then owns releasing it.
			return global::Android.Runtime.JavaDictionary<string, global::System.Collections.Generic.IList<string>>.FromJniHandle (JNIEnv.CallStaticObjectMethod (class_ref, id_generate), JniHandleOwnership.TransferLocalRef);
		}

	}
}
