// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): how parameters travel as strings. An object's simple
// properties become the string dictionary of a request; a view model's Init (or ReloadState) methods are called
// with each parameter read by its name and converted to its type (missing ones get their default), or, for a
// method with one parameter of a complex type, with an object made from the bundle and filled by property name. An
// Init that returns a task counts as running on the calling thread's synchronization context until it ends.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Platform;

namespace MvvmCross.Core.ViewModels
{
    internal static class MvxBundleMethods
    {
        public static IDictionary<string, string> ToSimplePropertyDictionary(object input)
        {
            var result = new Dictionary<string, string>();
            if (input == null)
            {
                return result;
            }

            var dictionary = input as IDictionary<string, string>;
            if (dictionary != null)
            {
                foreach (var pair in dictionary)
                {
                    result[pair.Key] = pair.Value;
                }

                return result;
            }

            var properties = input.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0);
            foreach (var property in properties)
            {
                if (!MvxValueConversion.IsSimpleType(property.PropertyType))
                {
                    Mvx.Trace("Skipping property {0} of {1}: only simple types travel as parameters", property.Name, input.GetType().Name);
                    continue;
                }

                result[property.Name] = MvxValueConversion.ToInvariantString(property.GetValue(input));
            }

            return result;
        }

        public static void CallBundleMethods(object target, string methodName, IMvxBundle bundle)
        {
            var methods = target.GetType().GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
                .Where(m => m.Name == methodName && !m.ContainsGenericParameters)
                .ToList();
            foreach (var method in methods)
            {
                Invoke(target, method, ArgumentsFor(method, bundle ?? new MvxBundle()));
            }
        }

        private static object[] ArgumentsFor(MethodInfo method, IMvxBundle bundle)
        {
            var parameters = method.GetParameters();
            if (parameters.Length == 1 && !MvxValueConversion.IsSimpleType(parameters[0].ParameterType))
            {
                var parameterType = parameters[0].ParameterType;
                return new[] { parameterType.IsInstanceOfType(bundle) ? bundle : bundle.Read(parameterType) };
            }

            var arguments = new object[parameters.Length];
            for (var i = 0; i < parameters.Length; i++)
            {
                arguments[i] = ArgumentFor(method, parameters[i], bundle);
            }

            return arguments;
        }

        private static object ArgumentFor(MethodInfo method, ParameterInfo parameter, IMvxBundle bundle)
        {
            string text;
            object value;
            if (!bundle.Data.TryGetValue(parameter.Name, out text))
            {
                if (parameter.HasDefaultValue)
                {
                    return parameter.DefaultValue;
                }

                Mvx.Trace("No value for parameter {0} of {1}.{2}: using its default", parameter.Name, method.DeclaringType.Name, method.Name);
                return MvxValueConversion.DefaultOf(parameter.ParameterType);
            }

            if (!MvxValueConversion.IsSimpleType(parameter.ParameterType)
                || !MvxValueConversion.TryParse(text, parameter.ParameterType, out value))
            {
                Mvx.Warning("Cannot read parameter {0} of {1}.{2} as {3}: using its default", parameter.Name,
                    method.DeclaringType.Name, method.Name, parameter.ParameterType.Name);
                return MvxValueConversion.DefaultOf(parameter.ParameterType);
            }

            return value;
        }

        private static object Invoke(object target, MethodInfo method, object[] arguments)
        {
            try
            {
                var result = method.Invoke(target, arguments);
                // An Init that returns a task goes on after it returns: the calling thread's context counts it as
                // running until it ends, as it counts an async void Init.
                var context = SynchronizationContext.Current;
                if (result is Task task && !task.IsCompleted && context != null)
                {
                    context.OperationStarted();
                    task.ContinueWith(_ => context.OperationCompleted(), TaskScheduler.Default);
                }

                return result;
            }
            catch (TargetInvocationException exception)
            {
                ExceptionDispatchInfo.Capture(exception.InnerException ?? exception).Throw();
                throw;
            }
        }
    }
}
