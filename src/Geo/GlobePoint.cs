using System;

namespace Torrimex.Navsuite.Geo
{
	/// <summary>
	/// A position on the globe, latitude and longitude in radians.
	/// </summary>
	public class GlobePoint
	{
		protected double _Lat;
		protected double _Lon;
		public GlobePoint(double lat, double lon)
		{
			_Lat = lat;
			_Lon = lon;
		}
		public double Lat
		{
			get { return _Lat; }
		}
		public double Lon
		{
			get { return _Lon; }
		}
	}

	/// <summary>
	/// A point on the position grid, whose step is one hundredth of a minute of arc on both axes.
	/// </summary>
	public class GridPoint : GlobePoint
	{
		private const double StepsPerDeg = 6000.0;
		// Whole grid steps from the equator and from Greenwich, so repeated steps do not drift.
		private int _LatSteps;
		private int _LonSteps;

		/// <summary>
		/// Snaps p down (south and west) to the grid; a point already on the grid stays put.
		/// </summary>
		public GridPoint(GlobePoint p) : base(p.Lat, p.Lon)
		{
			_LatSteps = Snap(p.Lat);
			_LonSteps = Snap(p.Lon);
			_Lat = LatGrid.InRad;
			_Lon = LonGrid.InRad;
		}
		public Angle LatGrid
		{
			get { return Angle.FromDeg(_LatSteps / StepsPerDeg); }
		}
		public Angle LonGrid
		{
			get { return Angle.FromDeg(_LonSteps / StepsPerDeg); }
		}
		/// <summary>
		/// One grid step north.
		/// </summary>
		public void LatGridInc()
		{
			++_LatSteps;
			_Lat = LatGrid.InRad;
		}
		/// <summary>
		/// One grid step east.
		/// </summary>
		public void LonGridInc()
		{
			++_LonSteps;
			_Lon = LonGrid.InRad;
		}
		// The tolerance absorbs the rounding of a grid value through radians and back.
		private static int Snap(double rad)
		{
			return (int)Math.Floor(rad * 180.0 / Math.PI * StepsPerDeg + 1e-6);
		}
	}

	/// <summary>
	/// Something placed at a globe position.
	/// </summary>
	public interface IPosition
	{
		GlobePoint Position { get; set; }
	}
}
