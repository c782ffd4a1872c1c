/*
 * Lets the Java interop type manager map Java class names in one package to managed binding types.
 * RegisterPackages hands the type manager the package prefix paired with a lookup delegate. When
 * called with a Java class name, the delegate builds the shared mapping table on first use, gets
 * the matching managed name from the type manager and resolves it with Type.GetType.
 */
using System;
using Android.Runtime;
using Java.Interop;

internal class LinkerSafeAttribute : Attribute {
}

namespace Java.Interop {
internal class __TypeRegistrations {
	/// <summary>
	/// Entries pair a Java name and a managed name, split by a colon; null until the first lookup
	/// fills it.
	/// </summary>
	static string[] package_com_alvirel_eumagent_runtime_mappings;

	public static void RegisterPackages ()
	{
		// Both arrays are parallel: the delegate at each index serves the package at the same
		// index.
		TypeManager.RegisterPackages (
			new[] {"com/alvirel/eumagent/runtime"},
			new[] {new Converter<string, Type> (lookup_com_alvirel_eumagent_runtime_package)}
		);
	}

	static Type Lookup (string[] mappings, string javaType)
	{
		var typeName = TypeManager.LookupTypeMapping (mappings, javaType);

		// A class name with no entry yields null rather than an exception.
		if (typeName == null)
			return null;

		return Type.GetType (typeName);
	}

	static Type lookup_com_alvirel_eumagent_runtime_package (string klass)
	{
		if (package_com_alvirel_eumagent_runtime_mappings == null) {
			// Nested Java classes use a dollar sign and their managed names a slash, as in the
			// Builder entry.
			package_com_alvirel_eumagent_runtime_mappings = new string[]{
				"com/alvirel/eumagent/runtime/AgentConfiguration:AlviRel.Agent.Droid.Binding.AgentConfiguration",
				"com/alvirel/eumagent/runtime/AgentConfiguration$Builder:AlviRel.Agent.Droid.Binding.AgentConfiguration/Builder",
				"com/alvirel/eumagent/runtime/BreadcrumbVisibility:AlviRel.Agent.Droid.Binding.BreadcrumbVisibility",
				"com/alvirel/eumagent/runtime/CollectorChannel:AlviRel.Agent.Droid.Binding.CollectorChannel",
				"com/alvirel/eumagent/runtime/CrashReportSummary:AlviRel.Agent.Droid.Binding.CrashReportSummary",
				"com/alvirel/eumagent/runtime/Instrumentation:AlviRel.Agent.Droid.Binding.Instrumentation",
				"com/alvirel/eumagent/runtime/JSAgentCallback:AlviRel.Agent.Droid.Binding.JSAgentCallback",
				"com/alvirel/eumagent/runtime/ServerCorrelationHeaders:AlviRel.Agent.Droid.Binding.ServerCorrelationHeaders",
			};
		}
		// Type.GetType returns null when the managed name cannot be resolved.
		return Lookup (package_com_alvirel_eumagent_runtime_mappings, klass);
	}
}
}
