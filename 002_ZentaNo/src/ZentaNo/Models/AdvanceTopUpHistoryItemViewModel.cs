/*
 * A bindable row for one advance top-up history entry, holding the transaction id, loan date, loan
 * amount, repayments and balance. Each setter goes through SetProperty, which stores the value and
 * raises a change notification only when it differs from the current one.
 */
using MvvmCross.Core.ViewModels;

namespace ZentaNo.Models
{
    public class AdvanceTopUpHistoryItemViewModel : MvxViewModel
    {
        private string _TransactionID;

        public string TransactionID
        {
            get { return _TransactionID; }
            set { SetProperty(ref _TransactionID, value); }
        }


        /// <summary>
        /// The loan date is kept as text, so no date parsing or formatting happens here.
        /// </summary>
        private string _LoanDate;

        public string LoanDate
        {
            get { return _LoanDate; }
            set { SetProperty(ref _LoanDate, value); }
        }


        private double _Amount;

        public double Amount
        {
            get { return _Amount; }
            set { SetProperty(ref _Amount, value); }
        }


        private double _Repayments;

        public double Repayments
        {
            get { return _Repayments; }
            set { SetProperty(ref _Repayments, value); }
        }


        private double _Balance;

        public double Balance
        {
            get { return _Balance; }
            set { SetProperty(ref _Balance, value); }
        }
    }
}
