/*
 * Reads a reply whose payload field holds the list of menu items.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ZentaNo.Responses
{
    public class GetMenuItemsResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public List<MenuItem> MenuItems { get; set; }
    }
}
