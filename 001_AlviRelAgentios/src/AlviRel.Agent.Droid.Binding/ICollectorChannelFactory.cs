/*
 * Binds a Java factory interface with one method, NewCollectorChannel, whose JNI signature takes
 * no arguments and returns a CollectorChannel; its handler lives on
 * ICollectorChannelFactoryInvoker.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace AlviRel.Agent.Droid.Binding {

	[global::Android.Runtime.Register ("com/alvirel/eumagent/runtime/CollectorChannelFactory", "", "AlviRel.Agent.Droid.Binding.ICollectorChannelFactoryInvoker")]
	public interface ICollectorChannelFactory : global::Android.Runtime.IJavaObject, global::System.IDisposable {
		[Register ("newCollectorChannel", "()Lcom/alvirel/eumagent/runtime/CollectorChannel;", "GetNewCollectorChannelHandler:AlviRel.Agent.Droid.Binding.ICollectorChannelFactoryInvoker, AlviRel.Agent.AndroidSDK.Binding")]
		global::AlviRel.Agent.Droid.Binding.CollectorChannel NewCollectorChannel ();

	}
}
