/*
 * Binds a Java HTTP request tracker as a managed interface with two groups of members: read-only
 * properties mapped to Java getters, and With methods that each return an IHttpRequestTracker so
 * calls can be chained. ReportDone takes no arguments and returns nothing. Each member's Register
 * attribute fixes the Java name and JNI signature, and its connector names a handler on
 * IHttpRequestTrackerInvoker.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace AlviRel.Agent.Droid.Binding {

	[global::Android.Runtime.Register ("com/alvirel/eumagent/runtime/HttpRequestTracker", "", "AlviRel.Agent.Droid.Binding.IHttpRequestTrackerInvoker")]
	public interface IHttpRequestTracker : global::Android.Runtime.IJavaObject, global::System.IDisposable {

		/// <summary>
		/// Register sits on the get accessor because Java has only a getter; there is no managed
		/// setter, and WithError is the matching write method.
		/// </summary>
		string Error {
			[Register ("getError", "()Ljava/lang/String;", "GetGetErrorHandler:AlviRel.Agent.Droid.Binding.IHttpRequestTrackerInvoker, AlviRel.Agent.AndroidSDK.Binding")]
			get;
		}

		/// <summary>
		/// getException returns java.lang.Exception, separate from the Throwable property below;
		/// both keep their Java types rather than System.Exception.
		/// </summary>
		global::Java.Lang.Exception Exception {
			[Register ("getException", "()Ljava/lang/Exception;", "GetGetExceptionHandler:AlviRel.Agent.Droid.Binding.IHttpRequestTrackerInvoker, AlviRel.Agent.AndroidSDK.Binding")]
			get;
		}

		string InstrumentationSource {
			[Register ("getInstrumentationSource", "()Ljava/lang/String;", "GetGetInstrumentationSourceHandler:AlviRel.Agent.Droid.Binding.IHttpRequestTrackerInvoker, AlviRel.Agent.AndroidSDK.Binding")]
			get;
		}

		/// <summary>
		/// java.lang.Long is a boxed type, so unlike the int ResponseCode it can be null on the
		/// Java side.
		/// </summary>
		global::Java.Lang.Long RequestContentLength {
			[Register ("getRequestContentLength", "()Ljava/lang/Long;", "GetGetRequestContentLengthHandler:AlviRel.Agent.Droid.Binding.IHttpRequestTrackerInvoker, AlviRel.Agent.AndroidSDK.Binding")]
			get;
		}

		/// <summary>
		/// The Java Map comes back as a dictionary of string to list of strings, so one header name
		/// can carry several values.
		/// </summary>
		System.Collections.Generic.IDictionary<string, System.Collections.Generic.IList<string>> RequestHeaderFields {
			[Register ("getRequestHeaderFields", "()Ljava/util/Map;", "GetGetRequestHeaderFieldsHandler:AlviRel.Agent.Droid.Binding.IHttpRequestTrackerInvoker, AlviRel.Agent.AndroidSDK.Binding")]
			get;
		}

		int ResponseCode {
			[Register ("getResponseCode", "()I", "GetGetResponseCodeHandler:AlviRel.Agent.Droid.Binding.IHttpRequestTrackerInvoker, AlviRel.Agent.AndroidSDK.Binding")]
			get;
		}

		global::Java.Lang.Long ResponseContentLength {
			[Register ("getResponseContentLength", "()Ljava/lang/Long;", "GetGetResponseContentLengthHandler:AlviRel.Agent.Droid.Binding.IHttpRequestTrackerInvoker, AlviRel.Agent.AndroidSDK.Binding")]
			get;
		}

		/// <summary>
		/// Same conversion as RequestHeaderFields, for the response side.
		/// </summary>
		System.Collections.Generic.IDictionary<string, System.Collections.Generic.IList<string>> ResponseHeaderFields {
			[Register ("getResponseHeaderFields", "()Ljava/util/Map;", "GetGetResponseHeaderFieldsHandler:AlviRel.Agent.Droid.Binding.IHttpRequestTrackerInvoker, AlviRel.Agent.AndroidSDK.Binding")]
			get;
		}

		global::Java.Lang.Throwable Throwable {
			[Register ("getThrowable", "()Ljava/lang/Throwable;", "GetGetThrowableHandler:AlviRel.Agent.Droid.Binding.IHttpRequestTrackerInvoker, AlviRel.Agent.AndroidSDK.Binding")]
			get;
		}

		/// <summary>
		/// Exposed as Java.Net.URL, not System.Uri, matching the getURL signature.
		/// </summary>
		global::Java.Net.URL URL {
			[Register ("getURL", "()Ljava/net/URL;", "GetGetURLHandler:AlviRel.Agent.Droid.Binding.IHttpRequestTrackerInvoker, AlviRel.Agent.AndroidSDK.Binding")]
			get;
		}

		[Register ("reportDone", "()V", "GetReportDoneHandler:AlviRel.Agent.Droid.Binding.IHttpRequestTrackerInvoker, AlviRel.Agent.AndroidSDK.Binding")]
		void ReportDone ();

		/// <summary>
		/// Every With method's signature returns HttpRequestTracker, surfaced as
		/// IHttpRequestTracker; whether that is the same instance is decided on the Java side.
		/// </summary>
		[Register ("withError", "(Ljava/lang/String;)Lcom/alvirel/eumagent/runtime/HttpRequestTracker;", "GetWithError_Ljava_lang_String_Handler:AlviRel.Agent.Droid.Binding.IHttpRequestTrackerInvoker, AlviRel.Agent.AndroidSDK.Binding")]
		global::AlviRel.Agent.Droid.Binding.IHttpRequestTracker WithError (string p0);

		[Register ("withInstrumentationSource", "(Ljava/lang/String;)Lcom/alvirel/eumagent/runtime/HttpRequestTracker;", "GetWithInstrumentationSource_Ljava_lang_String_Handler:AlviRel.Agent.Droid.Binding.IHttpRequestTrackerInvoker, AlviRel.Agent.AndroidSDK.Binding")]
		global::AlviRel.Agent.Droid.Binding.IHttpRequestTracker WithInstrumentationSource (string p0);

		[Register ("withRequestContentLength", "(Ljava/lang/Long;)Lcom/alvirel/eumagent/runtime/HttpRequestTracker;", "GetWithRequestContentLength_Ljava_lang_Long_Handler:AlviRel.Agent.Droid.Binding.IHttpRequestTrackerInvoker, AlviRel.Agent.AndroidSDK.Binding")]
		global::AlviRel.Agent.Droid.Binding.IHttpRequestTracker WithRequestContentLength (global::Java.Lang.Long p0);

		/// <summary>
		/// Takes a raw Java.Util.IMap rather than the IDictionary the getter returns, so callers
		/// need a Java map to pass in.
		/// </summary>
		[Register ("withRequestHeaderFields", "(Ljava/util/Map;)Lcom/alvirel/eumagent/runtime/HttpRequestTracker;", "GetWithRequestHeaderFields_Ljava_util_Map_Handler:AlviRel.Agent.Droid.Binding.IHttpRequestTrackerInvoker, AlviRel.Agent.AndroidSDK.Binding")]
		global::AlviRel.Agent.Droid.Binding.IHttpRequestTracker WithRequestHeaderFields (global::Java.Util.IMap p0);

		/// <summary>
		/// Takes a primitive int (signature I), matching the ResponseCode getter.
		/// </summary>
		[Register ("withResponseCode", "(I)Lcom/alvirel/eumagent/runtime/HttpRequestTracker;", "GetWithResponseCode_IHandler:AlviRel.Agent.Droid.Binding.IHttpRequestTrackerInvoker, AlviRel.Agent.AndroidSDK.Binding")]
		global::AlviRel.Agent.Droid.Binding.IHttpRequestTracker WithResponseCode (int p0);

		[Register ("withResponseContentLength", "(Ljava/lang/Long;)Lcom/alvirel/eumagent/runtime/HttpRequestTracker;", "GetWithResponseContentLength_Ljava_lang_Long_Handler:AlviRel.Agent.Droid.Binding.IHttpRequestTrackerInvoker, AlviRel.Agent.AndroidSDK.Binding")]
		global::AlviRel.Agent.Droid.Binding.IHttpRequestTracker WithResponseContentLength (global::Java.Lang.Long p0);

		[Register ("withResponseHeaderFields", "(Ljava/util/Map;)Lcom/alvirel/eumagent/runtime/HttpRequestTracker;", "GetWithResponseHeaderFields_Ljava_util_Map_Handler:AlviRel.Agent.Droid.Binding.IHttpRequestTrackerInvoker, AlviRel.Agent.AndroidSDK.Binding")]
		global::AlviRel.Agent.Droid.Binding.IHttpRequestTracker WithResponseHeaderFields (global::Java.Util.IMap p0);

		[Register ("withStatusLine", "(Ljava/lang/String;)Lcom/alvirel/eumagent/runtime/HttpRequestTracker;", "GetWithStatusLine_Ljava_lang_String_Handler:AlviRel.Agent.Droid.Binding.IHttpRequestTrackerInvoker, AlviRel.Agent.AndroidSDK.Binding")]
		global::AlviRel.Agent.Droid.Binding.IHttpRequestTracker WithStatusLine (string p0);

		/// <summary>
		/// Takes java.lang.Throwable, a wider type than the Exception returned by the Exception
		/// property.
		/// </summary>
		[Register ("withThrowable", "(Ljava/lang/Throwable;)Lcom/alvirel/eumagent/runtime/HttpRequestTracker;", "GetWithThrowable_Ljava_lang_Throwable_Handler:AlviRel.Agent.Droid.Binding.IHttpRequestTrackerInvoker, AlviRel.Agent.AndroidSDK.Binding")]
		global::AlviRel.Agent.Droid.Binding.IHttpRequestTracker WithThrowable (global::Java.Lang.Throwable p0);

		[Register ("withURL", "(Ljava/net/URL;)Lcom/alvirel/eumagent/runtime/HttpRequestTracker;", "GetWithURL_Ljava_net_URL_Handler:AlviRel.Agent.Droid.Binding.IHttpRequestTrackerInvoker, AlviRel.Agent.AndroidSDK.Binding")]
		global::AlviRel.Agent.Droid.Binding.IHttpRequestTracker WithURL (global::Java.Net.URL p0);

	}
}
