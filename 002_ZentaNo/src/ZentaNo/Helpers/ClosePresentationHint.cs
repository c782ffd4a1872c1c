using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;

namespace ZentaNo.Helpers
{
	/// <summary>
	/// Asks the presenter to close views in the way the <see cref="CloseType"/> says.
	/// </summary>
	public class ClosePresentationHint : MvxPresentationHint
	{
		public CloseType CloseType { get; set; }
	}
}
