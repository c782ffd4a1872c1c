/*
 * Internal request holding only the search phrase for an account lookup.
 */
namespace ZentaNo.Requests
{
    class FindAccountRequest
    {
        public string SearchPhrase { get; set; }
    }
}
