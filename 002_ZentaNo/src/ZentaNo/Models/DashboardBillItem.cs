/*
 * Title and amount pair for a dashboard bill line. The constructor requires both values, and both
 * stay settable afterwards.
 */
namespace ZentaNo.Models
{
    public class DashboardBillItem
    {
        public DashboardBillItem(string title, double amount)
        {
            this.Title = title;
            this.Amount = amount;
        }

        public string Title { get; set; }

        public double Amount { get; set; }
    }
}
