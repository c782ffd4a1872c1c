namespace ZentaNo.Enumerations
{
	public static class MultiSimStatusExtension
	{
		/// <summary>
		/// Returns a friendly string name (case sensitive) based on the <see cref="MultiSimStatus"/> passed in.
		/// </summary>
		/// <returns>The string name.</returns>
		/// <param name="status">Status.</param>
		public static string ToFriendlyStringName(this MultiSimStatus status)
		{
			switch (status)
			{
				case (MultiSimStatus.Active):
					return "ACTIVE";

				case (MultiSimStatus.NotActive):
					return "NOT ACTIVE";

				case (MultiSimStatus.Pending):
					return "PENDING";

				default:
					return "UNKNOWN";
			}
		}

		/// <summary>
		/// Converts a string passed in to a <see cref="MultiSimStatus"/>.
		/// NOTE: The string passed in is case insensitive.
		/// </summary>
		/// <returns>The multi sim status.</returns>
		/// <param name="status">Status.</param>
		public static MultiSimStatus ToMultiSimStatus (this string status)
		{
			switch (status.ToLower())
			{
				case ("a"):
					return MultiSimStatus.Active;

				case ("n"):
					return MultiSimStatus.NotActive;

				case ("p"):
					return MultiSimStatus.Pending;
			}

			return MultiSimStatus.Unknown;
		}
	}
}
