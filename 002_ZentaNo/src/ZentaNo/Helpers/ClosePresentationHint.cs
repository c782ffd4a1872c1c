using ZentaNo.Enumerations;
using ZentaNo.Navigation;

namespace ZentaNo.Helpers
{
	/// <summary>
	/// Asks the presenter to close views in the way the <see cref="CloseType"/> says; a presenter that knows only
	/// <see cref="BackPresentationHint"/> (Android's) goes back.
	/// </summary>
	public class ClosePresentationHint : BackPresentationHint
	{
		public CloseType CloseType { get; set; }
	}
}
