namespace ZentaNo
{
	public static class Constants
	{
		public const string TermsAndConditionsUrl = "https://www.provider.example/today/legal/terms-and-conditions/";

		/// <summary>
		/// Keys of the in-memory cache, shared by those that fill an entry and those that read or drop it.
		/// </summary>
		public static class CacheConstants
		{
			public const string FeasibilityMatrix = "products:feasibilitymatrix";
			public const string GetCustomerAssociatedServices = "associated:services";
			public const string GetCustomerAssociatedAccounts = "associated:accounts";
		}
	}
}
