/*
 * Groups three content-service enums inside one class: bearer type, billing interval and content
 * frequency. Only the billing interval has a once-off value.
 */
namespace ZentaNo.Enumerations
{
	/// <summary>
	/// Content services enumerations.
	/// </summary>
	public class ContentServicesEnumerations
	{
		public ContentServicesEnumerations()
		{
		}

		public enum BearerType
		{
			Web,
		}

		public enum BillingInterval
		{ 
			OnceOff,
			Daily ,
			Weekly ,
			Monthly ,
			Annually 
		}

		public enum ContentFrequency
		{ 
			Daily ,
			Weekly,
			Monthly ,
			Annually 
		}
	}
}
