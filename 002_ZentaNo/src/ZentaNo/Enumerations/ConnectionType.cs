/*
 * Five connection kinds from Cellular to Other. Cellular is zero, so it is the default value.
 */
namespace ZentaNo.Enumerations
{
    public enum ConnectionType
    {
        Cellular,
        WiFi,
        Desktop,
        Wimax,
        Other
    }
}
