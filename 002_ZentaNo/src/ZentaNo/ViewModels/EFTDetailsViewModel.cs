/*
 * Shows an EFT reference passed in through navigation under a fixed title and analytics name, and
 * shows an apology message when no reference arrives.
 */
using System.Linq.Expressions;
using MvvmValidation;
using Mvx = MvvmCross.Platform.Mvx;
using ZentaNo.Models;
using ZentaNo.Managers;
using MvvmCross.Core.ViewModels;

namespace ZentaNo.ViewModels
{
	public class EFTDetailsViewModel : BaseViewModel
	{
		public override string GoogleAnalyticsTitle
		{
			get { return "EFT Reference | My Bill"; }
		}



		public EFTDetailsViewModel()
		{
			Title = "EFT";
		}

		private string _eftReference;
		public string EftReference
		{
			get { return _eftReference; }
			set { SetProperty(ref _eftReference, value); }
		}

		public void Init(string eftReference)
		{
			// Null or empty input gets the apology text, but a whitespace-only value is shown
			// unchanged.
			EftReference = string.IsNullOrEmpty(eftReference)
				? "Sorry. We could not get your EFT reference number. Please try again later."
				: eftReference;
		}
	}
}
