using System.Reflection;

namespace ZentaNo.Helpers
{
	public static class EnumHelper<T>
	{
		/// <summary>
		/// The value's <see cref="FriendlyNameAttribute"/> text, or its name when it has none.
		/// </summary>
		public static string GetDescription(T value)
		{
			var field = typeof(T).GetField(value.ToString());
			var attribute = field?.GetCustomAttribute<FriendlyNameAttribute>();
			return attribute?.Name ?? value.ToString();
		}
	}
}
