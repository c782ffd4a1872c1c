/*
 * Displays an EFT payment reference passed in through Init, under a fixed title.
 */
using System;
using MvvmCross.Core.ViewModels;
using ZentaNo.Exceptions;

namespace ZentaNo.ViewModels
{
    public class HowDoIPayViewModel : BaseViewModel
    {
        #region -- Properties --

        public override string GoogleAnalyticsTitle {
            get {
                return "EFT Details";
            }
        }
        string eftReference;

        /// <summary>
        /// Gets the EFT reference.
        /// </summary>
        /// <value>The EFT reference.</value>
        public string EftReference
        {
            get { return eftReference; }
            set { SetProperty(ref eftReference, value); }
        }

        #endregion


        #region -- Private --
        #endregion

        #region -- Public --

        public HowDoIPayViewModel()
        {
            Title = "How do I pay?";
        }

        public void Init(string eftReference)
        {
            // A null or empty reference is replaced by an apology text, so the bound field always
            // shows something; for example, an empty string becomes the could-not-get message.
            EftReference = String.IsNullOrEmpty(eftReference) ? "Sorry. We could not get your EFT reference number. Please try again later." : eftReference;
        }

        #endregion
    }
}
