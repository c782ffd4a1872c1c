/*
 * Two MvvmCross view models that declare only empty parameterless constructors and add no
 * properties, commands or lifecycle overrides to MvxViewModel, so any view bound to them gets only
 * the base behaviour.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;
using ZentaNo.Enumerations;
using ZentaNo.Interfaces;
using ZentaNo.Managers;
using ZentaNo.Models;
using ZentaNo.Navigation;
using ZentaNo.Responses;
using ZentaNo.Services;
using ZentaNo.Utils;
using ZentaNo.ViewModels;

namespace ZentaNo.ViewModels
{
    public class GenericContainerTwoPanelViewModel : MvxViewModel
    {
       
        public GenericContainerTwoPanelViewModel()
        {
     
        }
    }

    public class GenericContainerAlternativeViewModel : MvxViewModel
    {

        public GenericContainerAlternativeViewModel()
        {

        }
    }
}
