/*
 * Names the tab bar items and defines horizontal and vertical orientation. TabBarItemName values
 * are numbered from zero in declaration order, so Help is 0 and Dashboard is 21.
 */
namespace ZentaNo
{
    public enum TabBarItemName { Help, Track, ONNETTrack, SlideOutMenu, Login, Products, ONNETProducts, Bill, ONNETBill, Profile, Inbox, AccountTotal, AccountSettings, CurrentBill, PaymentHistory, TrackingItem, DisputeBill, Deregister, DeviceDetails, Upgrade, ChangePassword, Dashboard };
    
    public enum OrientationType { Horizontal, Vertical };
}
