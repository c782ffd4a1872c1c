/*
 * Declares the managed view of a Java call tracker: each member is tied by its Register attribute
 * to a Java method name and JNI signature, and the connector strings name handlers on
 * ICallTrackerInvoker. WithArguments returns another ICallTracker, so it can be chained with the
 * report calls.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace AlviRel.Agent.Droid.Binding {

	/// <summary>
	/// The third argument names the invoker type used to wrap Java objects that implement this
	/// interface.
	/// </summary>
	[global::Android.Runtime.Register ("com/alvirel/eumagent/runtime/CallTracker", "", "AlviRel.Agent.Droid.Binding.ICallTrackerInvoker")]
	public interface ICallTracker : global::Android.Runtime.IJavaObject, global::System.IDisposable {
		[Register ("reportCallEnded", "()V", "GetReportCallEndedHandler:AlviRel.Agent.Droid.Binding.ICallTrackerInvoker, AlviRel.Agent.AndroidSDK.Binding")]
		void ReportCallEnded ();

		[Register ("reportCallEndedWithException", "(Ljava/lang/Exception;)V", "GetReportCallEndedWithException_Ljava_lang_Exception_Handler:AlviRel.Agent.Droid.Binding.ICallTrackerInvoker, AlviRel.Agent.AndroidSDK.Binding")]
		void ReportCallEndedWithException (global::Java.Lang.Exception p0);

		[Register ("reportCallEndedWithReturnValue", "(Ljava/lang/Object;)V", "GetReportCallEndedWithReturnValue_Ljava_lang_Object_Handler:AlviRel.Agent.Droid.Binding.ICallTrackerInvoker, AlviRel.Agent.AndroidSDK.Binding")]
		void ReportCallEndedWithReturnValue (global::Java.Lang.Object p0);

		/// <summary>
		/// params lets callers pass arguments inline, and the JNI signature gathers them into one
		/// Java Object array.
		/// </summary>
		[Register ("withArguments", "([Ljava/lang/Object;)Lcom/alvirel/eumagent/runtime/CallTracker;", "GetWithArguments_arrayLjava_lang_Object_Handler:AlviRel.Agent.Droid.Binding.ICallTrackerInvoker, AlviRel.Agent.AndroidSDK.Binding")]
		global::AlviRel.Agent.Droid.Binding.ICallTracker WithArguments (params global::Java.Lang.Object[] p0);

	}
}
