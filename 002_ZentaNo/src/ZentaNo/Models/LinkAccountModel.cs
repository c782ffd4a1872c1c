/*
 * Wraps a single Result string, with no other state or behaviour.
 */
namespace ZentaNo.Models
{
    public class LinkAccountModel
    {
        public string Result { get; set; }
    }
}
