using System;

namespace Torrimex.Navsuite.Geo
{
	/// <summary>
	/// Navigation sums on the globe.
	/// </summary>
	public interface IGlobeCalc
	{
		/// <summary>
		/// The point reached from 'from' sailing v for d.
		/// </summary>
		GlobePoint Travel(GlobePoint from, Vector v, Duration d);
		Distance Length(GlobePoint a, GlobePoint b);
	}

	/// <summary>
	/// Great-circle calculation on a sphere of radius 6,371,000 m.
	/// </summary>
	public sealed class GlobeCalc : IGlobeCalc
	{
		internal const double Radius = 6371000.0;
		private static readonly GlobeCalc _Sphere = new GlobeCalc();
		private GlobeCalc()
		{
		}
		/// <summary>
		/// Type 0, the great-circle calculator, is the only one.
		/// </summary>
		public static IGlobeCalc Instance(int type)
		{
			if(type != 0)
				throw new ArgumentOutOfRangeException("type");
			return _Sphere;
		}

		#region IGlobeCalc Members
		public GlobePoint Travel(GlobePoint from, Vector v, Duration d)
		{
			double arc = v.Speed.InKnots * d.InMinutes / 60.0 * 1852.0 / Radius;
			double crs = v.Course.InDeg * Math.PI / 180.0;
			double sinLat = Math.Sin(from.Lat) * Math.Cos(arc) + Math.Cos(from.Lat) * Math.Sin(arc) * Math.Cos(crs);
			double lat = Math.Asin(sinLat);
			double lon = from.Lon + Math.Atan2(Math.Sin(crs) * Math.Sin(arc) * Math.Cos(from.Lat), Math.Cos(arc) - Math.Sin(from.Lat) * sinLat);
			// Longitude is brought back into [-pi, pi) when the track crosses 180 degrees.
			lon = (lon + 3 * Math.PI) % (2 * Math.PI) - Math.PI;
			return new GlobePoint(lat, lon);
		}
		/// <summary>
		/// Great-circle distance by the haversine formula.
		/// </summary>
		public Distance Length(GlobePoint a, GlobePoint b)
		{
			double sLat = Math.Sin((b.Lat - a.Lat) / 2);
			double sLon = Math.Sin((b.Lon - a.Lon) / 2);
			double h = sLat * sLat + Math.Cos(a.Lat) * Math.Cos(b.Lat) * sLon * sLon;
			return Distance.FromMeters(2 * Radius * Math.Atan2(Math.Sqrt(h), Math.Sqrt(1 - h)));
		}
		#endregion
	}
}
