/*
 * Checks that the AutoMapper configuration turns a cases reply, read from JSON by Newtonsoft, into
 * the tracking model, including type changes and fallback values.
 */
using System;
using AutoMapper;
using Newtonsoft.Json;
using Xunit;
using ZentaNo.AutoMapper;
using ZentaNo.Enumerations;
using ZentaNo.Models;
using ZentaNo.Responses;

namespace ZentaNo.Tests
{
    public class MappingTests
    {
        [Fact]
        public void ACasesReplyMapsToTheTrackingModelWithItsStatusDatesAndNotes()
        {
            // The mappings must be configured before Mapper.Map is called.
            AutoMapperConfig.ConfigureMappings();
            var reply = JsonConvert.DeserializeObject<GetCustomerCasesDetailResponse>(@"{ ""resultCode"": 0, ""payload"": {
                ""totalNumberOfRecords"": ""2"",
                ""cases"": [
                    { ""caseReference"": ""C-1"", ""status"": ""In Progress"", ""customerReportedDate"": ""2026-11-30T08:15:00"", ""logNotes"": [""Logged"", ""Technician sent""] },
                    { ""caseReference"": ""C-2"", ""status"": null }
                ] } }");

            var model = Mapper.Map<CustomerCasesDetailModel>(reply.Payload);

            // The string "2" in the reply becomes the number 2.
            Assert.Equal(2, model.TotalNumberOfRecords);
            Assert.Equal("C-1", model.Cases[0].CaseReference);
            // Assert.Same compares by reference, so the text "In Progress" must map to the shared
            // InProgress instance.
            Assert.Same(TrackingItemStatus.InProgress, model.Cases[0].Status);
            Assert.Equal(new DateTime(2026, 11, 30, 8, 15, 0), model.Cases[0].CustomerReportedDate);
            // The notes array is joined into one string using Environment.NewLine.
            Assert.Equal("Logged" + Environment.NewLine + "Technician sent", model.Cases[0].LogNotes);
            // A null status maps to UNKNOWN.
            Assert.Same(TrackingItemStatus.UNKNOWN, model.Cases[1].Status);
        }
    }
}
