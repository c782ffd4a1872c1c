using System;
namespace ZentaNo.Enumerations
{
	public static class PlanTypeExtension
    {
		/// <summary>
		/// Takes a string in and converts it to a <see cref="PlanType"/>
		/// NOTE: This method is NOT case sensitive.
		/// </summary>
		/// <returns>The plan type.</returns>
		/// <param name="item">Item.</param>
		public static PlanType ToPlanType(this string item)
		{
			switch (item.ToLower())
			{
				case ("postpaid"):
					return PlanType.Postpaid;

				case ("hybrid"):
					return PlanType.Hybrid;

				case ("prepaid"):
					return PlanType.Prepaid;

				default:
					return PlanType.Unknown;
			}
		}
    }
}
