using System;
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.SetupProperties;

namespace Torrimex.Navsuite.SharedLocalModules
{
	/// <summary>
	/// Own-ship data as the sensor feed gives it, and the leg being sailed.
	/// </summary>
	public class VoyageHandler
	{
		private Vector? _Ground;
		private Vector? _Water;
		private Angle? _MagVar;
		private GlobePoint _LegStart = new GlobePoint(0, 0);

		internal VoyageHandler()
		{
		}

		#region Sensor data
		/// <summary>
		/// A null vector or variation means that sensor gives nothing reliable.
		/// </summary>
		public void Update(GlobePoint position, Vector? ground, Vector? water, Angle? magneticVariation)
		{
			Position = position;
			_Ground = ground;
			_Water = water;
			_MagVar = magneticVariation;
		}

		public GlobePoint Position { get; private set; } = new GlobePoint(0, 0);

		public Vector Ground
		{
			get { return _Ground.GetValueOrDefault(); }
		}

		public Vector Water
		{
			get { return _Water.GetValueOrDefault(); }
		}

		/// <summary>
		/// The course of the water vector.
		/// </summary>
		public Angle Heading
		{
			get { return Angle.FromDeg(Water.Course.InDeg); }
		}

		public bool HasReliableGroundVector()
		{
			return _Ground.HasValue;
		}

		public bool HasReliableHeading()
		{
			return _Water.HasValue;
		}

		public bool HasMagVar
		{
			get { return _MagVar.HasValue; }
		}

		public Angle MagneticVariation
		{
			get { return _MagVar.GetValueOrDefault(); }
		}

		/// <summary>
		/// A reliable heading, and in magnetic bearing mode a known variation too.
		/// </summary>
		public bool IsHeadingAvailableForBearingMode
		{
			get { return HasReliableHeading() && (HasMagVar || GlobalProperties.Instance.PositionBearingMode != BearingMode.Magnetic); }
		}
		#endregion

		#region Route
		/// <summary>
		/// Sets the leg being sailed; Guid.Empty means no route.
		/// </summary>
		public void SetRoute(Guid id, GlobePoint legStart, GlobePoint destination)
		{
			CurrentRouteID = id;
			_LegStart = legStart;
			Destination = destination;
		}

		public Guid CurrentRouteID { get; private set; }

		public GlobePoint Destination { get; private set; } = new GlobePoint(0, 0);

		/// <summary>
		/// Signed distance of Position from the great circle through the leg start and the
		/// destination, positive when the vessel is to starboard of it.
		/// </summary>
		public Distance XTE()
		{
			double Bearing(GlobePoint a, GlobePoint b) => Math.Atan2(Math.Sin(b.Lon - a.Lon) * Math.Cos(b.Lat),
				Math.Cos(a.Lat) * Math.Sin(b.Lat) - Math.Sin(a.Lat) * Math.Cos(b.Lat) * Math.Cos(b.Lon - a.Lon));
			double d = GlobeCalc.Instance(0).Length(_LegStart, Position).InMeters / GlobeCalc.Radius;
			return Distance.FromMeters(GlobeCalc.Radius * Math.Asin(Math.Sin(d) * Math.Sin(Bearing(_LegStart, Position) - Bearing(_LegStart, Destination))));
		}
		#endregion
	}
}
