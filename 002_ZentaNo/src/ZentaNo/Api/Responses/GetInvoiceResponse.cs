/*
 * Maps invoice JSON: payload, then a list of Invoice entries, each with one DocumentHeader.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetInvoiceResponse : BaseResponse
    {
        [JsonProperty("payload")] public GetInvoiceResponsePayload Payload { get; set; }

        public class DocumentHeader
        {
            /// <summary>
            /// These properties have no JsonProperty attribute, so Newtonsoft matches keys by name,
            /// ignoring case; renaming them changes which JSON key they bind to.
            /// </summary>
            public string documentID { get; set; }
            public DateTime billDate { get; set; }
            public DateTime startPeriod { get; set; }
        }

        public class Invoice
        {
            public DocumentHeader DocumentHeader { get; set; }
        }

        public class GetInvoiceResponsePayload
        {
            public List<Invoice> Invoices { get; set; }
        }
    }
}
