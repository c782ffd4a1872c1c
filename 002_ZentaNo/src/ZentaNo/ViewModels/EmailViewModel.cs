/*
 * Drives an email-help form: the user picks a department, then a subject from that department's
 * list, writes a message, and sends it through the injected email interaction. Departments are
 * built once from the DepartmentTypes enum. Choosing a different department rebuilds Subjects and
 * clears the chosen subject. Sending first validates both selections, then maps the subject title
 * back to a lookup entry to get the recipient address.
 */
using ZentaNo.Enumerations;
using ZentaNo.Helpers;
using MvvmCross.Core.ViewModels;
using MvvmValidation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using ZentaNo.Models;
using ZentaNo.Interfaces;
using System.Runtime.CompilerServices;

namespace ZentaNo.ViewModels
{
    public class EmailViewModel : BaseCommunityViewModel
    {
        private ObservableCollection<DropDownItem> _departments; 
        private DropDownItem _selectedDepartmentType;
        private ObservableCollection<DropDownItem> _subjects;
        private DropDownItem _selectedSubject;
        private string _messageBody;
        private IMvxCommand _sendMessageCommand;
        private IMvxCommand _goBack;

        public override string GoogleAnalyticsTitle
        {
            get { return "Email Us | Get Help"; }
        }

        protected IEmailInteraction EmailInteraction { get; }

        public EmailViewModel(IEmailInteraction emailInteraction)
        {
            Title = "Email Us";
            EmailInteraction = emailInteraction;
        }

        public ObservableCollection<DropDownItem> Departments  {
            get
            {
                // Builds the list on the first read and caches it, so later reads return the same
                // collection instance.
                return _departments ?? (_departments = new ObservableCollection<DropDownItem>(GetDepartments()));
            }
        }

        public DropDownItem SelectedDepartmentType
        {
            get {
                return _selectedDepartmentType;
            }
            set
            {
                // SetProperty returns true only when the value actually changes, so re-selecting
                // the same department keeps the current subject list and selection.
                if (SetProperty(ref _selectedDepartmentType, value))
                {
                    Subjects = SubjectsByDepartment();
                    // Cleared because the previous subject came from the old department's list.
                    SelectedSubject = null;
                }
            }
        }

        public ObservableCollection<DropDownItem> Subjects
        {
            get { return _subjects; }
            set {
                SetProperty(ref _subjects, value);
            }
        }

        public DropDownItem SelectedSubject
        {
            get {
                return _selectedSubject;
            }
            set
            {
                SetProperty(ref _selectedSubject, value);
            }
        }

        public string MessageBody
        {
            get { return _messageBody; }
            set { SetProperty(ref _messageBody, value); }
        }

        public IMvxCommand SendMessageCommand
        {
            get
            {
                return _sendMessageCommand ?? (_sendMessageCommand = new MvxCommand(() =>
                {
                    // Nothing is sent when validation fails.
                    if (this.Validate())
                    {
                        // Subject Ids are only list positions, so the lookup entry is found by
                        // comparing each entry's subject text with the selected title.
                        // FirstOrDefault takes the first matching entry.
                        var email = GetHelpContactUtility.LookupEmailSubjects((DepartmentTypes)SelectedDepartmentType.Id).Where(e => e.Subject.ToString() == SelectedSubject.Title).FirstOrDefault();
                        EmailInteraction.SendEmail(email.EmailAddress, SelectedSubject.Title, MessageBody);
                    }
                }));
            }
        }

        public IMvxCommand GoBack
        {
            get
            {
                return _goBack ?? (_goBack = new MvxCommand(() =>
                {
                    // Closes this view by asking the presenter to pop it from navigation.
                    ChangePresentation(new ClosePresentationHint { CloseType = CloseType.Pop });
                }));
            }
        }

        private IEnumerable<DropDownItem> GetDepartments()
        {
            List<DropDownItem> items = new List<DropDownItem>();
            // Each enum value's underlying number becomes the item Id, which SubjectsByDepartment
            // and SendMessageCommand cast back to DepartmentTypes.
            foreach (var pos in Enum.GetValues(typeof(DepartmentTypes)))
            {
                items.Add(new DropDownItem
                {
                    Id = (int)pos,
                    Title = EnumHelper<DepartmentTypes>.GetDescription((DepartmentTypes)pos)
                });
            }
            return items;
        }

        private ObservableCollection<DropDownItem> SubjectsByDepartment()
        {
            var subjects = new ObservableCollection<EmailAddressModel>(GetHelpContactUtility.LookupEmailSubjects((DepartmentTypes)SelectedDepartmentType.Id));
            var dropDownItems = new ObservableCollection<DropDownItem>();
            foreach(var subject in subjects)
            {
                // The Id is taken from the count before each add, so subjects are numbered 0, 1, 2
                // in lookup order.
                dropDownItems.Add(new DropDownItem { Id = dropDownItems.Count, Title = subject.Subject.ToString() });
            }
            return dropDownItems;
        }



        protected override void ConfigureValidation()
        {
            // A department passes only when one is selected and its Id is not
            // DropDownItem.DEFAULT_VALUE_ID.
            Validator.AddRule(() => SelectedDepartmentType, () => RuleResult.Assert(SelectedDepartmentType != null && SelectedDepartmentType.Id != DropDownItem.DEFAULT_VALUE_ID, "A department must be selected"));
            // The subject rule has the same form, so both selections must be real items before a
            // message can be sent.
            Validator.AddRule(() => SelectedSubject, () => RuleResult.Assert(SelectedSubject != null && SelectedSubject.Id != DropDownItem.DEFAULT_VALUE_ID, "A subject must be selected"));
        }
    }
}
