/*
 * Reply whose payload is a bare string that is read straight into CaseId.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class CreateCaseResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public string CaseId
        {
            get;
            set;
        }
    }
}
