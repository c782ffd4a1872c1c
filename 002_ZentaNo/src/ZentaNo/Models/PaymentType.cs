/*
 * Lists two payment methods; CreditCard is 0 and so is the default value.
 */
namespace ZentaNo.Models
{
	public enum PaymentType
	{
		CreditCard,
		PrirodexAccount
	}
}
