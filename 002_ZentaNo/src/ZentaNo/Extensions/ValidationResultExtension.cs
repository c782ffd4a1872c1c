using MvvmValidation;
using ZentaNo.Helpers;

namespace ZentaNo.Extensions
{
	public static class ValidationResultExtension
	{
		/// <summary>
		/// Takes in a <see cref="ValidationResult"/> and spits out a <see cref="ObservableDictionary{T1, T2}"/>. 
		/// NOTE: This method will overwrite any previous keys that exist and append the validation field string onto it.
		/// </summary>
		/// <returns>The observable dictionary.</returns>
		/// <param name="result">Result.</param>
		public static ObservableDictionary<string, string> AsObservableDictionary(this ValidationResult result)
		{
			var dict = new ObservableDictionary<string, string>();

			foreach (var valError in result.ErrorList)
			{
				var target = valError.Target.ToString();
				var error = valError.ErrorText;

				if (dict.ContainsKey(target))
				{
					dict[target] = dict[target] + " | " + error;
					continue;
				}

				dict[target] = error;
			}

			return dict;
		}
	}
}
