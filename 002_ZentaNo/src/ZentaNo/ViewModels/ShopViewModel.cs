/*
 * Screen view model that supplies its analytics title; Start only calls the base.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Managers;
using ZentaNo.Models;
using ZentaNo.Exceptions;

namespace ZentaNo.ViewModels
{
	class ShopViewModel : BaseViewModel
	{
		public override string GoogleAnalyticsTitle
		{
			get
			{
				return "Shop";
			}
		}

		public override void Start()
		{
			base.Start();
		}
	}
}
