/*
 * A bindable command centre menu item with a name, description, column, image name and selection
 * flag. Setting Value also derives CommandCentreMenuItemType from it through the
 * ToCommandCentreMenuItemType extension, so both stay in step. Every property raises change
 * notification through SetProperty.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;

namespace ZentaNo.Models
{
    public class CommandCentreMenuItemViewModel : MvxViewModel
    {
        private string _itemName;

        public string ItemName
        {
            get { return _itemName; }
            set { SetProperty(ref _itemName, value); }
        }

        private string _description;

        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value); }
        }

        private int _columnNumber;

        public int ColumnNumber
        {
            get { return _columnNumber; }
            set { SetProperty(ref _columnNumber, value); }
        }

        private string _value;

        public string Value
        {
            get { return _value; }
            set
            {
                // SetProperty returns true only when the value changed. Assigning the same string
                // again therefore leaves CommandCentreMenuItemType as it is, even if it was set
                // directly in between.
                if (SetProperty(ref _value, value))
                {
                    CommandCentreMenuItemType = _value.ToCommandCentreMenuItemType();
                }
            }
        }

        private string _imageName;

        public string ImageName
        {
            get { return _imageName; }
            set { SetProperty(ref _imageName, value); }
        }

        private CommandCentreMenuItemType _commandCentreMenuItemType;

        public CommandCentreMenuItemType CommandCentreMenuItemType
        {
            get { return _commandCentreMenuItemType; }
            set { SetProperty(ref _commandCentreMenuItemType, value); }
        }

        private bool _isSelected;

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }
    }
}
