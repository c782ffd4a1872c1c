/*
 * View model with no state of its own: Start only defers to the base, and the analytics title is
 * an empty string.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Exceptions;
using ZentaNo.Managers;
using ZentaNo.Models;
using ZentaNo.Responses;
using ZentaNo.ViewModels;

namespace ZentaNo.ViewModels
{
    public class StaticLeftSideViewModel : BaseViewModel
    {
        public override void Start()
        {
            base.Start();
            
        }

        public override string GoogleAnalyticsTitle
        {
            get { return ""; }
        }
    }
}
