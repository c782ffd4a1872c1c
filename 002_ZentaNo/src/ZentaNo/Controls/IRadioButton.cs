/*
 * An interface without members, so implementing it changes nothing in a type.
 */
namespace ZentaNo.Controls
{
    public interface IRadioButton
    {
    }
}
