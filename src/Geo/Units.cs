/*
 * Wraps raw numbers in small immutable value types, each made through a From factory and read back
 * through an In property, so the unit of every angle, course, speed, duration and distance is
 * fixed in its name. Vector pairs a Course with a Speed, and GlobeCalc.Travel reads them in knots
 * and minutes.
 */
using System;

namespace Torrimex.Navsuite.Geo
{
	/// <summary>
	/// An angle, kept in degrees.
	/// </summary>
	public struct Angle
	{
		private readonly double _Deg;
		private Angle(double deg)
		{
			_Deg = deg;
		}
		public static Angle FromDeg(double deg)
		{
			return new Angle(deg);
		}
		public double InDeg
		{
			get { return _Deg; }
		}
		public double InRad
		{
			// Converts on each read, so 180 degrees gives pi.
			get { return _Deg * Math.PI / 180.0; }
		}
		public static Angle operator -(Angle a, Angle b)
		{
			// The result is not wrapped into a range: 10 minus 350 degrees gives -340.
			return new Angle(a._Deg - b._Deg);
		}
	}

	/// <summary>
	/// A course over the globe in degrees clockwise from north.
	/// </summary>
	public struct Course
	{
		private readonly double _Deg;
		/// <summary>
		/// Stores the degrees as given, so 370 stays 370.
		/// </summary>
		private Course(double deg)
		{
			_Deg = deg;
		}
		public static Course FromDeg(double deg)
		{
			return new Course(deg);
		}
		public double InDeg
		{
			get { return _Deg; }
		}
	}

	public struct Speed
	{
		private readonly double _Knots;
		private Speed(double knots)
		{
			_Knots = knots;
		}
		public static Speed FromKnots(double knots)
		{
			return new Speed(knots);
		}
		public double InKnots
		{
			get { return _Knots; }
		}
	}

	public struct Duration
	{
		private readonly double _Minutes;
		private Duration(double minutes)
		{
			_Minutes = minutes;
		}
		public static Duration FromMinutes(double minutes)
		{
			return new Duration(minutes);
		}
		public double InMinutes
		{
			get { return _Minutes; }
		}
	}

	public struct Distance
	{
		private readonly double _Meters;
		private Distance(double meters)
		{
			_Meters = meters;
		}
		public static Distance FromMeters(double meters)
		{
			return new Distance(meters);
		}
		public double InMeters
		{
			get { return _Meters; }
		}
		/// <summary>
		/// Nautical miles of 1852 m.
		/// </summary>
		public double InNM
		{
			// For example, 3704 m reads as 2.0.
			get { return _Meters / 1852.0; }
		}
	}

	/// <summary>
	/// A motion: course and speed.
	/// </summary>
	public struct Vector
	{
		private readonly Course _Course;
		private readonly Speed _Speed;
		/// <summary>
		/// A default Vector, which VoyageHandler.Ground returns when there is no ground data, has
		/// course 0 and speed 0.
		/// </summary>
		public Vector(Course course, Speed speed)
		{
			_Course = course;
			_Speed = speed;
		}
		public Course Course
		{
			get { return _Course; }
		}
		public Speed Speed
		{
			get { return _Speed; }
		}
	}
}
