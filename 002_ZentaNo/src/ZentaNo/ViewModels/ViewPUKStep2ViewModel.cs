/*
 * Final PUK screen: Init copies the plan number and the PUK from the navigation object into two
 * bindable properties for display. It makes no requests and has no commands.
 */
using MvvmValidation;
using ZentaNo.Exceptions;
using ZentaNo.Models;
using ZentaNo.Navigation;

namespace ZentaNo.ViewModels
{
    public class ViewPUKStep2ViewModel : MyProductsBaseViewModel
    {
        #region Fields
        private string _msisdn;
        private string _puk;
        #endregion

        #region GAnalytics
        public override string GoogleAnalyticsTitle => "View PUK Step 2 | Manage";
        #endregion

        #region Constructor
        public ViewPUKStep2ViewModel()
        {
            Title = "View PUK";
        }
        #endregion

        /// <summary>
        /// Both values come from one navigation object, so the screen shows exactly what the first
        /// step fetched.
        /// </summary>
        public void Init(ProductPukNavigation productPuk)
        {
            MSISDN = productPuk.PlanNumber;
            PUK = productPuk.PukNumber;
        }

        #region Bindable Properties

        public string MSISDN
        {
            get { return _msisdn; }
            set { SetProperty(ref _msisdn, value); }
        }

        public string PUK
        {
            get { return _puk; }
            set { SetProperty(ref _puk, value); }
        }

        #endregion
    }
}
