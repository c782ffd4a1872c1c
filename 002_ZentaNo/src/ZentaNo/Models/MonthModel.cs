/*
 * Wraps a month string; ToString returns it, so list controls show it directly.
 */
namespace ZentaNo.Models
{
    public class MonthModel
    {
        public string Month
        {
            get;
            set;
        }

        public override string ToString()
        {
            return Month;
        }
    }
}
