/*
 * Builds the body for creating a case from a CaseType. The constructor picks a three-level
 * reference id, a status and a title. ContactId, Source and LogNote are left for the caller to set
 * afterwards. Only the two blacklist types use the level-3 argument; every other listed type fixes
 * its own level-3 id and ignores the argument. Every listed type sets Status to "Active". A
 * CaseType value with no case throws ArgumentOutOfRangeException, so the constructor never returns
 * a partly filled request.
 */
using System;
using ZentaNo.Enumerations;

namespace ZentaNo.Requests
{
    public class CreateCaseRequest
    {
        /// <summary>
        /// Pass a level-3 id only for BlacklistHandset or BlacklistSIM; for every other type it may
        /// be null, since it is never read. Example: (BillingDispute, "x") gives Generic_Case /
        /// Request / BillingDispute, and "x" is dropped.
        /// </summary>
        public CreateCaseRequest(CaseType type, string caseTypeLevel3RefId)
        {
            // Each case sets all four fields it owns before its break, so a new type needs a
            // complete case here; a type left out goes to the default throw.
            switch (type)
            {
                // The blacklist pair shares level 1 and differs only in level 2 (HBL or SBL) and
                // title; a null argument leaves CaseTypeLevel3RefId null.
                case CaseType.BlacklistHandset:
                    CaseTypeLevel1RefId = "E-Self-Service Request";
                    CaseTypeLevel2RefId = "HBL";
                    CaseTypeLevel3RefId = caseTypeLevel3RefId;
                    Status = "Active";
                    CaseTitle = "New Blacklist Handset Case";
                    break;
                case CaseType.BlacklistSIM:
                    CaseTypeLevel1RefId = "E-Self-Service Request";
                    CaseTypeLevel2RefId = "SBL";
                    CaseTypeLevel3RefId = caseTypeLevel3RefId;
                    Status = "Active";
                    CaseTitle = "New Blacklist SIM Case";
                    break;
                // From here on, every case uses Generic_Case and Request for levels 1 and 2, with
                // a fixed level-3 id that is usually the enum member's own name.
                case CaseType.BillingDispute:
                    CaseTypeLevel1RefId = "Generic_Case";
                    CaseTypeLevel2RefId = "Request";
                    CaseTypeLevel3RefId = "BillingDispute";
                    Status = "Active";
                    CaseTitle = "Lodge a billing dispute";
                    break;
                case CaseType.SIMSwap:
                    CaseTypeLevel1RefId = "Generic_Case";
                    CaseTypeLevel2RefId = "Request";
                    CaseTypeLevel3RefId = "SIMSwap";
                    Status = "Active";
                    CaseTitle = "SIM swap request";
                    break;
                // ContractUpgrade sends the level-3 id ContractRenewal, the same as the
                // ContractRenewal case below, so only CaseTitle tells the two requests apart.
                case CaseType.ContractUpgrade:
                    CaseTypeLevel1RefId = "Generic_Case";
                    CaseTypeLevel2RefId = "Request";
                    CaseTypeLevel3RefId = "ContractRenewal";
                    Status = "Active";
                    CaseTitle = "Upgrade contract request";
                    break;
                case CaseType.InternationalRoamingActivate:
                    CaseTypeLevel1RefId = "Generic_Case";
                    CaseTypeLevel2RefId = "Request";
                    CaseTypeLevel3RefId = "InternationalRoamingActivate";
                    Status = "Active";
                    CaseTitle = "Activate International Roaming";
                    break;
                case CaseType.InternationalRoamingDeactivate:
                    CaseTypeLevel1RefId = "Generic_Case";
                    CaseTypeLevel2RefId = "Request";
                    CaseTypeLevel3RefId = "InternationalRoamingDeactivate";
                    Status = "Active";
                    CaseTitle = "De-active International Roaming";
                    break;
                case CaseType.ContractRenewal:
                    CaseTypeLevel1RefId = "Generic_Case";
                    CaseTypeLevel2RefId = "Request";
                    CaseTypeLevel3RefId = "ContractRenewal";
                    Status = "Active";
                    CaseTitle = "Contract renewal request";
                    break;
                case CaseType.CancelService:
                    CaseTypeLevel1RefId = "Generic_Case";
                    CaseTypeLevel2RefId = "Request";
                    CaseTypeLevel3RefId = "CancelService";
                    Status = "Active";
                    CaseTitle = "Cancellation of service request";
                    break;
                case CaseType.EscalateCase:
                    CaseTypeLevel1RefId = "Generic_Case";
                    CaseTypeLevel2RefId = "Request";
                    CaseTypeLevel3RefId = "EscalateCase";
                    Status = "Active";
                    CaseTitle = "Escalate a customer problem";
                    break;
                case CaseType.LinkCRMContact:
                    CaseTypeLevel1RefId = "Generic_Case";
                    CaseTypeLevel2RefId = "Request";
                    CaseTypeLevel3RefId = "LinkCRMContact";
                    Status = "Active";
                    CaseTitle = "Link a contact to a customer";
                    break;
                case CaseType.UnlinkCRMContact:
                    CaseTypeLevel1RefId = "Generic_Case";
                    CaseTypeLevel2RefId = "Request";
                    CaseTypeLevel3RefId = "UnlinkCRMContact";
                    Status = "Active";
                    CaseTitle = "Un-link a contact from a customer";
                    break;
                case CaseType.UpdateCRMContactDetails:
                    CaseTypeLevel1RefId = "Generic_Case";
                    CaseTypeLevel2RefId = "Request";
                    CaseTypeLevel3RefId = "UpdateCRMContactDetails";
                    Status = "Active";
                    CaseTitle = "Request to update contact details";
                    break;
                case CaseType.UpdateCRMCustomerDetails:
                    CaseTypeLevel1RefId = "Generic_Case";
                    CaseTypeLevel2RefId = "Request";
                    CaseTypeLevel3RefId = "UpdateCRMCustomerDetails";
                    Status = "Active";
                    CaseTitle = "Request to update customer details";
                    break;
                case CaseType.CreateLead:
                    CaseTypeLevel1RefId = "Generic_Case";
                    CaseTypeLevel2RefId = "Request";
                    CaseTypeLevel3RefId = "CreateLead";
                    Status = "Active";
                    CaseTitle = "Create a lead for a customer";
                    break;
                case CaseType.CreateOpportunity:
                    CaseTypeLevel1RefId = "Generic_Case";
                    CaseTypeLevel2RefId = "Request";
                    CaseTypeLevel3RefId = "CreateOpportunity";
                    Status = "Active";
                    CaseTitle = "Create an opportunity for a customer";
                    break;
                case CaseType.QueryOrder:
                    CaseTypeLevel1RefId = "Generic_Case";
                    CaseTypeLevel2RefId = "Request";
                    CaseTypeLevel3RefId = "QueryOrder";
                    Status = "Active";
                    CaseTitle = "Query on an existing order";
                    break;
                case CaseType.AddVas:
                    CaseTypeLevel1RefId = "Generic_Case";
                    CaseTypeLevel2RefId = "Request";
                    CaseTypeLevel3RefId = "AddVas";
                    Status = "Active";
                    CaseTitle = "Request to enable or add a VAS";
                    break;
                case CaseType.RemoveVas:
                    CaseTypeLevel1RefId = "Generic_Case";
                    CaseTypeLevel2RefId = "Request";
                    CaseTypeLevel3RefId = "RemoveVas";
                    Status = "Active";
                    CaseTitle = "Request to disable or remove a VAS";
                    break;
                case CaseType.MoveLine:
                    CaseTypeLevel1RefId = "Generic_Case";
                    CaseTypeLevel2RefId = "Request";
                    CaseTypeLevel3RefId = "MoveLine";
                    Status = "Active";
                    CaseTitle = "Request to move an existing line";
                    break;
                case CaseType.CancelAppointment:
                    CaseTypeLevel1RefId = "Generic_Case";
                    CaseTypeLevel2RefId = "Request";
                    CaseTypeLevel3RefId = "CancelAppointment";
                    Status = "Active";
                    CaseTitle = "Request to cancel an appointment";
                    break;
                default:
                    // Reached for any value without a case, including an int cast to CaseType; the
                    // message embeds the value, and an undefined number prints as the number
                    // itself.
                    throw new ArgumentOutOfRangeException("type", string.Format("No matching Case type [{0}]", type));
            }
        }

        /// <summary>
        /// The constructor never sets ContactId, so it stays null until the caller assigns it.
        /// </summary>
        public string ContactId { get; set; }
        /// <summary>
        /// The constructor sets levels 1 to 3 together, but the public setters still let a caller
        /// overwrite any of them afterwards.
        /// </summary>
        public string CaseTypeLevel1RefId { get; set; }
        public string CaseTypeLevel2RefId { get; set; }
        public string CaseTypeLevel3RefId { get; set; }
        /// <summary>
        /// After construction Status is always "Active", whatever the type.
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Like ContactId, Source and LogNote get no value from the constructor.
        /// </summary>
        public string Source { get; set; }
        public string CaseTitle { get; set; }
        public string LogNote { get; set; }
    }
}
