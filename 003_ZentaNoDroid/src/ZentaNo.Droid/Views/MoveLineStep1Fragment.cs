/*
 * Lets the user choose an address on a static map. Typing into the address box queries the Google
 * Places autocomplete service and fills the box's dropdown. Choosing a suggestion geocodes the
 * text, stores the coordinates in ViewModel.MoveLineModel, sets ViewModel.AddressSelected and
 * marks the spot on the map. The map comes from a MapFragment in the activity's fragment manager
 * and is delivered through OnMapReady, which re-centres on coordinates already held by the view
 * model. Both web calls go through DownloadString, which returns the literal text "Exception" on
 * failure. OnDestroyView removes the map fragment and clears _map.
 */
using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.Droid.Controls;
using static ZentaNo.Helpers.GoogleMapsHelpers;
using ZentaNo.ViewModels;
using Newtonsoft.Json;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.genericContainer, false)]
    public class MoveLineStep1Fragment : BaseFragment<MoveLineStep1ViewModel>, IOnMapReadyCallback
    {
        /// <summary>
        /// Set only by OnMapReady and cleared in OnDestroyView; SetupMap asks for a map only while
        /// this is null.
        /// </summary>
        private GoogleMap _map;
        private MapFragment _mapFragment;
        private ArrayAdapter _adapter;
        private AutoCompleteTextView _addressInput;
        private GoogleMapPlace _googleMapPlace;
        private GeoCodeJSON _geoCodeJSON;
        /// <summary>
        /// A single instance per view, created in OnCreateView. Each selection overwrites its
        /// fields and assigns this same object to ViewModel.MoveLineModel.LatLong, so the view
        /// model holds a reference to it.
        /// </summary>
        private LatLong _selectedPosition;
        private TButton _checkCoverageButton;

        /// <summary>
        /// Raw JSON of the latest autocomplete response, or the "Exception" text from
        /// DownloadString.
        /// </summary>
        private string _autoCompleteOptions;
        private string[] _predictiveText;
        private int _index;

        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.fragment_move_line_step1;
            }
        }

        public override View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);

            // Requests the map before the address box is looked up. OnMapReady reads
            // _addressInput.Text when coordinates are stored, so the box must be assigned by the
            // time that callback runs.
            SetupMap();
            _addressInput = Activity.FindViewById<AutoCompleteTextView>(Resource.Id.address_input);

            // This lookup in the fragment's own view is the one the handlers below attach to.
            _addressInput = view.FindViewById<AutoCompleteTextView>(Resource.Id.address_input);
            _addressInput.ItemClick += AutoCompleteOption_Click;
            _selectedPosition = new LatLong();
            _checkCoverageButton = view.FindViewById<TButton>(Resource.Id.check_coverage_button);
            // Each text change starts a new autocomplete request, including the text the box fills
            // in when a suggestion is picked.
            _addressInput.TextChanged += AddressInput_TextChanged;
            
            return view;
        }

        private void SetupMap()
        {
            // Only asks for a map while none is held; GetMapAsync answers later through
            // OnMapReady.
            if (_map == null)
            {
                _mapFragment = Activity.FragmentManager.FindFragmentById<MapFragment>(Resource.Id.map);
                _mapFragment.GetMapAsync(this);
            }
        }

        public void OnMapReady(GoogleMap googleMap)
        {
            _map = googleMap;

            if (_map == null)
            {
                return;
            }

            // All gestures are off, so the map shows only where the code positions the camera.
            _map.UiSettings.SetAllGesturesEnabled(false);
            _map.MapType = GoogleMap.MapTypeNormal;

            // With no stored coordinates, the camera animates to a fixed default centre at zoom 4.
            // Otherwise it jumps without animation to the stored point at zoom 17 and marks it,
            // titled with the current address text.
            if(ViewModel.MoveLineModel.LatLong == null)
            {
                _map.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(-30.5595, 22.9375), 4));
            }
            else
            {
                _map.MoveCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(ViewModel.MoveLineModel.LatLong.Lat, ViewModel.MoveLineModel.LatLong.Long), 17));
                MarkOnMap(_addressInput.Text, new LatLng(ViewModel.MoveLineModel.LatLong.Lat, ViewModel.MoveLineModel.LatLong.Long));
            }
        }

        private async void AddressInput_TextChanged(object sender, Android.Text.TextChangedEventArgs args)
        {
            try
            {
                // The request is restricted to country za, and the typed text is URL-escaped, with
                // null treated as empty. DownloadString appends the key with "&", so this URL must
                // already contain a query string.
                _autoCompleteOptions = await DownloadString("https://maps.googleapis.com/maps/api/place/autocomplete/json?components=country:za&input=" + Uri.EscapeDataString(_addressInput.Text ?? string.Empty));

                // Sentinel returned by DownloadString when the request failed.
                if (_autoCompleteOptions == "Exception")
                {
                    Android.Widget.Toast.MakeText(Context, "Unable to connect", Android.Widget.ToastLength.Short).Show();
                    return;
                }

                // Malformed JSON or a missing Predictions list throws here or at the Count below,
                // and control lands in the catch.
                _googleMapPlace = JsonConvert.DeserializeObject<GoogleMapPlace>(_autoCompleteOptions);
                System.Console.WriteLine(_googleMapPlace.Status);
                // Sized to the prediction count; three predictions give slots 0 to 2, filled in
                // order by the loop.
                _predictiveText = new string[_googleMapPlace.Predictions.Count];

                _index = 0;
                foreach (Prediction pred in _googleMapPlace.Predictions)
                {
                    _predictiveText[_index] = pred.Description;
                    _index++;
                }

                // A fresh adapter per response replaces the previous suggestions; zero predictions
                // leave the dropdown empty.
                _adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleDropDownItem1Line, _predictiveText);
                _addressInput.Adapter = _adapter;
            }
            catch (Exception)
            {
                Android.Widget.Toast.MakeText(Context, "Unable to connect", Android.Widget.ToastLength.Short).Show();
            }
        }

        private async void AutoCompleteOption_Click(object sender, AdapterView.ItemClickEventArgs e)
        {
            var inputMethodManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(_addressInput.WindowToken, HideSoftInputFlags.NotAlways);

            // Removes earlier markers so only the new selection is shown.
            _map.Clear();

            if (_addressInput.Text != String.Empty)
            {
                var stBuilder = new StringBuilder();
                stBuilder.Append("https://maps.googleapis.com/maps/api/geocode/json");
                stBuilder.Append("?address=").Append(Uri.EscapeDataString(_addressInput.Text ?? string.Empty));

                // ConfigureAwait(true) resumes on the UI context, which the view-model updates and
                // toasts after it rely on.
                string content = await DownloadString(stBuilder.ToString()).ConfigureAwait(true);

                if (content == "Exception")
                {
                    Android.Widget.Toast.MakeText(Context, "Unable to connect", Android.Widget.ToastLength.Short).Show();
                    return;
                }

                try
                {
                    _geoCodeJSON = JsonConvert.DeserializeObject<GeoCodeJSON>(content);
                    // Only the first geocoding result is used; an empty Results list throws and
                    // shows the location toast.
                    var pos = new LatLng(_geoCodeJSON.Results[0].Geometry.Location.Lat, _geoCodeJSON.Results[0].Geometry.Location.Long);

                    _selectedPosition.Lat = pos.Latitude;
                    _selectedPosition.Long = pos.Longitude;
                    // Hands the shared _selectedPosition to the view model, then flags the address
                    // as chosen.
                    ViewModel.MoveLineModel.LatLong = _selectedPosition;
                    ViewModel.AddressSelected = true;

                    updateCameraPosition(pos);
                    MarkOnMap(_addressInput.Text, pos);
                }
                catch (Exception)
                {
                    Android.Widget.Toast.MakeText(Context, "Unable to connect to location", Android.Widget.ToastLength.Short).Show();
                }

            }
        }

        private void MarkOnMap(string title, LatLng pos)
        {
            // Marker work is posted to the UI thread; markers accumulate until
            // AutoCompleteOption_Click clears the map.
            Activity.RunOnUiThread(() =>
            {
                var mrkr = new MarkerOptions();
                mrkr.SetTitle(title);
                mrkr.SetPosition(pos);
                _map.AddMarker(mrkr);
            });
        }

        private void updateCameraPosition(LatLng pos)
        {
            var builder = CameraPosition.InvokeBuilder();
            builder.Target(pos);
            builder.Zoom(17);
            var cp = builder.Build();
            var cu = CameraUpdateFactory.NewCameraPosition(cp);
            _map.AnimateCamera(cu);
        }

        /// <summary>
        /// Fetches the URL with the key parameter appended and returns the response body. On any
        /// exception it shows a toast and returns "Exception", which callers compare against. The
        /// WebClient is disposed after each call.
        /// </summary>
        private async Task<string> DownloadString(string uri)
        {
            string success = "";
            using (var webclient = new WebClient())
            {
                try
                {
                    string extend = "&key=YOUR_GOOGLE_MAPS_API_KEY";
                    success = await webclient.DownloadStringTaskAsync(new Uri($"{uri}{extend}")).ConfigureAwait(true);
                    System.Console.WriteLine(success);
                }
                catch (Exception)
                {
                    success = "Exception";
                    Activity.RunOnUiThread(() =>
                        {
                            Android.Widget.Toast.MakeText(Context, "Unable to connect", Android.Widget.ToastLength.Short).Show();
                        }
                    );
                }
            }
            return success;

        }
        
        #region Override Lifecycles
        /// <summary>
        /// Removes the map fragment that SetupMap looked up from the activity's fragment manager,
        /// and drops _map so the next OnCreateView requests a map again. The commit is skipped once
        /// the activity is destroyed, and CommitAllowingStateLoss lets it run after the activity
        /// has saved its state.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();

            var fragmentManager = Activity.FragmentManager;
            var transaction = fragmentManager.BeginTransaction();
            transaction.Remove(fragmentManager.FindFragmentById(Resource.Id.map));
            _map = null;
            if (!Activity.IsDestroyed)
                transaction.CommitAllowingStateLoss();
        }
        #endregion
    }
}
