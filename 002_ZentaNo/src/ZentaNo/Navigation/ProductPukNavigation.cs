/*
 * Adds a PUK number to the base product navigation fields.
 */
using ZentaNo.Enumerations;

namespace ZentaNo.Navigation
{
    public class ProductPukNavigation : ProductBaseNavigation
    {
        public string PukNumber { get; set; }

        public ProductPukNavigation()
        {
            
        }
    }
}
