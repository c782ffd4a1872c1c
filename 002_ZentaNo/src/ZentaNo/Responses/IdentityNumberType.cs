/*
 * Names three kinds of identity number as an enum.
 */
namespace ZentaNo.Responses
{
	public enum IdentityNumberType
	{
		/// <summary>
		/// Values are implicitly 0, 1 and 2 in order, so reordering changes them.
		/// </summary>
		SAID,
		Passport,
		Refugee
	}
}
