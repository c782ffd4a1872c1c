/*
 * Wraps a dispute nature string; ToString returns it for display.
 */
namespace ZentaNo.Models
{
    public class DisputeNatureModel
    {
        public string DisputeNature { get; set; }

        public override string ToString()
        {
            return DisputeNature;
        }
    }
}
