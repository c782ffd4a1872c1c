/*
 * Shows the previously chosen address on a static map. OnMapReady centres on
 * ViewModel.MoveLineModel.LatLong at zoom 17 and drops a marker titled with
 * MoveLineModel.ToAddress. When no coordinates exist, it animates instead to a fixed default view
 * at zoom 4. Two layout blocks are raised above the map in OnCreateView. OnDestroyView disposes
 * any load token and removes the map fragment from the activity's fragment manager. The true flag
 * in the attribute adds this fragment to the back stack.
 */
using System;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;
using static ZentaNo.Helpers.GoogleMapsHelpers;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.genericContainer, true)]
    public class MoveLineStep2Fragment : BaseFragment<MoveLineStep2ViewModel>, IOnMapReadyCallback
    {
        /// <summary>
        /// Disposed and set to null in OnDestroyView when it holds a value.
        /// </summary>
        private System.IDisposable _mapLoadToken;
        private GoogleMap _map;
        private MapFragment _mapFragment;
        private RelativeLayout _addressBlock;
        private RelativeLayout _coverageBlock;

        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.fragment_move_line_step2;
            }
        }

        public override View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);

            SetupMap();
            _addressBlock = view.FindViewById<RelativeLayout>(Resource.Id.address_block);
            _coverageBlock = view.FindViewById<RelativeLayout>(Resource.Id.coverage_block);

            //Bring RelativeLayout acting as darkening blocks over map to front
            _addressBlock.BringToFront();
            _coverageBlock.BringToFront();

            return view;
        }

        private void SetupMap()
        {
            // Only asks for a map while none is held; the map arrives later in OnMapReady.
            if (_map == null)
            {
                _mapFragment = Activity.FragmentManager.FindFragmentById<MapFragment>(Resource.Id.newPhoneMap);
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
            
            // All gestures are off, so the user cannot move the map away from the shown location.
            _map.UiSettings.SetAllGesturesEnabled(false);
            _map.MapType = GoogleMap.MapTypeNormal;

            // Null coordinates mean no point is marked, and the camera animates to the fixed
            // default centre instead.
            if (ViewModel.MoveLineModel.LatLong == null)
            {
                _map.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(-30.5595, 22.9375), 4));
            }
            else
            {
                _map.MoveCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(ViewModel.MoveLineModel.LatLong.Lat, ViewModel.MoveLineModel.LatLong.Long), 17));
                MarkOnMap(ViewModel.MoveLineModel.ToAddress, new LatLng(ViewModel.MoveLineModel.LatLong.Lat, ViewModel.MoveLineModel.LatLong.Long));
            }
        }

        private void MarkOnMap(string title, LatLng pos)
        {
            // Marker work is posted to the UI thread.
            Activity.RunOnUiThread(() =>
            {
                var mrkr = new MarkerOptions();
                mrkr.SetTitle(title);
                mrkr.SetPosition(pos);
                _map.AddMarker(mrkr);
            });
        }

        #region Override Lifecycles
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            if(_mapLoadToken != null)
            {
                _mapLoadToken.Dispose();
                _mapLoadToken = null;
            }

            var fragmentManager = Activity.FragmentManager;
            var transaction = fragmentManager.BeginTransaction();
            // Removes the map fragment found by id newPhoneMap. The commit is skipped if the
            // activity is already destroyed, and CommitAllowingStateLoss allows it after state has
            // been saved.
            transaction.Remove(fragmentManager.FindFragmentById(Resource.Id.newPhoneMap));

            if (!Activity.IsDestroyed)
                transaction.CommitAllowingStateLoss();
        }
        #endregion
    }
}
