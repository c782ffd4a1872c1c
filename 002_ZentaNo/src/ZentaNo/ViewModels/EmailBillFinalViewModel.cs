using System;
using MvvmCross.Core.ViewModels;
using ZentaNo.Managers;
using ZentaNo.Helpers;
using ZentaNo.Exceptions;
using MvvmCross.Platform;
using ZentaNo.Models;
using ZentaNo.Responses;
using ZentaNo.Enumerations;
using MvvmValidation;
using ZentaNo.Requests;
#if __IOS__
using ZentaNo.iOS.Helpers;
#endif

namespace ZentaNo.ViewModels
{
    public class EmailBillFinalViewModel : BaseViewModel
    {
        string _subTitle;
        public override string GoogleAnalyticsTitle
        {
            get
            {
                return "Email My Invoice Complete | Current Bill";
            }
        }

        public EmailBillFinalViewModel()
		{
			Title = "Email My Invoice";
        }

        public void Init(DateTime invoiceDate)
        {
            SubTitle = $"Your {invoiceDate.ToString("MMMM yyyy")} invoice will arrive in your inbox shortly.";
        }

        public string SubTitle
        {
            get
            {
                return _subTitle;
            }
            set
            {
                SetProperty(ref _subTitle, value);
            }
        }

        #region Commands

        IMvxCommand _iOSCloseCommand;

        public IMvxCommand iOSCloseCommand
		{
			get
			{
                return _iOSCloseCommand ?? (_iOSCloseCommand = new MvxCommand(() =>
                {
                    ChangePresentation(new ClosePresentationHint() { CloseType = CloseType.Pop3 });
                }));
			}
		}

        IMvxCommand _iOSCloseCommandTablet;

        public IMvxCommand iOSCloseCommandTablet
        {
            get
            {
                return _iOSCloseCommandTablet ?? (_iOSCloseCommandTablet = new MvxCommand(() =>
                {
                    ChangePresentation(new ClosePresentationHint() { CloseType = CloseType.Pop2 });
                }));
            }
        }

        IMvxCommand _closeCommand;

        public IMvxCommand CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand = new MvxCommand(() =>
                {
                    Close(this);
                }));
            }
        }
        #endregion

    }
}
