/*
 * Gives display names for ServiceName values, turning underscores into spaces for the two compound
 * names. Any other value falls back to its enum identifier through ToString.
 */
namespace ZentaNo.Enumerations
{
	public static class ServiceNameItemExtension
	{
		public static string ToServiceStringName (this ServiceName item)
		{
			switch (item)
			{
				case ServiceName.Access:
					return "Access";

				case ServiceName.Domain:
					return "Domain";

				case ServiceName.Email:
					return "Email";

				case ServiceName.Mailing_list:
					return "Mailing list";

				case ServiceName.UBI:
					return "UBI";

				case ServiceName.Web_Hosting:
					return "Web Hosting";

				default:
					return item.ToString();
			}
		}
	}
}
