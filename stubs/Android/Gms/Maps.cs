// Stand-in for Google Play services maps (Android.Gms.Maps): a map that draws nothing but keeps its state - camera
// position and map type for code that reads them, the markers added. MapFragment gives the map to GetMapAsync callers
// on the UI thread.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Gms.Maps.Model;

namespace Android.Gms.Maps
{
    public interface IOnMapReadyCallback : IJavaObject
    {
        void OnMapReady(GoogleMap googleMap);
    }

    public sealed class GoogleMap : Java.Lang.Object
    {
        public const int MapTypeNormal = 1;

        private readonly List<Marker> _markers = new List<Marker>();

        internal GoogleMap()
        {
        }

        public int MapType { get; set; } = MapTypeNormal;

        public UiSettings UiSettings { get; } = new UiSettings();

        public CameraPosition CameraPosition { get; private set; } = new CameraPosition(new LatLng(0, 0), 2f);

        public void MoveCamera(CameraUpdate update) => CameraPosition = update.Apply(CameraPosition);

        /// <summary>
        /// The camera jumps at once, with no animation as on a real map, so CameraPosition reads
        /// back the final position straight after the call.
        /// </summary>
        public void AnimateCamera(CameraUpdate update) => MoveCamera(update);

        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker(options);
            _markers.Add(marker);
            return marker;
        }

        public void Clear() => _markers.Clear();
    }

    public sealed class UiSettings : Java.Lang.Object
    {
        internal UiSettings()
        {
        }

        public bool ScrollGesturesEnabled { get; set; } = true;

        public bool ZoomGesturesEnabled { get; set; } = true;

        public bool RotateGesturesEnabled { get; set; } = true;

        public bool TiltGesturesEnabled { get; set; } = true;

        public void SetAllGesturesEnabled(bool enabled)
        {
            ScrollGesturesEnabled = ZoomGesturesEnabled = RotateGesturesEnabled = TiltGesturesEnabled = enabled;
        }
    }

    public sealed class CameraUpdate : Java.Lang.Object
    {
        private readonly Func<CameraPosition, CameraPosition> _apply;

        internal CameraUpdate(Func<CameraPosition, CameraPosition> apply)
        {
            _apply = apply;
        }

        internal CameraPosition Apply(CameraPosition current) => _apply(current);
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate(c => new CameraPosition(latLng, zoom));

        public static CameraUpdate NewCameraPosition(CameraPosition cameraPosition) => new CameraUpdate(c => cameraPosition);
    }

    // Gives the fragment's map to a GetMapAsync caller on the UI thread.
    internal static class MapHolder
    {
        public static void Deliver(GoogleMap map, IOnMapReadyCallback callback) => Looper.MainLooper.Post(() => callback.OnMapReady(map));

        public static View CreateView(Context context) => new FrameLayout(context);
    }

    public class MapFragment : Android.App.Fragment
    {
        private readonly GoogleMap _map = new GoogleMap();

        public void GetMapAsync(IOnMapReadyCallback callback) => MapHolder.Deliver(_map, callback);

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => MapHolder.CreateView(Activity);
    }
}

namespace Android.Gms.Maps.Model
{
    public sealed class LatLng : Java.Lang.Object
    {
        public readonly double Latitude;
        public readonly double Longitude;

        public LatLng(double latitude, double longitude)
        {
            // Both values are stored as given, while Android's LatLng clamps latitude to -90..90
            // and wraps longitude into -180..180, so LatLng(100, 190) there gives (90, -170).
            Latitude = latitude;
            Longitude = longitude;
        }

        public override string ToString() => "lat/lng: (" + Latitude + "," + Longitude + ")";

        public override bool Equals(object obj) => obj is LatLng other && other.Latitude == Latitude && other.Longitude == Longitude;

        public override int GetHashCode() => Latitude.GetHashCode() ^ Longitude.GetHashCode();
    }

    public sealed class CameraPosition : Java.Lang.Object
    {
        public readonly LatLng Target;
        public readonly float Zoom;
        public readonly float Tilt;
        public readonly float Bearing;

        public CameraPosition(LatLng target, float zoom, float tilt = 0, float bearing = 0)
        {
            Target = target;
            Zoom = zoom;
            Tilt = tilt;
            Bearing = bearing;
        }

        public static Builder InvokeBuilder() => new Builder();

        public sealed class Builder : Java.Lang.Object
        {
            private LatLng _target = new LatLng(0, 0);
            private float _zoom;

            public Builder()
            {
            }

            public Builder Target(LatLng location)
            {
                _target = location;
                return this;
            }

            public Builder Zoom(float zoom)
            {
                _zoom = zoom;
                return this;
            }

            public CameraPosition Build() => new CameraPosition(_target, _zoom);
        }
    }

    public sealed class MarkerOptions : Java.Lang.Object
    {
        public MarkerOptions()
        {
        }

        public LatLng Position { get; private set; }

        public string Title { get; private set; }

        /// <summary>
        /// No setter is given here, so Snippet stays null on these options and on every marker made
        /// from them.
        /// </summary>
        public string Snippet { get; private set; }

        public MarkerOptions SetPosition(LatLng latlng)
        {
            Position = latlng;
            return this;
        }

        public MarkerOptions SetTitle(string title)
        {
            Title = title;
            return this;
        }
    }

    public sealed class Marker : Java.Lang.Object
    {
        internal Marker(MarkerOptions options)
        {
            Position = options.Position;
            Title = options.Title;
            Snippet = options.Snippet;
        }

        public LatLng Position { get; set; }

        public string Title { get; set; }

        public string Snippet { get; set; }

        public bool Visible { get; set; } = true;
    }
}
