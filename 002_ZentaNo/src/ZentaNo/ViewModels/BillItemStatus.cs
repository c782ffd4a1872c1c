/*
 * Three bill item states, each carrying an uppercase label in a FriendlyName attribute.
 */
using ZentaNo.Helpers;

namespace ZentaNo.ViewModels
{
    public enum BillItemStatus {
        [FriendlyName ("TOTAL DUE")]
        Due,
        [FriendlyName ("SETTLED")]
		Settled,
        [FriendlyName ("UNKNOWN")]
		Unknown		
    }
}
