namespace ZentaNo.Enumerations
{
	/// <summary>
	/// The summary type sent for a product's usage history (the values PersonalDashboardContainerViewModel sends).
	/// </summary>
	public enum UsageServiceId
	{
		Fixed = 8,
		Mobile = 9
	}
}
