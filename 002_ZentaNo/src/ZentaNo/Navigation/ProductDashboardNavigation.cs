/*
 * Adds mobile and home product counts; the base constructor still supplies the default column,
 * type and bundles.
 */
namespace ZentaNo.Navigation
{
    public class ProductDashboardNavigation : ProductBaseNavigation
    {
        public int MobileProductsCount { get; set; }

        public int HomeProductsCount { get; set; }


        public ProductDashboardNavigation()
        {
            
        }
    }
}
