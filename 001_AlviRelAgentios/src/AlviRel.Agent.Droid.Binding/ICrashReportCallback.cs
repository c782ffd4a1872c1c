/*
 * Binds a Java callback interface whose one method receives a java.util.Collection, exposed here
 * as an ICollection of CrashReportSummary; the connector names the ICrashReportCallbackInvoker
 * handler used when Java calls a managed implementation.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.Collections.Generic;

namespace AlviRel.Agent.Droid.Binding {

	[global::Android.Runtime.Register ("com/alvirel/eumagent/runtime/CrashReportCallback", "", "AlviRel.Agent.Droid.Binding.ICrashReportCallbackInvoker")]
	public interface ICrashReportCallback : global::Android.Runtime.IJavaObject, global::System.IDisposable {
		[Register ("onCrashesReported", "(Ljava/util/Collection;)V", "GetOnCrashesReported_Ljava_util_Collection_Handler:AlviRel.Agent.Droid.Binding.ICrashReportCallbackInvoker, AlviRel.Agent.AndroidSDK.Binding")]
		void OnCrashesReported (global::System.Collections.Generic.ICollection<global::AlviRel.Agent.Droid.Binding.CrashReportSummary> p0);

	}
}
