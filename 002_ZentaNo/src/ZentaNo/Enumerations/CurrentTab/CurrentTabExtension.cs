namespace ZentaNo.Enumerations
{
	public static class CurrentTabExtension
    {
		/// <summary>
		/// Returns a case sensitive friendly string name based on the <see cref="CurrentTab"/> passed inn.
		/// </summary>
		/// <returns>The string name.</returns>
		/// <param name="currentTab">Current tab.</param>
		public static string ToStringName (this CurrentTab currentTab)
		{
			switch (currentTab)
			{
				case CurrentTab.LoggedIn:
					return "Logged In";

				case CurrentTab.ONNET:
					return "ONNET";

				case CurrentTab.LoggedOut:
					return "Logged Out";

				default:
					return "Unknown";
			}
		}
    }
}
