/*
 * An empty class with no members, so it carries no data.
 */
namespace ZentaNo.Responses
{
    public class ResponseIAM
    {
    }
}
