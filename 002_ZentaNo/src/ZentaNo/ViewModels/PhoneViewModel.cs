/*
 * Lets the user pick a services department and phone it. Start fills Departments before calling
 * the base Start. MakeTheCallCommand dials whatever SelectedDepartment holds at that moment, so a
 * department must be selected first. GoBack pops the current view.
 */
using MvvmCross.Core.ViewModels;
using MvvmValidation;
using System.Collections.ObjectModel;
using System.Linq;
using ZentaNo.Models;
using System.Linq.Expressions;
using ZentaNo.Enumerations;
using ZentaNo.Interfaces;
using ZentaNo.Helpers;

namespace ZentaNo.ViewModels
{
    public class PhoneViewModel : BaseCommunityViewModel
    {
        private ObservableCollection<PhoneNumberDropDownModel> _departments;
        private PhoneNumberDropDownModel _selectedDepartment;
        private IMvxCommand _goBack;
        private IMvxCommand _makeTheCallCommand;

        public override string GoogleAnalyticsTitle
        {
            get { return "Phone Us | Get Help"; }
        }

        protected IPhoneInteraction PhoneInteraction { get; }

        public PhoneViewModel(IPhoneInteraction phoneInteraction)
        {
            Title = "Phone Us";
            PhoneInteraction = phoneInteraction;
        }

        public override void Start()
        {
            PopulateDepartments();
            base.Start();
        }

        public ObservableCollection<PhoneNumberDropDownModel> Departments
        {
            get { return _departments; }
            set
            {
                SetProperty(ref _departments, value);
            }
        }

        public PhoneNumberDropDownModel SelectedDepartment
        {
            get
            {
                return _selectedDepartment;
            }
            set
            {
                SetProperty(ref _selectedDepartment, value);
            }
        }

        public void PopulateDepartments()
        {

            // Keeps only Services numbers and one entry per Department, the first one encountered,
            // with groups in order of first appearance. For example, two Billing rows and one
            // Sales row yield [Billing (first row), Sales].
            this.Departments = new ObservableCollection<PhoneNumberDropDownModel>(
            GetHelpContactUtility.GetPhoneNumbers().Where(w => w.Subject == GetHelpPhoneSubjectType.Services).
            GroupBy(e => e.Department).Select(g => g.First()));

            // Defaults the selection to the first department; First throws
            // InvalidOperationException if there are no Services numbers.
            this.SelectedDepartment = Departments.First();
        }

        public IMvxCommand GoBack
        {
            get
            {
                return _goBack ?? (_goBack = new MvxCommand(() =>
                {
                    ChangePresentation(new ClosePresentationHint { CloseType = CloseType.Pop });
                }));
            }
        }

        public IMvxCommand MakeTheCallCommand
        {
            get
            {
                return _makeTheCallCommand ?? (_makeTheCallCommand = new MvxCommand(() =>
                {
                    // Passes the selected department's PhoneNumber to the phone interaction; the
                    // selection comes from PopulateDepartments or from the view binding.
                    PhoneInteraction.MakePhoneCall(SelectedDepartment.PhoneNumber);
                }));
            }
        }
    }
}
