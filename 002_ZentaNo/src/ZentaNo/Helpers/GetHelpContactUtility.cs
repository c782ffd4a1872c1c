/*
 * Holds two fixed contact tables for a help screen: email routes keyed by department and subject,
 * and a list of phone numbers for consumer departments. LookupEmailSubjects rebuilds its whole
 * list on every call and returns only the entries whose department matches the argument.
 * GetPhoneNumbers returns its whole list unfiltered. Neither method reads or keeps any shared
 * state, so the results depend only on the argument.
 */
using System.Collections.Generic;
using System.Linq;
using ZentaNo.Enumerations;
using ZentaNo.Models;

namespace ZentaNo.Helpers {
	/// <summary>
	/// It is static and has no fields, so both lookups can be called without any setup or instance.
	/// </summary>
	public static class GetHelpContactUtility {
		/// <summary>
		/// Mobile, Home and Business each get the same eight subjects in the same order. Each of
		/// the other departments gets a single entry whose subject is NotApplicable. A department
		/// with no entries here yields an empty sequence, not null.
		/// </summary>
		public static IEnumerable<EmailAddressModel> LookupEmailSubjects(DepartmentTypes department) {
			// Each call builds a new list with new models, so changes a caller makes to returned
			// items never reach another caller's results.
			var items = new List<EmailAddressModel>();

			// mobile

			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Mobile,
				Subject = GetHelpEmailSubjectType.AccountBillingEnquiry,
				EmailAddress = "mobilesupport@contact.example"
			});

			// Within each of the three main departments, every subject except sales goes to that
			// department's own support address.
			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Mobile,
				Subject = GetHelpEmailSubjectType.Complaints,
				EmailAddress = "mobilesupport@contact.example"
			});

			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Mobile,
				Subject = GetHelpEmailSubjectType.PhoneDeviceEnquiry,
				EmailAddress = "mobilesupport@contact.example"
			});

			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Mobile,
				Subject = GetHelpEmailSubjectType.PressEnquiry,
				EmailAddress = "mobilesupport@contact.example"
			});

			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Mobile,
				Subject = GetHelpEmailSubjectType.ReportFraud,
				EmailAddress = "mobilesupport@contact.example"
			});

			// Sales enquiries go to one shared sales address for Mobile, Home and Business alike,
			// unlike every other subject in these blocks.
			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Mobile,
				Subject = GetHelpEmailSubjectType.SalesEnquiry,
				EmailAddress = "onlinesales@shop.example"
			});

			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Mobile,
				Subject = GetHelpEmailSubjectType.TechnicalEnquiry,
				EmailAddress = "mobilesupport@contact.example"
			});

			// This closes the eight Mobile subjects; the Home and Business blocks below repeat the
			// same subjects in the same order.
			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Mobile,
				Subject = GetHelpEmailSubjectType.WebsiteFeedback,
				EmailAddress = "mobilesupport@contact.example"
			});

			// home

			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Home,
				Subject = GetHelpEmailSubjectType.AccountBillingEnquiry,
				EmailAddress = "homesupport@contact.example"
			});

			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Home,
				Subject = GetHelpEmailSubjectType.Complaints,
				EmailAddress = "homesupport@contact.example"
			});

			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Home,
				Subject = GetHelpEmailSubjectType.PhoneDeviceEnquiry,
				EmailAddress = "homesupport@contact.example"
			});

			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Home,
				Subject = GetHelpEmailSubjectType.PressEnquiry,
				EmailAddress = "homesupport@contact.example"
			});

			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Home,
				Subject = GetHelpEmailSubjectType.ReportFraud,
				EmailAddress = "homesupport@contact.example"
			});

			// Home sales use the same shared address as the Mobile sales entry.
			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Home,
				Subject = GetHelpEmailSubjectType.SalesEnquiry,
				EmailAddress = "onlinesales@shop.example"
			});

			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Home,
				Subject = GetHelpEmailSubjectType.TechnicalEnquiry,
				EmailAddress = "homesupport@contact.example"
			});

			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Home,
				Subject = GetHelpEmailSubjectType.WebsiteFeedback,
				EmailAddress = "homesupport@contact.example"
			});

			// business

			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Business,
				Subject = GetHelpEmailSubjectType.AccountBillingEnquiry,
				EmailAddress = "businesssupport@contact.example"
			});

			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Business,
				Subject = GetHelpEmailSubjectType.Complaints,
				EmailAddress = "businesssupport@contact.example"
			});

			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Business,
				Subject = GetHelpEmailSubjectType.PhoneDeviceEnquiry,
				EmailAddress = "businesssupport@contact.example"
			});

			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Business,
				Subject = GetHelpEmailSubjectType.PressEnquiry,
				EmailAddress = "businesssupport@contact.example"
			});

			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Business,
				Subject = GetHelpEmailSubjectType.ReportFraud,
				EmailAddress = "businesssupport@contact.example"
			});

			// Business sales use the same shared address as the other two sales entries.
			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Business,
				Subject = GetHelpEmailSubjectType.SalesEnquiry,
				EmailAddress = "onlinesales@shop.example"
			});

			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Business,
				Subject = GetHelpEmailSubjectType.TechnicalEnquiry,
				EmailAddress = "businesssupport@contact.example"
			});

			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Business,
				Subject = GetHelpEmailSubjectType.WebsiteFeedback,
				EmailAddress = "businesssupport@contact.example"
			});

			// From here on each department has exactly one NotApplicable entry, so a lookup for
			// any of these departments returns a single item.
			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.InvestorRelations,
				Subject = GetHelpEmailSubjectType.NotApplicable,
				EmailAddress = "investors@contact.example"
			});

			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Wholesale,
				Subject = GetHelpEmailSubjectType.NotApplicable,
				EmailAddress = "wholesale@contact.example"
			});

			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.Foundation,
				Subject = GetHelpEmailSubjectType.NotApplicable,
				EmailAddress = "foundation@contact.example"
			});

			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.GovernmentServices,
				Subject = GetHelpEmailSubjectType.NotApplicable,
				EmailAddress = "government@contact.example"
			});

			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.CentreForLearning,
				Subject = GetHelpEmailSubjectType.NotApplicable,
				EmailAddress = "learning@contact.example"
			});

			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.MediaEnquiries,
				Subject = GetHelpEmailSubjectType.NotApplicable,
				EmailAddress = "media@contact.example"
			});

			items.Add(new EmailAddressModel {
				Department = DepartmentTypes.BigBusiness,
				Subject = GetHelpEmailSubjectType.NotApplicable,
				EmailAddress = "enterprise@contact.example"
			});

			// Where is deferred, so the filter runs only when the caller enumerates the result,
			// against this call's own list. Matches keep their insertion order, so Mobile returns
			// eight items, starting with AccountBillingEnquiry and ending with WebsiteFeedback.
			return items.Where(e => e.Department == department);
		}

		/// <summary>
		/// Returns all five entries in Id order, with no filtering by department or subject.
		/// </summary>
		public static IEnumerable<PhoneNumberDropDownModel> GetPhoneNumbers() {
			var items = new List<PhoneNumberDropDownModel>();

			// Ids run from 1 to 5 and are unique. Mobile has only a Services number, while Home
			// and Business each have both a Sales and a Services number.
			items.Add(new PhoneNumberDropDownModel {
				Id = 1,
				Department = ConsumerFacingDepartmentTypes.Mobile,
				Subject = GetHelpPhoneSubjectType.Services,
				PhoneNumber = "081000"
			});

			// Home Sales and Business Sales share the same number, so PhoneNumber is not unique;
			// Id tells the entries apart.
			items.Add(new PhoneNumberDropDownModel {
				Id = 2,
				Department = ConsumerFacingDepartmentTypes.Home,
				Subject = GetHelpPhoneSubjectType.Sales,
				PhoneNumber = "10001"
			});

			items.Add(new PhoneNumberDropDownModel {
				Id = 3,
				Department = ConsumerFacingDepartmentTypes.Home,
				Subject = GetHelpPhoneSubjectType.Services,
				PhoneNumber = "10002"
			});

			items.Add(new PhoneNumberDropDownModel {
				Id = 4,
				Department = ConsumerFacingDepartmentTypes.Business,
				Subject = GetHelpPhoneSubjectType.Sales,
				PhoneNumber = "10001"
			});

			items.Add(new PhoneNumberDropDownModel {
				Id = 5,
				Department = ConsumerFacingDepartmentTypes.Business,
				Subject = GetHelpPhoneSubjectType.Services,
				PhoneNumber = "10003"
			});

			// The list returned is new on each call, so callers may change it without affecting
			// later calls.
			return items;
		}
	}
}
