using System;

namespace ZentaNo.Helpers
{
	/// <summary>
	/// The text shown or sent for an enum value.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class FriendlyNameAttribute : Attribute
	{
		public FriendlyNameAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}
}
