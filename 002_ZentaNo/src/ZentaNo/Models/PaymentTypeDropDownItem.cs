/*
 * Drop-down entry that carries a PaymentType value alongside DropDownItem's own members.
 */
namespace ZentaNo.Models
{
    public class PaymentTypeDropDownItem:DropDownItem
    {
        public PaymentType PaymentType { get; set; }
    }
}
