/*
 * Deserializes a list of menu items from the payload key of a BaseResponse-derived reply, each
 * item giving a name, a column number and a value string.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class CommandCentreMenuItemsResponse : BaseResponse
    {
        [JsonProperty("payload")]
        public System.Collections.Generic.List<CommandCentreMenuItem> MenuItems
        {
            get;
            set;
        }

        public class CommandCentreMenuItem
        {
            [JsonProperty("itemName")]
            public string ItemName
            {
                get;
                set;
            }

            /// <summary>
            /// Column numbers are kept exactly as sent; nothing here sorts or bounds them, so
            /// layout code must cope with gaps or repeats.
            /// </summary>
            [JsonProperty("columnNumber")]
            public int ColumnNumber
            {
                get;
                set;
            }

            [JsonProperty("value")]
            public string Value
            {
                get;
                set;
            }

        }
    }
}
