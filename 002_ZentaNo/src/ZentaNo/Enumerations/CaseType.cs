/*
 * Enumerates case kinds, covering handset and SIM blacklisting, billing, contract and roaming
 * changes, CRM updates, leads, VAS and faults.
 */
namespace ZentaNo.Enumerations
{
    public enum CaseType
    {
        /// <summary>
        /// BlacklistHandset is zero, so an unset CaseType reads as this kind.
        /// </summary>
        BlacklistHandset,
        BlacklistSIM,
        BillingDispute,
        SIMSwap,
        ContractUpgrade,
        InternationalRoamingActivate,
        InternationalRoamingDeactivate,
        ContractRenewal,
        CancelService,
        EscalateCase,
        LinkCRMContact,
        UnlinkCRMContact,
        UpdateCRMContactDetails,
        UpdateCRMCustomerDetails,
        CreateLead,
        CreateOpportunity,
        QueryOrder,
        AddVas,
        RemoveVas,
        MoveLine,
        CancelAppointment,
        Fault
    }
}
