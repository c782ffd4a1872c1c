/*
 * Lists back-navigation choices; ActivityBack and ReturnToRoot are aliases equal to CloseProcess
 * (1) and RestartProcess (2).
 */
namespace ZentaNo.Navigation
{
	public enum BackNavigation
	{
		Back,
		CloseProcess,
		RestartProcess,
		/// <summary>
		/// A switch cannot list both an alias and its target as cases, since they share one value.
		/// </summary>
		ActivityBack = CloseProcess,
		ReturnToRoot = RestartProcess
	}
}
