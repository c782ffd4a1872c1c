/*
 * Holds a device's make and model as two strings.
 */
namespace ZentaNo.Models
{
    public class DeviceInfo
    {
        public string Model { get; set; }
        public string Make { get; set; }
    }
}
