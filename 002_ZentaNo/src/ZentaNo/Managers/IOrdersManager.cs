/*
 * Order and case lookups. Case details come by ID number or by msisdn, each with optional nullable
 * start and end dates that default to null. Order details return the nested CustomerOrderPayload.
 */
using System;
using System.Threading.Tasks;
using ZentaNo.Responses;
using ZentaNo.Models;
using ZentaNo.ViewModels;

namespace ZentaNo.Managers
{
    public interface IOrdersManager
    {
        Task<GetCustomerOrdersDetailResponse.CustomerOrderPayload> GetCustomerOrdersDetailsAsync(string idNumber, string viewName);

        Task<CustomerCasesDetailModel> GetCustomerCasesDetailFromIdAsync(string IDNumber, string viewName, DateTime? startDate = null, DateTime? endDate = null);

        Task<CustomerCasesDetailModel> GetCustomerCasesDetailFromMsisdnAsync(string msisdn, string viewName, DateTime? startDate = null, DateTime? endDate = null);
    }
}
