/*
 * Lists the four account settings tabs, from personal details to contact details.
 */
namespace ZentaNo.Enumerations
{
    public enum AccountSettingsTab
    {
        PersonalDetails,
        BillingAddress,
        PhysicalAddress,
        ContactDetails
    }
}
