/*
 * A bindable menu entry holding a display title, a raw Value, an image URL with its loaded bitmap,
 * and a MenuItemType derived from the Value.
 */
using Splat;
using ZentaNo.Enumerations;
using ZentaNo.Extensions;

namespace ZentaNo.ViewModels
{
    public class MenuItemViewModel : BaseViewModel
    {
        public override string GoogleAnalyticsTitle => "Menu Item";

        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        private string _value;
        public string Value
        {
            get { return _value; }
            set
            {
                // MenuItemType is recomputed from Value only when the setter actually changes it.
                // Assigning the same string again leaves MenuItemType as it was.
                if (SetProperty(ref _value, value))
                {
                    this.MenuItemType = this.Value.ToMenuItemType();
                }
            }
        }

        private MenuItemType _menuItemType;
        public MenuItemType MenuItemType
        {
            get { return _menuItemType; }
            set { SetProperty(ref _menuItemType, value); }
        }

        private string _imageUrl;

        public string ImageUrl
        {
            get { return _imageUrl; }
            set { SetProperty(ref _imageUrl, value); }
        }

        private IBitmap _image;

        public IBitmap Image
        {
            get { return _image; }
            set { SetProperty(ref _image, value); }
        }
    }
}
