/*
 * Maps a caret-prefixed main-menu key to MenuItemType after ToLowerInvariant, so "^TopUp" and
 * "^topup" both give TopUp. Unlisted keys give Unknown.
 */
using System;

namespace ZentaNo.Enumerations
{
    public static class ValidationResultExtension
	{
		public static MenuItemType ToMenuItemType (this string menuItemTypeString)
		{
			// A null string throws here, because ToLowerInvariant is called on it before the
			// switch is reached.
			switch (menuItemTypeString.ToLowerInvariant())
			{
				case ("^topup"):
					return MenuItemType.TopUp;

				case ("^mybill"):
					return MenuItemType.MyBill;

				case ("^balance"):
					return MenuItemType.Balance;

				case ("^vouchers"):
					return MenuItemType.Vouchers;

				case ("^coverage"):
					return MenuItemType.Coverage;

				case ("^login"):
					return MenuItemType.Login;

				case ("^viewusage"):
					return MenuItemType.ViewUsage;

				case ("^stores"):
					return MenuItemType.Stores;

				case ("^shop"):
					return MenuItemType.Shop;

				case ("^gethelp"):
					return MenuItemType.GetHelp;

				default:
					return MenuItemType.Unknown;
			}
		}
	}
}
