/*
 * Holds one Get Help menu entry: its text, icon, a new-badge flag and an optional nested list,
 * each raising change notification through SetProperty.
 */
using System.Collections.ObjectModel;
using MvvmCross.Core.ViewModels;

namespace ZentaNo.ViewModels
{
public class GetHelpItemViewModel : MvxViewModel
{
private ObservableCollection<GetHelpItemViewModel> _menuItems;
public ObservableCollection<GetHelpItemViewModel> MenuItems {
get { return _menuItems; }
set { SetProperty (ref _menuItems, value); }
}

private string _title;
public string Title 
{ 
	get{return _title;}
	set{SetProperty (ref _title, value);}
}

private string _imageName;
public string ImageName
{
	get{return _imageName;}set {SetProperty (ref _imageName, value);}
}
private bool _new;
public bool New
{
	get{return _new;}set{SetProperty (ref _new, value);}
}
/// <summary>
/// A plain field with no change notification. When it is null, tapping the entry opens the detail
/// view instead.
/// </summary>
public System.Windows.Input.ICommand Command;
}
}
