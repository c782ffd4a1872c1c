/*
 * Read-only device facts: screen height, width and scale as integers, the app version, device
 * identity and OS strings, plus camera, simulator and mobile flags. None of these can be set.
 */
namespace ZentaNo.Interfaces
{
    public interface IDeviceInfoService
    {
        int ScreenHeight { get; }
        int ScreenWidth { get; }
        int Scale { get; }

        string AppVersion { get; }
        string DeviceId { get; }
        string Manufacturer { get; }
        string Model { get; }
        string OperatingSystem { get; }
        string OperatingSystemShort { get; }
        string OperatingSystemVersion { get; }
        bool IsFrontCameraAvailable { get; }
        bool IsRearCameraAvailable { get; }
        bool IsSimulator { get; }
        bool IsMobile { get; }
    }
}
