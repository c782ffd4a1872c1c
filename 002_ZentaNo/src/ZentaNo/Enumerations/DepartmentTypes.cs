/*
 * Ten department kinds, each tagged with a FriendlyName display label, some containing spaces such
 * as "Investor Relations". The first three names and their order match
 * ConsumerFacingDepartmentTypes, so Mobile, Home and Business hold 0, 1 and 2 in both enums.
 */
using ZentaNo.Helpers;

namespace ZentaNo.Enumerations
{
    public enum DepartmentTypes
    {
        [FriendlyName("Mobile")]
        Mobile,
        [FriendlyName("Home")]
        Home,
        [FriendlyName("Business")]
        Business,
        [FriendlyName("Investor Relations")]
        InvestorRelations,
        [FriendlyName("Wholesale")]
        Wholesale,
        [FriendlyName("Foundation")]
        Foundation,
        [FriendlyName("Government Services")]
        GovernmentServices,
        [FriendlyName("Centre for Learning")]
        CentreForLearning,
        [FriendlyName("Media Enquiries")]
        MediaEnquiries,
        [FriendlyName("Big Business")]
        BigBusiness
    }
}
