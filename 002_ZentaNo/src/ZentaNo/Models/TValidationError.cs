/*
 * A validation message with two flags, ForceValidate and DoLiveValidation, that are left for the
 * code reading them to act on.
 */
namespace ZentaNo.Models
{
    public class TValidationError
    {
        public string Message { get; set; }
        public bool ForceValidate { get; set; }
        public bool DoLiveValidation { get; set; }
    }
}
