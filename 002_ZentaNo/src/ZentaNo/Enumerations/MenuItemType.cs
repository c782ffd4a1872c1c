/*
 * Menu entry kinds. Unknown is zero, so an unset value reads as Unknown.
 */
namespace ZentaNo.Enumerations
{
    public enum MenuItemType
    {
        Unknown,
        TopUp,
        MyBill,
        Balance,
        Vouchers,
        Coverage,
        Stores,
        Login,
        ViewUsage,
        Wifi,
        Shop,
        GetHelp
    }
}
