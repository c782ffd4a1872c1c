using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZentaNo.Helpers
{
	/// <summary>
	/// A map position, and the replies of the Google Places autocomplete and Geocoding APIs that the move-line map reads.
	/// </summary>
	public static class GoogleMapsHelpers
	{
		public class LatLong
		{
			[JsonProperty("lat")]
			public double Lat { get; set; }

			[JsonProperty("lng")]
			public double Long { get; set; }
		}

		public class GoogleMapPlace
		{
			[JsonProperty("status")]
			public string Status { get; set; }

			[JsonProperty("predictions")]
			public List<Prediction> Predictions { get; set; }
		}

		public class Prediction
		{
			[JsonProperty("description")]
			public string Description { get; set; }
		}

		public class GeoCodeJSON
		{
			[JsonProperty("results")]
			public List<GeoCodeResult> Results { get; set; }
		}

		public class GeoCodeResult
		{
			[JsonProperty("geometry")]
			public Geometry Geometry { get; set; }
		}

		public class Geometry
		{
			[JsonProperty("location")]
			public LatLong Location { get; set; }
		}
	}
}
