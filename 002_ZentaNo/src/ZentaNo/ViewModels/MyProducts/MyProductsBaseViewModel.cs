/*
 * Abstract base for product screens. Init copies fields from a ProductBaseNavigation into bindable
 * properties, and the Create*Navigation helpers pack those properties back into new navigation
 * objects for the next screen. Data therefore flows from the incoming navigation object, through
 * the properties, into the outgoing one. Lazily built commands open CommandCentreViewModel at a
 * chosen column, or MyProductsViewModel filtered by product type. ProductType is derived from the
 * plan number, and the counts feed the list titles.
 */
using MvvmValidation;
using System;
using ZentaNo.Enumerations;
using ZentaNo.Managers;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using System.ComponentModel.DataAnnotations;
using System.Reactive;
using System.Reactive.Linq;
using ZentaNo.Interfaces;
using ZentaNo.Navigation;

namespace ZentaNo.ViewModels
{
	public abstract class MyProductsBaseViewModel : BaseValidationViewModel
    {
		/// <summary>
		/// Holds the object passed to Init; setting the individual properties later does not change
		/// it.
		/// </summary>
		public ProductBaseNavigation Product { get; set; }

        /// <summary>
        /// product must be non-null because every line dereferences it. Its Index is not copied
        /// here, and MobileProductsCount and HomeProductsCount stay 0 unless something else sets
        /// them.
        /// </summary>
        public void Init(ProductBaseNavigation product)
        {
            PlanName = product.PlanName;
            PlanNumber = product.PlanNumber;
            PlanType = product.PlanType;
            FriendlyName = product.FriendlyName;
            ContactId = product.ContactId;
            CustomerId = product.CustomerId;
            AccountSource = product.AccountSource;
            BanNumber = product.BanNumber;
            ProductType = product.ProductType;
            ProductId = product.ProductId;
            // Assigned after the individual properties, so Product is set only once every copied
            // field is in place.
            Product = product;
        }

		private string _planNumber;
		public string PlanNumber
		{
			get { return _planNumber; }
			set { SetProperty(ref _planNumber, value); }
		}

        private string _productId;
        public string ProductId
        {
            get { return _productId; }
            set { SetProperty(ref _productId, value); }
        }

		private string _banNumber;
		public string BanNumber
		{
			get { return _banNumber; }
			set { SetProperty(ref _banNumber, value); }
		}

		private string _customerId;
		public string CustomerId
		{
			get { return _customerId; }
			set { SetProperty(ref _customerId, value); }
		}

		private string _planName;
		public string PlanName
		{
			get { return _planName; }
			set { SetProperty(ref _planName, value); }
		}

		private PlanType _planType;
		public PlanType PlanType
		{
			get { return _planType; }
			set { SetProperty(ref _planType, value); }
		}

		private string _friendlyName;
		public string FriendlyName
		{
			get { return _friendlyName; }
			set { SetProperty(ref _friendlyName, value); }
		}

		private string _contactId;
		public string ContactId
		{
			get { return _contactId; }
			set { SetProperty(ref _contactId, value); }
		}

		private string _accountSource;
		public string AccountSource
		{
			get { return _accountSource; }
			set { SetProperty(ref _accountSource, value); }
		}

		private ProductType _productType;
		public ProductType ProductType
		{
            // A PlanNumber starting with "TIN" always reports ISP, whatever was stored. For
            // example, "TIN123" with a stored Mobile value returns ISP, while a null PlanNumber
            // returns the stored value; the null check keeps StartsWith from being called on null.
            get { return PlanNumber != null && PlanNumber.StartsWith("TIN") ? ProductType.ISP : _productType; }
			set { SetProperty(ref _productType, value); }
		}

		private int _mobileProductsCount;
		public int MobileProductsCount
		{
			get { return _mobileProductsCount; }
			set { SetProperty(ref _mobileProductsCount, value); }
		}

		private int _homeProductsCount;
		public int HomeProductsCount
		{
			get { return _homeProductsCount; }
			set { SetProperty(ref _homeProductsCount, value); }
		}

		private MvxCommand _commandCentreTopUpCommand;
		public IMvxCommand CommandCentreTopUpCommand
		{
			// Each command is created on its first get and then reused; the three command-centre
			// commands differ only in the column placed in Index.
			get { return _commandCentreTopUpCommand ?? (_commandCentreTopUpCommand = new MvxCommand(() => ShowViewModel<CommandCentreViewModel>(CreateProductBaseNavigation(CommandCentreColumn.TopUp)))); }
		}

		private MvxCommand _commandCentreSubscriptionCommand;
		public IMvxCommand CommandCentreSubscriptionCommand
		{
			get { return _commandCentreSubscriptionCommand ?? (_commandCentreSubscriptionCommand = new MvxCommand(() => ShowViewModel<CommandCentreViewModel>(CreateProductBaseNavigation(CommandCentreColumn.Subscription)))); }
		}

		private MvxCommand _commandCentreManageCommand;
		public IMvxCommand CommandCentreManageCommand
		{
			get { return _commandCentreManageCommand ?? (_commandCentreManageCommand = new MvxCommand(() => ShowViewModel<CommandCentreViewModel>(CreateProductBaseNavigation(CommandCentreColumn.Manage)))); }
		}

		private MvxCommand<ProductType> _viewProductsCommand;
		public MvxCommand<ProductType> ViewProductsCommand
		{
			// The outgoing navigation carries only ProductType, so every other field keeps its
			// default.
			get { return _viewProductsCommand ?? (_viewProductsCommand = new MvxCommand<ProductType>((type) => ShowViewModel<MyProductsViewModel>(new ProductBaseNavigation { ProductType = type }))); }
		}

		/// <summary>
		/// Example: with ProductType.Mobile and MobileProductsCount 3, the result is "My Products |
		/// Mobile (3)"; any type other than Mobile or FixedLine gets the plain title.
		/// </summary>
		protected string GetProductListTitle(ProductType type) 
		{
			switch (type) 
			{
                case ProductType.Mobile: return string.Format("My Products | Mobile ({0})", MobileProductsCount);
                case ProductType.FixedLine: return string.Format("My Products | Home ({0})", HomeProductsCount);
                default: return "My Products";
			}
		}

        /// <summary>
        /// Index defaults to TopUp. ProductType is read through the derived getter, so a "TIN" plan
        /// passes ISP on to the next screen.
        /// </summary>
        protected ProductBaseNavigation CreateProductBaseNavigation(CommandCentreColumn index = CommandCentreColumn.TopUp)
		{
			return new ProductBaseNavigation 
			{ 
				FriendlyName = FriendlyName, 
				PlanNumber = PlanNumber,
				PlanName = PlanName,
				PlanType = PlanType,
				ContactId = ContactId,
				CustomerId = CustomerId,
				AccountSource = AccountSource,
				Index = index,
				ProductType = ProductType,
				BanNumber = BanNumber,
                ProductId = ProductId
			};
		}

        /// <summary>
        /// FriendlyName comes from the argument, not the property. This is the only helper that
        /// forwards both product counts, and it sets no Index.
        /// </summary>
        protected ProductDashboardNavigation CreateProductDashboardNavigation(string productFriendlyName)
        {
            return new ProductDashboardNavigation
            {
                FriendlyName = productFriendlyName, 
                PlanNumber = PlanNumber, 
                PlanName = PlanName, 
                PlanType = PlanType, 
                ContactId = ContactId, 
                CustomerId = CustomerId, 
                AccountSource = AccountSource,
                ProductType = ProductType,
                MobileProductsCount = MobileProductsCount, 
                HomeProductsCount = HomeProductsCount,
                BanNumber = BanNumber,
                ProductId = ProductId
            };
        }
												
		/// <summary>
		/// Adds the given pukNumber to the shared fields; it sets neither Index nor the counts.
		/// </summary>
		protected ProductPukNavigation CreateProductPukNavigation(string pukNumber)
		{			
			return new ProductPukNavigation
			{
                FriendlyName = FriendlyName, 
				PlanNumber = PlanNumber,
				PlanName = PlanName,
				PlanType = PlanType,
				ContactId = ContactId,
				CustomerId = CustomerId,
				AccountSource = AccountSource,
				ProductType = ProductType,
				PukNumber = pukNumber,
				BanNumber = BanNumber,
                ProductId = ProductId
			};
		}
													
        /// <summary>
        /// The base registers no validation rules; because the method stays overridable, subclasses
        /// can supply their own.
        /// </summary>
        protected override void ConfigureValidation()
        {
        }
    }
}
