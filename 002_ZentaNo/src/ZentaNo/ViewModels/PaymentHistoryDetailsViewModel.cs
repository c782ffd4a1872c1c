/*
 * Holds the details of a single payment for display. Init copies the payment type, date, amount,
 * account number and invoice number from another instance of this class and builds the page title
 * from the date. Each setter goes through SetProperty so that bound views are notified of the
 * change. CloseCommand dismisses the screen by sending a presentation hint.
 */
using MvvmCross.Core.ViewModels;
using System;
using ZentaNo.Enumerations;
using ZentaNo.Managers;
using ZentaNo.Models;
using ZentaNo.Responses;
using ZentaNo.Helpers;

namespace ZentaNo.ViewModels
{
	public class PaymentHistoryDetailsViewModel : BaseViewModel
	{
		public override string GoogleAnalyticsTitle
		{
			get {return "Payment History Detail | My Bill";} 
		}

		private DateTime _paymentDate;
		public DateTime PaymentDate
		{
			get { return _paymentDate; }
			set
			{ 
				SetProperty(ref _paymentDate, value, "PaymentDate"); 
			}
		}

		public string PaymentDateStr
		{
			// Recomputed on each read as a two-digit day, abbreviated month and two-digit year,
			// using the current culture's month names.
			get { return this.PaymentDate.ToString("dd MMM yy");}
		}

		private double _amount;
		public double Amount
		{
			get { return _amount; }
			set
			{ 
				SetProperty(ref _amount, value, "Amount"); 
			}
		}

		private string _accountNumber;
		public string AccountNumber
		{
			get { return _accountNumber; }
			set
			{ 
				SetProperty(ref _accountNumber, value, "AccountNumber"); 
			}
		}

		private string _invoiceNumber;
		public string InvoiceNumber
		{
			get { return _invoiceNumber; }
			set
			{ 
				SetProperty(ref _invoiceNumber, value, "InvoiceNumber"); 
			}
		}

		private string _paymentType;
		public string PaymentType
		{
			get { return _paymentType; }
			set
			{ 
				SetProperty(ref _paymentType, value, "PaymentType"); 
			}
		}

		private IMvxCommand _closeCommand;
		public IMvxCommand CloseCommand
		{
			get
			{
				// Created on first read and then cached, so every binding receives the same
				// command instance.
				return _closeCommand ?? (_closeCommand = new MvxCommand(DoClose));
			}
		}

		public void Init(PaymentHistoryDetailsViewModel paymentHistory)
		{
			// A null argument throws here, before any property is set.
			PaymentType = paymentHistory.PaymentType;
			PaymentDate = paymentHistory.PaymentDate;
			Amount = paymentHistory.Amount;
			AccountNumber = paymentHistory.AccountNumber;
			InvoiceNumber = paymentHistory.InvoiceNumber;

			// Uses the same date format as PaymentDateStr.
			this.Title = "Payment Date | " + PaymentDate.ToString("dd MMM yy");
		}

		private void DoClose()
		{
			// Asks the presenter to close this screen as a synthetic modal rather than navigating
			// back.
			ChangePresentation(new ClosePresentationHint() { CloseType = CloseType.CloseSyntheticModal });
		}
	}
}
