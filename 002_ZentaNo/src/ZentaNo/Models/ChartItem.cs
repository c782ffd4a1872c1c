/*
 * Title and description pair for one chart entry.
 */
namespace ZentaNo.Models
{
    public class ChartItem
    {
        public string Title { get; set; }

        public string Description { get; set; }
    }
}
