/*
 * Wraps a Java agent-configuration class and its nested builder so managed code can read and write
 * the Java object's fields and call its builder methods through JNI. Each property resolves its
 * Java field ID once, caches it in a static, and then reads or writes the field on the wrapped
 * instance's Handle. Configuration usually starts at InvokeBuilder, which returns a Builder
 * wrapper. Each With call forwards one setting to the Java builder and wraps the builder it
 * returns, and Build wraps the finished configuration object. For every builder method there is
 * also a static n_ callback and a Get...Handler method, so that Java code calling that method on
 * an instance of a managed subclass reaches the managed override.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Content;

namespace AlviRel.Agent.Droid.Binding
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration']"
	[global::Android.Runtime.Register ("com/alvirel/eumagent/runtime/AgentConfiguration", DoNotGenerateAcw=true)]
	public class AgentConfiguration : global::Java.Lang.Object {


		// Metadata.xml XPath field reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration']/field[@name='appKey']"
		[Register ("appKey")]
		public string AppKey {
			// Reads the Java String field appKey. The field ID is looked up by name and JNI type
			// signature only on the first access and reused after that, because a field ID belongs
			// to the class rather than to one instance.
			get {
				// Zero marks "not yet resolved". Once set, the ID stays valid as long as the class
				// stays loaded, so it is never looked up again.
				if (appKey_jfieldId == IntPtr.Zero)
					appKey_jfieldId = JNIEnv.GetFieldID (class_ref, "appKey", "Ljava/lang/String;");
				// GetObjectField returns a new local reference to the Java string, or zero if the
				// field holds null; that reference must be released before the method returns.
				IntPtr __ret = JNIEnv.GetObjectField (Handle, appKey_jfieldId);
				// TransferLocalRef hands the local reference from the previous line to GetString,
				// which converts it to a managed string and releases it, so no separate
				// DeleteLocalRef is needed here.
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			// Writes the field by converting the managed string into a new Java string and storing
			// a reference to it in the object.
			set {
				if (appKey_jfieldId == IntPtr.Zero)
					appKey_jfieldId = JNIEnv.GetFieldID (class_ref, "appKey", "Ljava/lang/String;");
				// NewString produces a local reference that this setter owns. The Java field keeps
				// its own reference to the string, so this local one is only needed until SetField
				// returns.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// SetField stores the reference in the Java object. After this, the Java
					// object holds the string independently of native_value.
					JNIEnv.SetField (Handle, appKey_jfieldId, native_value);
				} finally {
					// Runs even if SetField throws. Without it, each assignment would leave a
					// local reference behind, and repeated assignments within one native frame
					// could fill the JNI local reference table.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		/// <summary>
		/// Shared by every AgentConfiguration wrapper, because all of them wrap the same Java
		/// class. It is filled lazily by whichever accessor runs first, getter or setter.
		/// </summary>
		static IntPtr appKey_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration']/field[@name='applicationName']"
		[Register ("applicationName")]
		public string ApplicationName {
			// Same pattern as AppKey, with its own cached field ID. The getter's string conversion
			// releases the local reference, and the setter frees its temporary Java string in a
			// finally block.
			get {
				if (applicationName_jfieldId == IntPtr.Zero)
					applicationName_jfieldId = JNIEnv.GetFieldID (class_ref, "applicationName", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, applicationName_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (applicationName_jfieldId == IntPtr.Zero)
					applicationName_jfieldId = JNIEnv.GetFieldID (class_ref, "applicationName", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, applicationName_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		/// <summary>
		/// Cached ID for the applicationName field, resolved on first use by either accessor.
		/// </summary>
		static IntPtr applicationName_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration']/field[@name='autoInstrument']"
		[Register ("autoInstrument")]
		public bool AutoInstrument {
			// Reads the Java boolean field autoInstrument, whose JNI signature is "Z". Primitive
			// fields come back as plain values, so there is no reference to release, unlike the
			// string and object properties.
			get {
				if (autoInstrument_jfieldId == IntPtr.Zero)
					autoInstrument_jfieldId = JNIEnv.GetFieldID (class_ref, "autoInstrument", "Z");
				// GetBooleanField returns the value directly as a managed bool.
				return JNIEnv.GetBooleanField (Handle, autoInstrument_jfieldId);
			}
			set {
				if (autoInstrument_jfieldId == IntPtr.Zero)
					autoInstrument_jfieldId = JNIEnv.GetFieldID (class_ref, "autoInstrument", "Z");
				// The managed bool is written straight into the Java field. No temporary Java
				// object is created, so there is no try/finally.
				JNIEnv.SetField (Handle, autoInstrument_jfieldId, value);
			}
		}
		/// <summary>
		/// Cached ID for the boolean autoInstrument field.
		/// </summary>
		static IntPtr autoInstrument_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration']/field[@name='collectorChannelFactory']"
		[Register ("collectorChannelFactory")]
		public AlviRel.Agent.Droid.Binding.ICollectorChannelFactory CollectorChannelFactory {
			// Returns the managed peer for the Java object held in collectorChannelFactory. If
			// Java returns a plain Java object, GetObject supplies a managed wrapper of the
			// interface type; if the object was set from managed code, the existing managed object
			// comes back.
			get {
				if (collectorChannelFactory_jfieldId == IntPtr.Zero)
					collectorChannelFactory_jfieldId = JNIEnv.GetFieldID (class_ref, "collectorChannelFactory", "Lcom/alvirel/eumagent/runtime/CollectorChannelFactory;");
				// The field's JNI signature names the Java interface type. It must match the
				// declared field type exactly, or GetFieldID fails.
				IntPtr __ret = JNIEnv.GetObjectField (Handle, collectorChannelFactory_jfieldId);
				// TransferLocalRef lets GetObject take ownership of the local reference read on
				// the previous line, so the caller gets a managed object and no leftover
				// reference.
				return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.ICollectorChannelFactory> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			// Stores a managed implementation of the interface into the Java field by passing its
			// JNI handle.
			set {
				if (collectorChannelFactory_jfieldId == IntPtr.Zero)
					collectorChannelFactory_jfieldId = JNIEnv.GetFieldID (class_ref, "collectorChannelFactory", "Lcom/alvirel/eumagent/runtime/CollectorChannelFactory;");
				// ToLocalJniHandle creates a fresh local reference to the value's Java peer. The
				// finally block below deletes it after the field holds its own reference.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, collectorChannelFactory_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		/// <summary>
		/// Cached ID for the collectorChannelFactory field.
		/// </summary>
		static IntPtr collectorChannelFactory_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration']/field[@name='collectorURL']"
		[Register ("collectorURL")]
		public string CollectorURL {
			// Reads the collectorURL string field the same way AppKey does. The returned managed
			// string is a new conversion made on every read; it is not cached on the managed side.
			get {
				if (collectorURL_jfieldId == IntPtr.Zero)
					collectorURL_jfieldId = JNIEnv.GetFieldID (class_ref, "collectorURL", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, collectorURL_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (collectorURL_jfieldId == IntPtr.Zero)
					collectorURL_jfieldId = JNIEnv.GetFieldID (class_ref, "collectorURL", "Ljava/lang/String;");
				// A new local Java string is made on each assignment and released in the finally
				// block once SetField has stored it.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, collectorURL_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		/// <summary>
		/// Cached ID for the collectorURL field.
		/// </summary>
		static IntPtr collectorURL_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration']/field[@name='compileTimeInstrumentationCheck']"
		[Register ("compileTimeInstrumentationCheck")]
		public bool CompileTimeInstrumentationCheck {
			// Boolean field accessor for compileTimeInstrumentationCheck, following the same lazy
			// ID lookup as AutoInstrument.
			get {
				if (compileTimeInstrumentationCheck_jfieldId == IntPtr.Zero)
					compileTimeInstrumentationCheck_jfieldId = JNIEnv.GetFieldID (class_ref, "compileTimeInstrumentationCheck", "Z");
				return JNIEnv.GetBooleanField (Handle, compileTimeInstrumentationCheck_jfieldId);
			}
			set {
				if (compileTimeInstrumentationCheck_jfieldId == IntPtr.Zero)
					compileTimeInstrumentationCheck_jfieldId = JNIEnv.GetFieldID (class_ref, "compileTimeInstrumentationCheck", "Z");
				JNIEnv.SetField (Handle, compileTimeInstrumentationCheck_jfieldId, value);
			}
		}
		/// <summary>
		/// Cached ID for the compileTimeInstrumentationCheck field.
		/// </summary>
		static IntPtr compileTimeInstrumentationCheck_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration']/field[@name='context']"
		[Register ("context")]
		public global::Android.Content.Context Context {
			// Reads the Android Context stored in the Java object. Its JNI signature names the
			// platform Context class.
			get {
				if (context_jfieldId == IntPtr.Zero)
					context_jfieldId = JNIEnv.GetFieldID (class_ref, "context", "Landroid/content/Context;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, context_jfieldId);
				// GetObject returns the managed Context peer for the Java reference and takes over
				// the local reference through TransferLocalRef.
				return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (context_jfieldId == IntPtr.Zero)
					context_jfieldId = JNIEnv.GetFieldID (class_ref, "context", "Landroid/content/Context;");
				// A local reference to the Context's Java peer is created only for the SetField
				// call and deleted in the finally block.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, context_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		/// <summary>
		/// Cached ID for the context field.
		/// </summary>
		static IntPtr context_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration']/field[@name='crashCallback']"
		[Register ("crashCallback")]
		public AlviRel.Agent.Droid.Binding.ICrashReportCallback CrashCallback {
			// Reads the crash report callback object, using the same interface-peer mapping as
			// CollectorChannelFactory.
			get {
				if (crashCallback_jfieldId == IntPtr.Zero)
					crashCallback_jfieldId = JNIEnv.GetFieldID (class_ref, "crashCallback", "Lcom/alvirel/eumagent/runtime/CrashReportCallback;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, crashCallback_jfieldId);
				return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.ICrashReportCallback> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (crashCallback_jfieldId == IntPtr.Zero)
					crashCallback_jfieldId = JNIEnv.GetFieldID (class_ref, "crashCallback", "Lcom/alvirel/eumagent/runtime/CrashReportCallback;");
				// The callback's Java peer handle is passed as a local reference that is deleted
				// right after the store.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, crashCallback_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		/// <summary>
		/// Cached ID for the crashCallback field.
		/// </summary>
		static IntPtr crashCallback_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration']/field[@name='excludedUrlPatterns']"
		[Register ("excludedUrlPatterns")]
		public global::System.Collections.ICollection ExcludedUrlPatterns {
			// Exposes the Java Set field excludedUrlPatterns as a non-generic ICollection. The
			// builder's WithExcludedUrlPatterns takes a typed ICollection<string> for the same
			// data.
			get {
				if (excludedUrlPatterns_jfieldId == IntPtr.Zero)
					excludedUrlPatterns_jfieldId = JNIEnv.GetFieldID (class_ref, "excludedUrlPatterns", "Ljava/util/Set;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, excludedUrlPatterns_jfieldId);
				// JavaSet.FromJniHandle wraps the Java set reference as a managed collection and
				// takes the local reference. The result is built from the Java set, not from a
				// managed collection.
				return JavaSet.FromJniHandle (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (excludedUrlPatterns_jfieldId == IntPtr.Zero)
					excludedUrlPatterns_jfieldId = JNIEnv.GetFieldID (class_ref, "excludedUrlPatterns", "Ljava/util/Set;");
				// JavaSet.ToLocalJniHandle turns the managed collection into a Java set reference
				// for the store. That local reference is released in the finally block.
				IntPtr native_value = JavaSet.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, excludedUrlPatterns_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		/// <summary>
		/// Cached ID for the excludedUrlPatterns field.
		/// </summary>
		static IntPtr excludedUrlPatterns_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration']/field[@name='interactionCaptureMode']"
		[Register ("interactionCaptureMode")]
		public int InteractionCaptureMode {
			// Reads the int field interactionCaptureMode ("I"). No range check is made on the
			// managed side, so any int written through the setter reaches the Java field
			// unchanged.
			get {
				if (interactionCaptureMode_jfieldId == IntPtr.Zero)
					interactionCaptureMode_jfieldId = JNIEnv.GetFieldID (class_ref, "interactionCaptureMode", "I");
				return JNIEnv.GetIntField (Handle, interactionCaptureMode_jfieldId);
			}
			set {
				if (interactionCaptureMode_jfieldId == IntPtr.Zero)
					interactionCaptureMode_jfieldId = JNIEnv.GetFieldID (class_ref, "interactionCaptureMode", "I");
				// The int is passed through to the Java field as is. Checking the value is left to
				// whatever Java code reads it.
				JNIEnv.SetField (Handle, interactionCaptureMode_jfieldId, value);
			}
		}
		/// <summary>
		/// Cached ID for the interactionCaptureMode field.
		/// </summary>
		static IntPtr interactionCaptureMode_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration']/field[@name='jsAgentAjaxEnabled']"
		[Register ("jsAgentAjaxEnabled")]
		public bool JsAgentAjaxEnabled {
			// Boolean field accessor for jsAgentAjaxEnabled. The Java field name uses lower-case
			// "js", while the builder method spells it withJSAgentAjaxEnabled; each lookup must
			// use the exact Java spelling.
			get {
				if (jsAgentAjaxEnabled_jfieldId == IntPtr.Zero)
					jsAgentAjaxEnabled_jfieldId = JNIEnv.GetFieldID (class_ref, "jsAgentAjaxEnabled", "Z");
				return JNIEnv.GetBooleanField (Handle, jsAgentAjaxEnabled_jfieldId);
			}
			set {
				if (jsAgentAjaxEnabled_jfieldId == IntPtr.Zero)
					jsAgentAjaxEnabled_jfieldId = JNIEnv.GetFieldID (class_ref, "jsAgentAjaxEnabled", "Z");
				JNIEnv.SetField (Handle, jsAgentAjaxEnabled_jfieldId, value);
			}
		}
		/// <summary>
		/// Cached ID for the jsAgentAjaxEnabled field.
		/// </summary>
		static IntPtr jsAgentAjaxEnabled_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration']/field[@name='jsAgentInjectionEnabled']"
		[Register ("jsAgentInjectionEnabled")]
		public bool JsAgentInjectionEnabled {
			// Boolean field accessor for jsAgentInjectionEnabled, with the same lazy ID lookup and
			// direct value transfer.
			get {
				if (jsAgentInjectionEnabled_jfieldId == IntPtr.Zero)
					jsAgentInjectionEnabled_jfieldId = JNIEnv.GetFieldID (class_ref, "jsAgentInjectionEnabled", "Z");
				return JNIEnv.GetBooleanField (Handle, jsAgentInjectionEnabled_jfieldId);
			}
			set {
				if (jsAgentInjectionEnabled_jfieldId == IntPtr.Zero)
					jsAgentInjectionEnabled_jfieldId = JNIEnv.GetFieldID (class_ref, "jsAgentInjectionEnabled", "Z");
				JNIEnv.SetField (Handle, jsAgentInjectionEnabled_jfieldId, value);
			}
		}
		/// <summary>
		/// Cached ID for the jsAgentInjectionEnabled field.
		/// </summary>
		static IntPtr jsAgentInjectionEnabled_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration']/field[@name='loggingLevel']"
		[Register ("loggingLevel")]
		public int LoggingLevel {
			// Int field accessor for loggingLevel. As with InteractionCaptureMode, the value
			// passes between managed and Java code unchanged in both directions.
			get {
				if (loggingLevel_jfieldId == IntPtr.Zero)
					loggingLevel_jfieldId = JNIEnv.GetFieldID (class_ref, "loggingLevel", "I");
				return JNIEnv.GetIntField (Handle, loggingLevel_jfieldId);
			}
			set {
				if (loggingLevel_jfieldId == IntPtr.Zero)
					loggingLevel_jfieldId = JNIEnv.GetFieldID (class_ref, "loggingLevel", "I");
				JNIEnv.SetField (Handle, loggingLevel_jfieldId, value);
			}
		}
		/// <summary>
		/// Cached ID for the loggingLevel field.
		/// </summary>
		static IntPtr loggingLevel_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration']/field[@name='networkRequestCallback']"
		[Register ("networkRequestCallback")]
		public AlviRel.Agent.Droid.Binding.INetworkRequestCallback NetworkRequestCallback {
			// Reads the network request callback and maps it to its managed interface peer, taking
			// over the local reference.
			get {
				if (networkRequestCallback_jfieldId == IntPtr.Zero)
					networkRequestCallback_jfieldId = JNIEnv.GetFieldID (class_ref, "networkRequestCallback", "Lcom/alvirel/eumagent/runtime/NetworkRequestCallback;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, networkRequestCallback_jfieldId);
				return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.INetworkRequestCallback> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (networkRequestCallback_jfieldId == IntPtr.Zero)
					networkRequestCallback_jfieldId = JNIEnv.GetFieldID (class_ref, "networkRequestCallback", "Lcom/alvirel/eumagent/runtime/NetworkRequestCallback;");
				// A temporary local reference to the callback's Java peer is deleted after
				// SetField in the finally block.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, networkRequestCallback_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		/// <summary>
		/// Cached ID for the networkRequestCallback field.
		/// </summary>
		static IntPtr networkRequestCallback_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration']/field[@name='screenshotURL']"
		[Register ("screenshotURL")]
		public string ScreenshotURL {
			// String field accessor for screenshotURL, following the same convert-and-release
			// pattern as CollectorURL.
			get {
				if (screenshotURL_jfieldId == IntPtr.Zero)
					screenshotURL_jfieldId = JNIEnv.GetFieldID (class_ref, "screenshotURL", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, screenshotURL_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (screenshotURL_jfieldId == IntPtr.Zero)
					screenshotURL_jfieldId = JNIEnv.GetFieldID (class_ref, "screenshotURL", "Ljava/lang/String;");
				// The Java string created here is a local reference owned by this setter until the
				// finally block deletes it.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, screenshotURL_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		/// <summary>
		/// Cached ID for the screenshotURL field.
		/// </summary>
		static IntPtr screenshotURL_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration']/field[@name='screenshotsEnabled']"
		[Register ("screenshotsEnabled")]
		public bool ScreenshotsEnabled {
			// Boolean field accessor for screenshotsEnabled; this is the last of the field
			// properties.
			get {
				if (screenshotsEnabled_jfieldId == IntPtr.Zero)
					screenshotsEnabled_jfieldId = JNIEnv.GetFieldID (class_ref, "screenshotsEnabled", "Z");
				return JNIEnv.GetBooleanField (Handle, screenshotsEnabled_jfieldId);
			}
			set {
				if (screenshotsEnabled_jfieldId == IntPtr.Zero)
					screenshotsEnabled_jfieldId = JNIEnv.GetFieldID (class_ref, "screenshotsEnabled", "Z");
				JNIEnv.SetField (Handle, screenshotsEnabled_jfieldId, value);
			}
		}
		/// <summary>
		/// Cached ID for the screenshotsEnabled field.
		/// </summary>
		static IntPtr screenshotsEnabled_jfieldId;
		/// <summary>
		/// Holds the Java class reference for this wrapper. FindClass fills it on first use through
		/// the ref parameter and returns the stored value on later calls.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every field and static-method lookup in this class starts from this class reference. Its
		/// name uses slashes as separators, the form that JNI FindClass expects.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				// Passing java_class_handle by ref lets FindClass store the class reference once
				// and return the same value on later calls, so the name lookup does not repeat.
				return JNIEnv.FindClass ("com/alvirel/eumagent/runtime/AgentConfiguration", ref java_class_handle);
			}
		}

		/// <summary>
		/// Tells the runtime which Java class this wrapper stands for. Binding code uses it when it
		/// has to call the Java implementation of a method directly.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Paired with ThresholdClass. When a managed subclass exists, GetType() differs from this
		/// value, and that difference is the test the Builder methods use to choose how to
		/// dispatch.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (AgentConfiguration); }
		}

		/// <summary>
		/// Wraps an existing Java object rather than creating one. The runtime uses it when
		/// GetObject needs a managed peer for a Java reference; transfer states whether this
		/// wrapper takes ownership of that reference.
		/// </summary>
		protected AgentConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached static method ID for the Java builder() factory, resolved on the first
		/// InvokeBuilder call.
		/// </summary>
		static IntPtr id_builder;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration']/method[@name='builder' and count(parameter)=0]"
		[Register ("builder", "()Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;", "")]
		public static unsafe AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder InvokeBuilder ()
		{
			// GetStaticMethodID needs the method's full JNI signature, including the nested
			// Builder class written with "$", to find the right overload.
			if (id_builder == IntPtr.Zero)
				id_builder = JNIEnv.GetStaticMethodID (class_ref, "builder", "()Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;");
			// Calls the static Java factory. Because the call needs no instance, no Handle is
			// involved, and the returned local reference is passed to GetObject, which wraps it as
			// a Builder.
			return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallStaticObjectMethod  (class_ref, id_builder), JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration.Builder']"
		[global::Android.Runtime.Register ("com/alvirel/eumagent/runtime/AgentConfiguration$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {
			/// <summary>
			/// A separate class handle for the nested Java class. The "$" in its name is how JNI
			/// addresses a nested class, so it cannot share the outer class's handle.
			/// </summary>
			internal static IntPtr java_class_handle;
			/// <summary>
			/// All method ID lookups in Builder use this nested class reference, not the outer
			/// AgentConfiguration one.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/alvirel/eumagent/runtime/AgentConfiguration$Builder", ref java_class_handle);
				}
			}

			/// <summary>
			/// Identifies the Java Builder class for nonvirtual calls from managed subclasses.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// When GetType() equals this, the object is a plain Builder wrapper, and every With
			/// method uses ordinary virtual JNI dispatch.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return typeof (AgentConfiguration.Builder); }
			}

			/// <summary>
			/// Only the runtime constructs Builder wrappers, from references returned by
			/// InvokeBuilder or by the With methods. Managed code does not create the Java builder
			/// through this constructor.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Caches the delegate that the runtime registers for Java's build() when a managed
			/// subclass overrides Build. Keeping it in a static field keeps the same delegate alive
			/// and reused.
			/// </summary>
			static Delegate cb_build;
			/// <summary>
			/// Cached instance method ID for build(), used only on the virtual-dispatch path.
			/// </summary>
			static IntPtr id_build;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lcom/alvirel/eumagent/runtime/AgentConfiguration;", "GetBuildHandler")]
			public virtual unsafe AlviRel.Agent.Droid.Binding.AgentConfiguration Build ()
			{
				// The method ID is resolved against the Builder class, so it works for any object
				// of that Java class or a Java subclass.
				if (id_build == IntPtr.Zero)
					id_build = JNIEnv.GetMethodID (class_ref, "build", "()Lcom/alvirel/eumagent/runtime/AgentConfiguration;");
				// For a plain Builder, a normal virtual call is made. For a managed subclass, the
				// Java implementation is called nonvirtually through ThresholdClass; a virtual
				// call would route back into the managed override and recurse without end. On that
				// path the method ID is looked up on every call instead of being taken from the
				// cache.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration> (JNIEnv.CallObjectMethod  (Handle, id_build), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "build", "()Lcom/alvirel/eumagent/runtime/AgentConfiguration;")), JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Named as the connector in the Register attribute of Build. The runtime calls it when
			/// it registers native methods for a managed subclass, so that Java's build() on that
			/// object reaches n_Build.
			/// </summary>
			static Delegate GetBuildHandler ()
			{
				// The delegate is created once and kept in cb_build, so each later registration
				// gets the same wrapped delegate.
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Build);
				return cb_build;
			}

			/// <summary>
			/// Entry point used when Java calls build() on an instance backed by a managed
			/// subclass. It looks up the managed object and forwards to its virtual Build.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				// DoNotTransfer because the reference to this object belongs to the Java caller,
				// and the managed side must not release it.
				AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder __this = global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The managed result is turned back into a local reference, which is what a JNI
				// method returning an object hands to its Java caller.
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}

			/// <summary>
			/// Delegate cache for the native callback of withAppKey. Like cb_build, it is filled by
			/// its handler method on first registration.
			/// </summary>
			static Delegate cb_withAppKey_Ljava_lang_String_;
			/// <summary>
			/// Cached method ID for withAppKey(String), used only on the virtual path.
			/// </summary>
			static IntPtr id_withAppKey_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration.Builder']/method[@name='withAppKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withAppKey", "(Ljava/lang/String;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;", "GetWithAppKey_Ljava_lang_String_Handler")]
			public virtual unsafe AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder WithAppKey (string p0)
			{
				// The method ID is looked up with the full signature, which takes one String and
				// returns the Builder.
				if (id_withAppKey_Ljava_lang_String_ == IntPtr.Zero)
					id_withAppKey_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "withAppKey", "(Ljava/lang/String;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;");
				// Converts the managed argument into a local Java string. It must outlive the call
				// below and is released in the finally block.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					// Allocates one JValue slot on the stack for the single argument. Stack memory
					// needs no cleanup, and it is valid only for the duration of this method.
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					// Same dispatch choice as Build: a virtual call for a plain wrapper, a
					// nonvirtual call through ThresholdClass for a managed subclass so that the
					// call does not route back into the override.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallObjectMethod  (Handle, id_withAppKey_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "withAppKey", "(Ljava/lang/String;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					// Releases the Java string whichever dispatch path ran and whether or not the
					// call threw.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			/// <summary>
			/// Connector for withAppKey, used when registering native methods for a managed
			/// subclass. It creates the delegate around n_WithAppKey_Ljava_lang_String_ once and
			/// caches it.
			/// </summary>
			static Delegate GetWithAppKey_Ljava_lang_String_Handler ()
			{
				if (cb_withAppKey_Ljava_lang_String_ == null)
					cb_withAppKey_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithAppKey_Ljava_lang_String_);
				return cb_withAppKey_Ljava_lang_String_;
			}

			/// <summary>
			/// Java-to-managed bridge for withAppKey. It converts the incoming JNI string and the
			/// builder reference into managed values and calls the virtual WithAppKey.
			/// </summary>
			static IntPtr n_WithAppKey_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder __this = global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// DoNotTransfer leaves the caller's string reference untouched; GetString only
				// reads it to produce the managed copy.
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				// Whatever Builder the override returns is handed back to Java as a new local
				// reference.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithAppKey (p0));
				return __ret;
			}

			/// <summary>
			/// Delegate and method ID caches for withApplicationName, filled lazily like those for
			/// withAppKey.
			/// </summary>
			static Delegate cb_withApplicationName_Ljava_lang_String_;
			static IntPtr id_withApplicationName_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration.Builder']/method[@name='withApplicationName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withApplicationName", "(Ljava/lang/String;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;", "GetWithApplicationName_Ljava_lang_String_Handler")]
			public virtual unsafe AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder WithApplicationName (string p0)
			{
				// Same structure as WithAppKey: the string argument becomes a local reference, the
				// call is dispatched, and the reference is deleted in the finally block.
				if (id_withApplicationName_Ljava_lang_String_ == IntPtr.Zero)
					id_withApplicationName_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "withApplicationName", "(Ljava/lang/String;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;");
				// The local Java string must stay alive until CallObjectMethod returns, which is
				// why its deletion sits in the finally block rather than right after the JValue is
				// built.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					// The virtual or nonvirtual choice rests on the same GetType() versus
					// ThresholdType test used by every With method.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallObjectMethod  (Handle, id_withApplicationName_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "withApplicationName", "(Ljava/lang/String;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			/// <summary>
			/// Connector for withApplicationName; creates and caches the delegate around its n_
			/// bridge.
			/// </summary>
			static Delegate GetWithApplicationName_Ljava_lang_String_Handler ()
			{
				if (cb_withApplicationName_Ljava_lang_String_ == null)
					cb_withApplicationName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithApplicationName_Ljava_lang_String_);
				return cb_withApplicationName_Ljava_lang_String_;
			}

			/// <summary>
			/// Bridge from Java into a managed override of WithApplicationName; the argument string
			/// and the builder reference are read without taking ownership.
			/// </summary>
			static IntPtr n_WithApplicationName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder __this = global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithApplicationName (p0));
				return __ret;
			}

			/// <summary>
			/// Caches for withAutoInstrument(boolean); the "_Z" suffix follows the JNI signature of
			/// the parameter.
			/// </summary>
			static Delegate cb_withAutoInstrument_Z;
			static IntPtr id_withAutoInstrument_Z;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration.Builder']/method[@name='withAutoInstrument' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withAutoInstrument", "(Z)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;", "GetWithAutoInstrument_ZHandler")]
			public virtual unsafe AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder WithAutoInstrument (bool p0)
			{
				// Resolves the method ID with a boolean parameter signature "(Z)".
				if (id_withAutoInstrument_Z == IntPtr.Zero)
					id_withAutoInstrument_Z = JNIEnv.GetMethodID (class_ref, "withAutoInstrument", "(Z)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;");
				// A boolean goes into the JValue slot directly. Unlike the string overloads,
				// nothing needs releasing afterwards, so there is no try/finally block.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// A plain wrapper makes a virtual call; a managed subclass calls the Java
				// implementation nonvirtually so that it does not re-enter its own override.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallObjectMethod  (Handle, id_withAutoInstrument_Z, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "withAutoInstrument", "(Z)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Connector for withAutoInstrument. Its delegate type takes a bool, matching the JNI
			/// boolean parameter.
			/// </summary>
			static Delegate GetWithAutoInstrument_ZHandler ()
			{
				if (cb_withAutoInstrument_Z == null)
					cb_withAutoInstrument_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithAutoInstrument_Z);
				return cb_withAutoInstrument_Z;
			}

			/// <summary>
			/// Bridge for Java calls into a managed override of WithAutoInstrument; the boolean
			/// arrives already converted.
			/// </summary>
			static IntPtr n_WithAutoInstrument_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder __this = global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithAutoInstrument (p0));
				return __ret;
			}

			/// <summary>
			/// Caches for withCollectorChannelFactory, whose parameter is the Java interface type.
			/// </summary>
			static Delegate cb_withCollectorChannelFactory_Lcom_alvirel_eumagent_runtime_CollectorChannelFactory_;
			static IntPtr id_withCollectorChannelFactory_Lcom_alvirel_eumagent_runtime_CollectorChannelFactory_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration.Builder']/method[@name='withCollectorChannelFactory' and count(parameter)=1 and parameter[1][@type='com.alvirel.eumagent.runtime.CollectorChannelFactory']]"
			[Register ("withCollectorChannelFactory", "(Lcom/alvirel/eumagent/runtime/CollectorChannelFactory;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;", "GetWithCollectorChannelFactory_Lcom_alvirel_eumagent_runtime_CollectorChannelFactory_Handler")]
			public virtual unsafe AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder WithCollectorChannelFactory (AlviRel.Agent.Droid.Binding.ICollectorChannelFactory p0)
			{
				// The signature names the Java interface as the parameter type, so it must match
				// the Java declaration exactly for the lookup to succeed.
				if (id_withCollectorChannelFactory_Lcom_alvirel_eumagent_runtime_CollectorChannelFactory_ == IntPtr.Zero)
					id_withCollectorChannelFactory_Lcom_alvirel_eumagent_runtime_CollectorChannelFactory_ = JNIEnv.GetMethodID (class_ref, "withCollectorChannelFactory", "(Lcom/alvirel/eumagent/runtime/CollectorChannelFactory;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;");
				// The managed implementation is placed in the JValue slot as a Java reference.
				// Unlike the string overloads, no local reference is created here, so there is no
				// finally block to release one.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Dispatch uses the same test and the same two paths as the other builder methods.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallObjectMethod  (Handle, id_withCollectorChannelFactory_Lcom_alvirel_eumagent_runtime_CollectorChannelFactory_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "withCollectorChannelFactory", "(Lcom/alvirel/eumagent/runtime/CollectorChannelFactory;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Connector for withCollectorChannelFactory; the delegate takes the argument as a raw
			/// JNI reference.
			/// </summary>
			static Delegate GetWithCollectorChannelFactory_Lcom_alvirel_eumagent_runtime_CollectorChannelFactory_Handler ()
			{
				if (cb_withCollectorChannelFactory_Lcom_alvirel_eumagent_runtime_CollectorChannelFactory_ == null)
					cb_withCollectorChannelFactory_Lcom_alvirel_eumagent_runtime_CollectorChannelFactory_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithCollectorChannelFactory_Lcom_alvirel_eumagent_runtime_CollectorChannelFactory_);
				return cb_withCollectorChannelFactory_Lcom_alvirel_eumagent_runtime_CollectorChannelFactory_;
			}

			/// <summary>
			/// Bridge from Java into a managed override of WithCollectorChannelFactory.
			/// </summary>
			static IntPtr n_WithCollectorChannelFactory_Lcom_alvirel_eumagent_runtime_CollectorChannelFactory_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder __this = global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Maps the incoming Java reference to its managed interface peer without taking
				// ownership, because the Java caller still owns it.
				AlviRel.Agent.Droid.Binding.ICollectorChannelFactory p0 = global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.ICollectorChannelFactory> (native_p0, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithCollectorChannelFactory (p0));
				return __ret;
			}

			/// <summary>
			/// Caches for withCollectorURL(String), filled lazily in the same way as the other
			/// string setters.
			/// </summary>
			static Delegate cb_withCollectorURL_Ljava_lang_String_;
			static IntPtr id_withCollectorURL_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration.Builder']/method[@name='withCollectorURL' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withCollectorURL", "(Ljava/lang/String;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;", "GetWithCollectorURL_Ljava_lang_String_Handler")]
			public virtual unsafe AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder WithCollectorURL (string p0)
			{
				// Resolves withCollectorURL against the Builder class on first use.
				if (id_withCollectorURL_Ljava_lang_String_ == IntPtr.Zero)
					id_withCollectorURL_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "withCollectorURL", "(Ljava/lang/String;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;");
				// Creates a local Java string that the finally block deletes after the call.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					// Virtual dispatch for a plain wrapper, nonvirtual for a managed subclass.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallObjectMethod  (Handle, id_withCollectorURL_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "withCollectorURL", "(Ljava/lang/String;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			/// <summary>
			/// Connector for withCollectorURL; creates the delegate around
			/// n_WithCollectorURL_Ljava_lang_String_ once.
			/// </summary>
			static Delegate GetWithCollectorURL_Ljava_lang_String_Handler ()
			{
				if (cb_withCollectorURL_Ljava_lang_String_ == null)
					cb_withCollectorURL_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithCollectorURL_Ljava_lang_String_);
				return cb_withCollectorURL_Ljava_lang_String_;
			}

			/// <summary>
			/// Bridge for Java calls into a managed override of WithCollectorURL; the string is
			/// copied into managed memory without releasing the caller's reference.
			/// </summary>
			static IntPtr n_WithCollectorURL_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder __this = global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithCollectorURL (p0));
				return __ret;
			}

			/// <summary>
			/// Caches for withCompileTimeInstrumentationCheck(boolean).
			/// </summary>
			static Delegate cb_withCompileTimeInstrumentationCheck_Z;
			static IntPtr id_withCompileTimeInstrumentationCheck_Z;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration.Builder']/method[@name='withCompileTimeInstrumentationCheck' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withCompileTimeInstrumentationCheck", "(Z)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;", "GetWithCompileTimeInstrumentationCheck_ZHandler")]
			public virtual unsafe AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder WithCompileTimeInstrumentationCheck (bool p0)
			{
				// Looks up the boolean overload by its "(Z)" signature.
				if (id_withCompileTimeInstrumentationCheck_Z == IntPtr.Zero)
					id_withCompileTimeInstrumentationCheck_Z = JNIEnv.GetMethodID (class_ref, "withCompileTimeInstrumentationCheck", "(Z)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;");
				// A primitive argument needs no cleanup, so this method has no try/finally.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Same dispatch choice as the other builder methods.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallObjectMethod  (Handle, id_withCompileTimeInstrumentationCheck_Z, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "withCompileTimeInstrumentationCheck", "(Z)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Connector for withCompileTimeInstrumentationCheck; the delegate's bool parameter
			/// matches the JNI boolean.
			/// </summary>
			static Delegate GetWithCompileTimeInstrumentationCheck_ZHandler ()
			{
				if (cb_withCompileTimeInstrumentationCheck_Z == null)
					cb_withCompileTimeInstrumentationCheck_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithCompileTimeInstrumentationCheck_Z);
				return cb_withCompileTimeInstrumentationCheck_Z;
			}

			/// <summary>
			/// Bridge that forwards Java's call to a managed override and returns its Builder as a
			/// local reference.
			/// </summary>
			static IntPtr n_WithCompileTimeInstrumentationCheck_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder __this = global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithCompileTimeInstrumentationCheck (p0));
				return __ret;
			}

			/// <summary>
			/// Caches for withContext, whose parameter is the platform Context class.
			/// </summary>
			static Delegate cb_withContext_Landroid_content_Context_;
			static IntPtr id_withContext_Landroid_content_Context_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration.Builder']/method[@name='withContext' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
			[Register ("withContext", "(Landroid/content/Context;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;", "GetWithContext_Landroid_content_Context_Handler")]
			public virtual unsafe AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder WithContext (global::Android.Content.Context p0)
			{
				// Resolves the method ID with the Context parameter signature.
				if (id_withContext_Landroid_content_Context_ == IntPtr.Zero)
					id_withContext_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "withContext", "(Landroid/content/Context;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;");
				// The Context's Java reference goes into the only argument slot. No temporary
				// reference is created, so none is deleted.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// The same GetType() test decides between ordinary and nonvirtual dispatch.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallObjectMethod  (Handle, id_withContext_Landroid_content_Context_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "withContext", "(Landroid/content/Context;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Connector for withContext; caches its delegate in
			/// cb_withContext_Landroid_content_Context_.
			/// </summary>
			static Delegate GetWithContext_Landroid_content_Context_Handler ()
			{
				if (cb_withContext_Landroid_content_Context_ == null)
					cb_withContext_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithContext_Landroid_content_Context_);
				return cb_withContext_Landroid_content_Context_;
			}

			/// <summary>
			/// Bridge for Java calls into a managed override of WithContext.
			/// </summary>
			static IntPtr n_WithContext_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder __this = global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Wraps the incoming Context reference as a managed Context without taking
				// ownership of it.
				global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithContext (p0));
				return __ret;
			}

			/// <summary>
			/// Caches for withCrashCallback, whose parameter is the crash report callback
			/// interface.
			/// </summary>
			static Delegate cb_withCrashCallback_Lcom_alvirel_eumagent_runtime_CrashReportCallback_;
			static IntPtr id_withCrashCallback_Lcom_alvirel_eumagent_runtime_CrashReportCallback_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration.Builder']/method[@name='withCrashCallback' and count(parameter)=1 and parameter[1][@type='com.alvirel.eumagent.runtime.CrashReportCallback']]"
			[Register ("withCrashCallback", "(Lcom/alvirel/eumagent/runtime/CrashReportCallback;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;", "GetWithCrashCallback_Lcom_alvirel_eumagent_runtime_CrashReportCallback_Handler")]
			public virtual unsafe AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder WithCrashCallback (AlviRel.Agent.Droid.Binding.ICrashReportCallback p0)
			{
				// Resolves the method ID with the callback interface in the parameter signature.
				if (id_withCrashCallback_Lcom_alvirel_eumagent_runtime_CrashReportCallback_ == IntPtr.Zero)
					id_withCrashCallback_Lcom_alvirel_eumagent_runtime_CrashReportCallback_ = JNIEnv.GetMethodID (class_ref, "withCrashCallback", "(Lcom/alvirel/eumagent/runtime/CrashReportCallback;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;");
				// The callback's Java reference fills the single argument slot, as with the other
				// object-typed parameters.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Dispatch follows the same two paths as the other With methods.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallObjectMethod  (Handle, id_withCrashCallback_Lcom_alvirel_eumagent_runtime_CrashReportCallback_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "withCrashCallback", "(Lcom/alvirel/eumagent/runtime/CrashReportCallback;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Connector for withCrashCallback; creates the delegate only on first request.
			/// </summary>
			static Delegate GetWithCrashCallback_Lcom_alvirel_eumagent_runtime_CrashReportCallback_Handler ()
			{
				if (cb_withCrashCallback_Lcom_alvirel_eumagent_runtime_CrashReportCallback_ == null)
					cb_withCrashCallback_Lcom_alvirel_eumagent_runtime_CrashReportCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithCrashCallback_Lcom_alvirel_eumagent_runtime_CrashReportCallback_);
				return cb_withCrashCallback_Lcom_alvirel_eumagent_runtime_CrashReportCallback_;
			}

			/// <summary>
			/// Bridge that maps Java's callback argument to its managed interface peer and calls
			/// the managed override.
			/// </summary>
			static IntPtr n_WithCrashCallback_Lcom_alvirel_eumagent_runtime_CrashReportCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder __this = global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				AlviRel.Agent.Droid.Binding.ICrashReportCallback p0 = global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.ICrashReportCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithCrashCallback (p0));
				return __ret;
			}

			/// <summary>
			/// Caches for withExcludedUrlPatterns(Set). The JNI signature has no element type, so
			/// the String element type appears only in the managed ICollection&lt;string&gt;.
			/// </summary>
			static Delegate cb_withExcludedUrlPatterns_Ljava_util_Set_;
			static IntPtr id_withExcludedUrlPatterns_Ljava_util_Set_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration.Builder']/method[@name='withExcludedUrlPatterns' and count(parameter)=1 and parameter[1][@type='java.util.Set&lt;java.lang.String&gt;']]"
			[Register ("withExcludedUrlPatterns", "(Ljava/util/Set;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;", "GetWithExcludedUrlPatterns_Ljava_util_Set_Handler")]
			public virtual unsafe AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder WithExcludedUrlPatterns (ICollection<string> p0)
			{
				// The lookup uses the erased signature with java.util.Set, because JNI signatures
				// carry no type arguments.
				if (id_withExcludedUrlPatterns_Ljava_util_Set_ == IntPtr.Zero)
					id_withExcludedUrlPatterns_Ljava_util_Set_ = JNIEnv.GetMethodID (class_ref, "withExcludedUrlPatterns", "(Ljava/util/Set;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;");
				// JavaSet<string>.ToLocalJniHandle produces a local reference to a Java set for
				// the given collection. This method owns that reference and deletes it in the
				// finally block.
				IntPtr native_p0 = JavaSet<string>.ToLocalJniHandle (p0);
				try {
					// One JValue slot holds the set reference for the call.
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					// Same dispatch choice as the other builder methods.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallObjectMethod  (Handle, id_withExcludedUrlPatterns_Ljava_util_Set_, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "withExcludedUrlPatterns", "(Ljava/util/Set;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					// Releases the set reference after the call, whether it succeeded or threw.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			/// <summary>
			/// Connector for withExcludedUrlPatterns; the delegate takes the set as a raw JNI
			/// reference.
			/// </summary>
			static Delegate GetWithExcludedUrlPatterns_Ljava_util_Set_Handler ()
			{
				if (cb_withExcludedUrlPatterns_Ljava_util_Set_ == null)
					cb_withExcludedUrlPatterns_Ljava_util_Set_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithExcludedUrlPatterns_Ljava_util_Set_);
				return cb_withExcludedUrlPatterns_Ljava_util_Set_;
			}

			/// <summary>
			/// Bridge from Java into a managed override of WithExcludedUrlPatterns.
			/// </summary>
			static IntPtr n_WithExcludedUrlPatterns_Ljava_util_Set_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder __this = global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Wraps the Java set as an ICollection<string> without taking ownership of the
				// caller's reference.
				ICollection<string> p0 = JavaSet<string>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithExcludedUrlPatterns (p0));
				return __ret;
			}

			/// <summary>
			/// Caches for withInteractionCaptureMode(int).
			/// </summary>
			static Delegate cb_withInteractionCaptureMode_I;
			static IntPtr id_withInteractionCaptureMode_I;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration.Builder']/method[@name='withInteractionCaptureMode' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withInteractionCaptureMode", "(I)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;", "GetWithInteractionCaptureMode_IHandler")]
			public virtual unsafe AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder WithInteractionCaptureMode (int p0)
			{
				// Resolves the int overload by its "(I)" signature.
				if (id_withInteractionCaptureMode_I == IntPtr.Zero)
					id_withInteractionCaptureMode_I = JNIEnv.GetMethodID (class_ref, "withInteractionCaptureMode", "(I)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;");
				// The int is stored directly in the argument slot. No range check is made here, so
				// any int reaches the Java builder.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Virtual or nonvirtual dispatch, chosen by the same GetType() test.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallObjectMethod  (Handle, id_withInteractionCaptureMode_I, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "withInteractionCaptureMode", "(I)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Connector for withInteractionCaptureMode; the delegate's int parameter matches the
			/// JNI int.
			/// </summary>
			static Delegate GetWithInteractionCaptureMode_IHandler ()
			{
				if (cb_withInteractionCaptureMode_I == null)
					cb_withInteractionCaptureMode_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithInteractionCaptureMode_I);
				return cb_withInteractionCaptureMode_I;
			}

			/// <summary>
			/// Bridge that passes Java's int argument to a managed override unchanged.
			/// </summary>
			static IntPtr n_WithInteractionCaptureMode_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder __this = global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithInteractionCaptureMode (p0));
				return __ret;
			}

			/// <summary>
			/// Caches for withJSAgentAjaxEnabled(boolean); the upper-case "JS" here must match the
			/// Java method name.
			/// </summary>
			static Delegate cb_withJSAgentAjaxEnabled_Z;
			static IntPtr id_withJSAgentAjaxEnabled_Z;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration.Builder']/method[@name='withJSAgentAjaxEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withJSAgentAjaxEnabled", "(Z)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;", "GetWithJSAgentAjaxEnabled_ZHandler")]
			public virtual unsafe AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder WithJSAgentAjaxEnabled (bool p0)
			{
				// The name string passed to GetMethodID uses the Java method's exact
				// capitalization, which differs from the field name jsAgentAjaxEnabled.
				if (id_withJSAgentAjaxEnabled_Z == IntPtr.Zero)
					id_withJSAgentAjaxEnabled_Z = JNIEnv.GetMethodID (class_ref, "withJSAgentAjaxEnabled", "(Z)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;");
				// The boolean fills the single argument slot directly, with no cleanup needed.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Same dispatch choice as the other builder methods.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallObjectMethod  (Handle, id_withJSAgentAjaxEnabled_Z, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "withJSAgentAjaxEnabled", "(Z)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Connector for withJSAgentAjaxEnabled; caches its delegate.
			/// </summary>
			static Delegate GetWithJSAgentAjaxEnabled_ZHandler ()
			{
				if (cb_withJSAgentAjaxEnabled_Z == null)
					cb_withJSAgentAjaxEnabled_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithJSAgentAjaxEnabled_Z);
				return cb_withJSAgentAjaxEnabled_Z;
			}

			/// <summary>
			/// Bridge for Java calls into a managed override of WithJSAgentAjaxEnabled.
			/// </summary>
			static IntPtr n_WithJSAgentAjaxEnabled_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder __this = global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithJSAgentAjaxEnabled (p0));
				return __ret;
			}

			/// <summary>
			/// Caches for withJSAgentInjectionEnabled(boolean).
			/// </summary>
			static Delegate cb_withJSAgentInjectionEnabled_Z;
			static IntPtr id_withJSAgentInjectionEnabled_Z;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration.Builder']/method[@name='withJSAgentInjectionEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withJSAgentInjectionEnabled", "(Z)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;", "GetWithJSAgentInjectionEnabled_ZHandler")]
			public virtual unsafe AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder WithJSAgentInjectionEnabled (bool p0)
			{
				// Looks up the method with the "(Z)" boolean signature on the Builder class.
				if (id_withJSAgentInjectionEnabled_Z == IntPtr.Zero)
					id_withJSAgentInjectionEnabled_Z = JNIEnv.GetMethodID (class_ref, "withJSAgentInjectionEnabled", "(Z)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;");
				// The boolean argument needs no release after the call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Virtual call for a plain wrapper, nonvirtual call for a managed subclass.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallObjectMethod  (Handle, id_withJSAgentInjectionEnabled_Z, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "withJSAgentInjectionEnabled", "(Z)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Connector for withJSAgentInjectionEnabled; its delegate is created once.
			/// </summary>
			static Delegate GetWithJSAgentInjectionEnabled_ZHandler ()
			{
				if (cb_withJSAgentInjectionEnabled_Z == null)
					cb_withJSAgentInjectionEnabled_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithJSAgentInjectionEnabled_Z);
				return cb_withJSAgentInjectionEnabled_Z;
			}

			/// <summary>
			/// Bridge that forwards Java's call to a managed override of
			/// WithJSAgentInjectionEnabled.
			/// </summary>
			static IntPtr n_WithJSAgentInjectionEnabled_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder __this = global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithJSAgentInjectionEnabled (p0));
				return __ret;
			}

			/// <summary>
			/// Caches for withLoggingEnabled(boolean). Unlike most builder methods here, this one
			/// has no property of the same name on AgentConfiguration; the property is
			/// LoggingLevel, which WithLoggingLevel sets.
			/// </summary>
			static Delegate cb_withLoggingEnabled_Z;
			static IntPtr id_withLoggingEnabled_Z;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration.Builder']/method[@name='withLoggingEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withLoggingEnabled", "(Z)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;", "GetWithLoggingEnabled_ZHandler")]
			public virtual unsafe AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder WithLoggingEnabled (bool p0)
			{
				// Resolves the boolean overload of withLoggingEnabled.
				if (id_withLoggingEnabled_Z == IntPtr.Zero)
					id_withLoggingEnabled_Z = JNIEnv.GetMethodID (class_ref, "withLoggingEnabled", "(Z)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;");
				// The boolean goes into the slot directly, so there is no try/finally.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Same dispatch choice as the other builder methods.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallObjectMethod  (Handle, id_withLoggingEnabled_Z, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "withLoggingEnabled", "(Z)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Connector for withLoggingEnabled; caches its delegate.
			/// </summary>
			static Delegate GetWithLoggingEnabled_ZHandler ()
			{
				if (cb_withLoggingEnabled_Z == null)
					cb_withLoggingEnabled_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithLoggingEnabled_Z);
				return cb_withLoggingEnabled_Z;
			}

			/// <summary>
			/// Bridge for Java calls into a managed override of WithLoggingEnabled.
			/// </summary>
			static IntPtr n_WithLoggingEnabled_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder __this = global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithLoggingEnabled (p0));
				return __ret;
			}

			/// <summary>
			/// Caches for withLoggingLevel(int).
			/// </summary>
			static Delegate cb_withLoggingLevel_I;
			static IntPtr id_withLoggingLevel_I;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration.Builder']/method[@name='withLoggingLevel' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withLoggingLevel", "(I)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;", "GetWithLoggingLevel_IHandler")]
			public virtual unsafe AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder WithLoggingLevel (int p0)
			{
				// Resolves the int overload by its "(I)" signature.
				if (id_withLoggingLevel_I == IntPtr.Zero)
					id_withLoggingLevel_I = JNIEnv.GetMethodID (class_ref, "withLoggingLevel", "(I)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;");
				// The int is passed through unchanged; the managed side does not check its range.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Same dispatch choice as the other builder methods.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallObjectMethod  (Handle, id_withLoggingLevel_I, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "withLoggingLevel", "(I)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Connector for withLoggingLevel; the delegate takes an int.
			/// </summary>
			static Delegate GetWithLoggingLevel_IHandler ()
			{
				if (cb_withLoggingLevel_I == null)
					cb_withLoggingLevel_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithLoggingLevel_I);
				return cb_withLoggingLevel_I;
			}

			/// <summary>
			/// Bridge that passes Java's int argument on to a managed override of WithLoggingLevel.
			/// </summary>
			static IntPtr n_WithLoggingLevel_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder __this = global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithLoggingLevel (p0));
				return __ret;
			}

			/// <summary>
			/// Caches for withNetworkRequestCallback, whose parameter is the network request
			/// callback interface.
			/// </summary>
			static Delegate cb_withNetworkRequestCallback_Lcom_alvirel_eumagent_runtime_NetworkRequestCallback_;
			static IntPtr id_withNetworkRequestCallback_Lcom_alvirel_eumagent_runtime_NetworkRequestCallback_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration.Builder']/method[@name='withNetworkRequestCallback' and count(parameter)=1 and parameter[1][@type='com.alvirel.eumagent.runtime.NetworkRequestCallback']]"
			[Register ("withNetworkRequestCallback", "(Lcom/alvirel/eumagent/runtime/NetworkRequestCallback;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;", "GetWithNetworkRequestCallback_Lcom_alvirel_eumagent_runtime_NetworkRequestCallback_Handler")]
			public virtual unsafe AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder WithNetworkRequestCallback (AlviRel.Agent.Droid.Binding.INetworkRequestCallback p0)
			{
				// Resolves the method ID with the callback interface in the parameter signature.
				if (id_withNetworkRequestCallback_Lcom_alvirel_eumagent_runtime_NetworkRequestCallback_ == IntPtr.Zero)
					id_withNetworkRequestCallback_Lcom_alvirel_eumagent_runtime_NetworkRequestCallback_ = JNIEnv.GetMethodID (class_ref, "withNetworkRequestCallback", "(Lcom/alvirel/eumagent/runtime/NetworkRequestCallback;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;");
				// The callback's Java reference fills the argument slot without creating a
				// temporary reference.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Same dispatch choice as the other builder methods.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallObjectMethod  (Handle, id_withNetworkRequestCallback_Lcom_alvirel_eumagent_runtime_NetworkRequestCallback_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "withNetworkRequestCallback", "(Lcom/alvirel/eumagent/runtime/NetworkRequestCallback;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Connector for withNetworkRequestCallback; creates and caches the delegate around its
			/// n_ bridge.
			/// </summary>
			static Delegate GetWithNetworkRequestCallback_Lcom_alvirel_eumagent_runtime_NetworkRequestCallback_Handler ()
			{
				if (cb_withNetworkRequestCallback_Lcom_alvirel_eumagent_runtime_NetworkRequestCallback_ == null)
					cb_withNetworkRequestCallback_Lcom_alvirel_eumagent_runtime_NetworkRequestCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithNetworkRequestCallback_Lcom_alvirel_eumagent_runtime_NetworkRequestCallback_);
				return cb_withNetworkRequestCallback_Lcom_alvirel_eumagent_runtime_NetworkRequestCallback_;
			}

			/// <summary>
			/// Bridge for Java calls into a managed override of WithNetworkRequestCallback.
			/// </summary>
			static IntPtr n_WithNetworkRequestCallback_Lcom_alvirel_eumagent_runtime_NetworkRequestCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder __this = global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Maps the caller's callback reference to its managed interface peer without
				// taking ownership.
				AlviRel.Agent.Droid.Binding.INetworkRequestCallback p0 = global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.INetworkRequestCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithNetworkRequestCallback (p0));
				return __ret;
			}

			/// <summary>
			/// Caches for withScreenshotURL(String).
			/// </summary>
			static Delegate cb_withScreenshotURL_Ljava_lang_String_;
			static IntPtr id_withScreenshotURL_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration.Builder']/method[@name='withScreenshotURL' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withScreenshotURL", "(Ljava/lang/String;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;", "GetWithScreenshotURL_Ljava_lang_String_Handler")]
			public virtual unsafe AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder WithScreenshotURL (string p0)
			{
				// Resolves the String overload on first use.
				if (id_withScreenshotURL_Ljava_lang_String_ == IntPtr.Zero)
					id_withScreenshotURL_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "withScreenshotURL", "(Ljava/lang/String;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;");
				// A local Java string for the argument, released in the finally block after the
				// call.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					// Virtual or nonvirtual dispatch, chosen by the GetType() test.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallObjectMethod  (Handle, id_withScreenshotURL_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "withScreenshotURL", "(Ljava/lang/String;)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deletes the temporary Java string whichever path ran.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			/// <summary>
			/// Connector for withScreenshotURL; caches its delegate.
			/// </summary>
			static Delegate GetWithScreenshotURL_Ljava_lang_String_Handler ()
			{
				if (cb_withScreenshotURL_Ljava_lang_String_ == null)
					cb_withScreenshotURL_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithScreenshotURL_Ljava_lang_String_);
				return cb_withScreenshotURL_Ljava_lang_String_;
			}

			/// <summary>
			/// Bridge that copies Java's string argument into a managed string and calls a managed
			/// override.
			/// </summary>
			static IntPtr n_WithScreenshotURL_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder __this = global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithScreenshotURL (p0));
				return __ret;
			}

			/// <summary>
			/// Caches for withScreenshotsEnabled(boolean), the last builder method here.
			/// </summary>
			static Delegate cb_withScreenshotsEnabled_Z;
			static IntPtr id_withScreenshotsEnabled_Z;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.alvirel.eumagent.runtime']/class[@name='AgentConfiguration.Builder']/method[@name='withScreenshotsEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withScreenshotsEnabled", "(Z)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;", "GetWithScreenshotsEnabled_ZHandler")]
			public virtual unsafe AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder WithScreenshotsEnabled (bool p0)
			{
				// Resolves the boolean overload by its "(Z)" signature.
				if (id_withScreenshotsEnabled_Z == IntPtr.Zero)
					id_withScreenshotsEnabled_Z = JNIEnv.GetMethodID (class_ref, "withScreenshotsEnabled", "(Z)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;");
				// The boolean argument is stored in the slot directly and needs no cleanup.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Same dispatch choice as every other builder method: virtual for a plain wrapper,
				// nonvirtual for a managed subclass.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallObjectMethod  (Handle, id_withScreenshotsEnabled_Z, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "withScreenshotsEnabled", "(Z)Lcom/alvirel/eumagent/runtime/AgentConfiguration$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Connector for withScreenshotsEnabled; creates its delegate once and reuses it.
			/// </summary>
			static Delegate GetWithScreenshotsEnabled_ZHandler ()
			{
				if (cb_withScreenshotsEnabled_Z == null)
					cb_withScreenshotsEnabled_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithScreenshotsEnabled_Z);
				return cb_withScreenshotsEnabled_Z;
			}

			/// <summary>
			/// Bridge for Java calls into a managed override of WithScreenshotsEnabled.
			/// </summary>
			static IntPtr n_WithScreenshotsEnabled_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder __this = global::Java.Lang.Object.GetObject<AlviRel.Agent.Droid.Binding.AgentConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The Builder that the override returns goes back to Java as a new local
				// reference, so that Java code can keep chaining calls on it.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithScreenshotsEnabled (p0));
				return __ret;
			}

		}
	}
}
