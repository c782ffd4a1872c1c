using System;
namespace ZentaNo.Enumerations
{
	public static class ProductTypeExtension
	{
		/// <summary>
		/// NOTE: This method is not case sensative.
		/// </summary>
		/// <returns>The product type.</returns>
		/// <param name="item">Item.</param>
		public static ProductType ToProductType(this string item)
		{
			switch (item.ToLower())
			{
				case ("m"):
					return ProductType.Mobile;

				case ("f"):
					return ProductType.FixedLine;

				case ("fl"):
					return ProductType.FixedLineLookALike;

				case ("i"):
					return ProductType.ISP;

				default:
					return ProductType.Unknown;
			}
		}
	}
}
