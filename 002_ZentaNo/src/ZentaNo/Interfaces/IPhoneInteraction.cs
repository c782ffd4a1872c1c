/*
 * Places a phone call to a number given as a string.
 */
namespace ZentaNo.Interfaces
{
    public interface IPhoneInteraction
    {
        void MakePhoneCall(string number);
    }
}
