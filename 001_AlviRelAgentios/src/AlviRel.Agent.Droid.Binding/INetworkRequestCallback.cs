/*
 * Binds a Java callback with one method that receives an IHttpRequestTracker and returns a Java
 * boolean (signature Z), exposed as a C# bool; its handler is named on
 * INetworkRequestCallbackInvoker.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace AlviRel.Agent.Droid.Binding {

	[global::Android.Runtime.Register ("com/alvirel/eumagent/runtime/NetworkRequestCallback", "", "AlviRel.Agent.Droid.Binding.INetworkRequestCallbackInvoker")]
	public interface INetworkRequestCallback : global::Android.Runtime.IJavaObject, global::System.IDisposable {

		[Register ("onNetworkRequest", "(Lcom/alvirel/eumagent/runtime/HttpRequestTracker;)Z", "GetOnNetworkRequest_Lcom_alvirel_eumagent_runtime_HttpRequestTracker_Handler:AlviRel.Agent.Droid.Binding.INetworkRequestCallbackInvoker, AlviRel.Agent.AndroidSDK.Binding")]
		bool OnNetworkRequest (global::AlviRel.Agent.Droid.Binding.IHttpRequestTracker p0);

	}
}
