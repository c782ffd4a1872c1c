/*
 * Binds a Java interface with two void methods, End taking no arguments and UpdateName taking one
 * string, each wired by its Register attribute to an ISessionFrameInvoker handler.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace AlviRel.Agent.Droid.Binding {

	[global::Android.Runtime.Register ("com/alvirel/eumagent/runtime/SessionFrame", "", "AlviRel.Agent.Droid.Binding.ISessionFrameInvoker")]
	public interface ISessionFrame : global::Android.Runtime.IJavaObject, global::System.IDisposable {

		[Register ("end", "()V", "GetEndHandler:AlviRel.Agent.Droid.Binding.ISessionFrameInvoker, AlviRel.Agent.AndroidSDK.Binding")]
		void End ();

		[Register ("updateName", "(Ljava/lang/String;)V", "GetUpdateName_Ljava_lang_String_Handler:AlviRel.Agent.Droid.Binding.ISessionFrameInvoker, AlviRel.Agent.AndroidSDK.Binding")]
		void UpdateName (string p0);

	}
}
