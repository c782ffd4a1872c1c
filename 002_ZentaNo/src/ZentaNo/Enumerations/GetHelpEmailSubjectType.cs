/*
 * Email subject choices, each tagged with a FriendlyName label that holds the subject text, such
 * as "Account / Billing Enquiry". NotApplicable is zero, so an unset value of this type defaults
 * to it, with the label "N/A".
 */
using ZentaNo.Helpers;

namespace ZentaNo.Enumerations
{
    public enum GetHelpEmailSubjectType
    {
        [FriendlyName("N/A")]
        NotApplicable,
        
        [FriendlyName("Account / Billing Enquiry")]
        AccountBillingEnquiry,

        [FriendlyName("Complaints")]
        Complaints,

        [FriendlyName("Phone & Device Enquiry")]
        PhoneDeviceEnquiry,

        [FriendlyName("Press Enquiry")]
        PressEnquiry,

        [FriendlyName("Report Fraud")]
        ReportFraud, 

        [FriendlyName("Sales Enquiry")]
        SalesEnquiry, 

        [FriendlyName("Technical Enquiry")]
        TechnicalEnquiry, 

        [FriendlyName("Website Feedback")]
        WebsiteFeedback

    }
}
