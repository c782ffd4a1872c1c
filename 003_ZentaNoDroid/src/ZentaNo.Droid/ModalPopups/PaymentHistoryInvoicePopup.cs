/*
 * Shows a modal dialog with the details of one payment, taken from a
 * PaymentHistoryDetailsViewModel through MvvmCross data binding. The main constructor builds a
 * binding context on the current top activity and stores the view model through ViewModel, which
 * passes it to DataContext and on to that context. It then calls Init. Init inflates the layout
 * through the overridden SetContentView so that binding markup in the layout is processed, and
 * binds busy state, title, amount and three prefixed text labels. It also wires both close
 * controls to Dismiss, so the binding context must be in place before Init runs.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Support.V7.AppCompat;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using ZentaNo.ViewModels;
using ZentaNo.Droid.Controls;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;

namespace ZentaNo.Droid.ModalPopups
{
    public class PaymentHistoryInvoicePopup : Dialog, IMvxBindingContextOwner
    {
        /// <summary>
        /// Each view property below looks up its view on first read and caches it, so it must not
        /// be read before Init has set the content view, or FindViewById finds nothing.
        /// </summary>
        private TextView _headerLabel;
        protected TextView HeaderLabel
        {
            get { return _headerLabel ?? (_headerLabel = FindViewById<TextView>(Resource.Id.EnhancedPopupHeaderTextView)); }
        }
        private CurrencyTextView _totalAmountLabel;
        protected CurrencyTextView TotalAmountLabel
        {
            get { return _totalAmountLabel ?? (_totalAmountLabel = FindViewById<CurrencyTextView>(Resource.Id.TotalAmountLabel)); }
        }
        private TextView _totalAccountNumberLabel;
        protected TextView TotalAccountNumberLabel
        {
            get { return _totalAccountNumberLabel ?? (_totalAccountNumberLabel = FindViewById<TextView>(Resource.Id.TotalAccountNumberLabel)); }
        }
        private TextView _totalInvoiceNumberLabel;
        protected TextView TotalInvoiceNumberLabel
        {
            get { return _totalInvoiceNumberLabel ?? (_totalInvoiceNumberLabel = FindViewById<TextView>(Resource.Id.TotalInvoiceNumberLabel)); }
        }
        private TextView _totalPaymentTypeLabel;
        protected TextView TotalPaymentTypeLabel
        {
            get { return _totalPaymentTypeLabel ?? (_totalPaymentTypeLabel = FindViewById<TextView>(Resource.Id.TotalPaymentTypeLabel)); }
        }
        private ImageView _closeImageButton;
        protected ImageView CloseImageButton
        {
            get { return _closeImageButton ?? (_closeImageButton = FindViewById<ImageView>(Resource.Id.CloseImageButton)); }
        }
        private Button _cancelButton;
        protected Button CancelButton
        {
            get { return _cancelButton ?? (_cancelButton = FindViewById<Button>(Resource.Id.CancelButton)); }
        }

        /// <summary>
        /// Required by IMvxBindingContextOwner; BindingInflate and CreateBindingSet work against
        /// this context, and only the view-model constructor assigns it.
        /// </summary>
        public IMvxBindingContext BindingContext { get; set; }

        PaymentHistoryDetailsViewModel _dataContext;
        private Context _context;

        /// <summary>
        /// Its Visible property is bound to the view model's IsBusy in Init.
        /// </summary>
        protected BindableHUD BindableHUD { get; set; }

        /// <summary>
        /// Chains to the themed constructor first, so the Dialog base is built with
        /// MvxCustomDialogStyle before any binding setup.
        /// </summary>
        public PaymentHistoryInvoicePopup(Context context, PaymentHistoryDetailsViewModel viewModel) : this(context, Resource.Style.MvxCustomDialogStyle)
        {
            // The top activity comes from the MvvmCross IoC container; with `as`, an activity that
            // is not an IMvxLayoutInflaterHolder is passed as null.
            var currentTopActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            BindingContext = new MvxAndroidBindingContext(context, currentTopActivity as IMvxLayoutInflaterHolder, viewModel);
            this.ViewModel = new PaymentHistoryDetailsViewModel();
            // Goes through DataContext, which also pushes the view model into the binding context
            // created above.
            this.ViewModel = viewModel;
            this.BindableHUD = new BindableHUD(currentTopActivity);
            this._context = context;
            // Runs last because it needs both the binding context and BindableHUD.
            Init();
            
        }

        /// <summary>
        /// Builds a bare themed dialog with no layout or bindings.
        /// </summary>
        public PaymentHistoryInvoicePopup(Context context, int themeResId) : base(context, themeResId)
        {
        }

        void Init()
        {
            int resourceId = Resource.Layout.PaymentHistoryInvoiceModal;
            SetContentView(resourceId);


            // Bindings added to the set only take effect when Apply is called at the end of Init.
            var set = this.CreateBindingSet<PaymentHistoryInvoicePopup, PaymentHistoryDetailsViewModel>();

            set.Bind(BindableHUD)
                .For(b => b.Visible)
                .To(vm => vm.IsBusy);
            set.Bind(HeaderLabel)
                .For(b => b.Text)
                .To(vm => vm.Title);
            set.Bind(TotalAmountLabel).For(b => b.Amount).To(vm => vm.Amount);


            // The source is a binding expression that joins a literal prefix to a view-model
            // property, e.g. AccountNumber "123" gives "Account Number: 123".
            set.Bind(TotalAccountNumberLabel).For(b => b.Text).SourceDescribed("'Account Number: '+AccountNumber");
            set.Bind(TotalInvoiceNumberLabel).For(b => b.Text).SourceDescribed("'Invoice Number: '+InvoiceNumber");
            set.Bind(TotalPaymentTypeLabel).For(b => b.Text).SourceDescribed("'Payment Type: '+PaymentType");


            // The Cancel button and the close image both just dismiss the dialog.
            CancelButton.Click += (s, e) => {
                Dismiss();
            };

            CloseImageButton.Click += (s, e) => {
                Dismiss();
            };

            // Activates every binding declared above and pushes the current view-model values into
            // the views.
            set.Apply();

        }

        /// <summary>
        /// Keeps the view model locally and forwards it to the binding context when one exists, so
        /// rebinding updates all bound views.
        /// </summary>
        public new PaymentHistoryDetailsViewModel DataContext
        {
            get
            {
                return _dataContext;
            }
            set
            {
                _dataContext = value;

                if (BindingContext != null)
                {
                    BindingContext.DataContext = value;
                }
            }
        }

        /// <summary>
        /// Inflates through the MvvmCross binding inflater instead of the plain layout inflater, so
        /// binding attributes in the layout XML are honoured, then hands the view to Dialog.
        /// </summary>
        public override void SetContentView(int layoutResID)
        {
            var view = this.BindingInflate(layoutResID, null);
            base.SetContentView(view);
        }
        /// <summary>
        /// Alias for DataContext, used by the constructor.
        /// </summary>
        public PaymentHistoryDetailsViewModel ViewModel {
            get { return this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
