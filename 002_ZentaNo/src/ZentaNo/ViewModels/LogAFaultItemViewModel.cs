/*
 * Holds a supplier id and two friendly names for one fault item, each raising a change
 * notification when set.
 */
using MvvmCross.Core.ViewModels;

namespace ZentaNo.ViewModels
{
	public class LogAFaultItemViewModel : MvxViewModel
	{
		private string _supplierId;
		private string _productFriendlyName;
		private string _customerFriendlyName;

		/// <summary>
		/// Copies the three values from the item passed in, so a new screen shows the same item; a
		/// null argument throws NullReferenceException.
		/// </summary>
		public void Init(LogAFaultItemViewModel logAFaultItemViewModel)
		{
			SupplierId = logAFaultItemViewModel.SupplierId;
			ProductFriendlyName = logAFaultItemViewModel.ProductFriendlyName;
			CustomerFriendlyName = logAFaultItemViewModel.CustomerFriendlyName;
		}

		public string SupplierId
		{
			get { return _supplierId; }
			set { SetProperty(ref _supplierId, value); }
		}

		public string ProductFriendlyName
		{
			get { return _productFriendlyName; }
			set { SetProperty(ref _productFriendlyName, value); }
		}

		public string CustomerFriendlyName
		{
			get { return _customerFriendlyName; }
			set { SetProperty(ref _customerFriendlyName, value); }
		}
	}
}
