/*
 * Portrait activity for buying an advance top-up, bound to AdvanceTopUpViewModel. OnCreate sets
 * the layout and wires the Airtime, Data and FreeMe buttons as a single-choice group that is shown
 * only through styling. No selection value is stored in this class: the highlighted button is the
 * only record of the choice. Airtime starts highlighted, and each click restyles all three
 * buttons.
 */
using System.Linq.Expressions;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Lang;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Platform;
using ZentaNo.Droid.Controls;
using ZentaNo.ViewModels;
using ZentaNo.ViewModels.MyProducts.CommandCentre.TopUp;
using MvvmCross.Core.ViewModels;
using Android.Support.V7.App;

namespace ZentaNo.Droid.Views.Products.Mobile.CommandCentre.TopUp
{
    [Activity(Theme = "@style/AppTheme"
    , WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden
    , ScreenOrientation = ScreenOrientation.Portrait)]

    [Register("zentano.droid.views.AdvanceActivity")]
    public class AdvanceActivity : BaseActivity<AdvanceTopUpViewModel>
    {
        /// <summary>
        /// Same layout that OnCreate passes to SetContentView, exposed to the base activity.
        /// </summary>
        protected override int ContentLayoutId
        {
            get { return Resource.Layout.advanceTopUpWebPage; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.advanceTopUpWebPage);


            var btn_PurchaseAdvance = FindViewById<TButton>(Resource.Id.btn_PurchaseAdvance);
            btn_PurchaseAdvance.Click += delegate
            {
            };

            var btn_Airtime = FindViewById<TButton>(Resource.Id.btn_Airtime);
            var btn_Data = FindViewById<TButton>(Resource.Id.btn_Data);
            var btn_FreeMe = FindViewById<TButton>(Resource.Id.btn_FreeMe);

            // Airtime is the default choice, so it gets the selected style (btnradius background,
            // white text) before any click; Data and FreeMe keep their layout styling until a
            // click restyles them.
            btn_Airtime.SetBackgroundResource(Resource.Drawable.btnradius);
            btn_Airtime.SetTextColor(Color.White);

            // Each of the three handlers gives the clicked button the selected style and resets
            // the other two to text_box_round with CadetBlue text, so exactly one appears
            // selected. For example, tapping Data after startup turns Data white-on-btnradius and
            // turns Airtime back to CadetBlue. A fourth option would need to be added to all
            // handlers.
            btn_Airtime.Click += delegate
            {
                btn_Airtime.SetBackgroundResource(Resource.Drawable.btnradius);
                btn_Airtime.SetTextColor(Color.White);

                btn_Data.SetBackgroundResource(Resource.Drawable.text_box_round);
                btn_Data.SetTextColor(Color.CadetBlue);

                btn_FreeMe.SetTextColor(Color.CadetBlue);
                btn_FreeMe.SetBackgroundResource(Resource.Drawable.text_box_round);
            };

            // Mirror of the Airtime handler, with Data as the selected button.
            btn_Data.Click += delegate
            {
                btn_Data.SetBackgroundResource(Resource.Drawable.btnradius);
                btn_Data.SetTextColor(Color.White);

                btn_Airtime.SetBackgroundResource(Resource.Drawable.text_box_round);
                btn_Airtime.SetTextColor(Color.CadetBlue);

                btn_FreeMe.SetTextColor(Color.CadetBlue);
                btn_FreeMe.SetBackgroundResource(Resource.Drawable.text_box_round);
            };

            // Mirror of the Airtime handler, with FreeMe as the selected button.
            btn_FreeMe.Click += delegate
            {
                btn_FreeMe.SetBackgroundResource(Resource.Drawable.btnradius);
                btn_FreeMe.SetTextColor(Color.White);

                btn_Data.SetBackgroundResource(Resource.Drawable.text_box_round);
                btn_Data.SetTextColor(Color.CadetBlue);

                btn_Airtime.SetBackgroundResource(Resource.Drawable.text_box_round);
                btn_Airtime.SetTextColor(Color.CadetBlue);
            };

        }

        private void OnClickDateEditText()
        {
            var datePicker = FindViewById<TDropDown>(Resource.Id.txt_PurchaseDate);
        }

    }
}
