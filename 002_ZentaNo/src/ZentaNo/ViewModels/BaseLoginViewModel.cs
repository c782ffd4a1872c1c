/*
 * Abstract base view model with two navigation helpers: one shows whichever view model type is
 * given as the type argument, and the other shows the slide-out menu.
 */
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Newtonsoft.Json;
using Splat;
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using ZentaNo.Models;
using ZentaNo.Navigation;
using ZentaNo.Interfaces;

namespace ZentaNo.ViewModels
{
	public abstract class BaseLoginViewModel : BaseViewModel
	{
		#region Methods

		public void ShowGlobalNavigation<TabViewModel> () where TabViewModel : IMvxViewModel
		{
			ShowViewModel<TabViewModel> ();
		}

		public void ShowMenu ()
		{
			ShowViewModel<SlideOutMenuViewModel> ();
		}

		#endregion
	}
}
