/*
 * Two states an inbox message can hold: New or Read.
 */
namespace ZentaNo.ViewModels
{
	public enum InboxMessageStatus
	{
		New,
		Read
	}
}
