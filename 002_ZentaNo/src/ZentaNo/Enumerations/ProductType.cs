/*
 * Product kinds. Broadband shares ISP's value of four, and Prirodex shares FixedLine's value of
 * two.
 */
namespace ZentaNo.Enumerations
{
    public enum ProductType
    {
        Unknown,
        Mobile,
        FixedLine,
        FixedLineLookALike,
        ISP,
        Broadband = ISP,
        Prirodex = FixedLine
    }
}
