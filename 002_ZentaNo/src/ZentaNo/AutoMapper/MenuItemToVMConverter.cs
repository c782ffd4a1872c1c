/*
 * Converts a MenuItem into a new MenuItemViewModel, copying Title and Value and choosing the icon
 * URL by device scale.
 */
using System;
using AutoMapper;
using ZentaNo.Responses;
using ZentaNo.ViewModels;

namespace ZentaNo.AutoMapper
{
    public class MenuItemToVMConverter : ITypeConverter<ZentaNo.Responses.MenuItem, ZentaNo.ViewModels.MenuItemViewModel>
    {
        public MenuItemViewModel Convert(MenuItem source, MenuItemViewModel existing, ResolutionContext context)
        {
            // Reading fails if device_scale is missing from the context items or is not a boxed
            // int.
            int device_scale = (int)context.Items["device_scale"];

            string imageURL = source.Icon1Url;
            // Scale 2 picks Icon2Url and scale 3 picks Icon3Url. Any other value, such as 1 or 4,
            // keeps Icon1Url.
            if (device_scale == 2)
                imageURL = source.Icon2Url;
            else if (device_scale == 3)
                imageURL = source.Icon3Url;
                
            var destination = new ZentaNo.ViewModels.MenuItemViewModel
            {
                Title = source.Title,
                Value = source.Value,
                ImageUrl = imageURL,

            };
            return destination;
        }
    }
}
