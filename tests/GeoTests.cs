/*
 * Checks the globe calculator from GlobeCalc.Instance(0) and the GridPoint type against figures
 * worked out by hand. The calculator is checked for arc length, for travel along a course for a
 * given time, and for getting back, through Length, the distance that Travel covered. GridPoint is
 * checked for how it snaps positions and steps along the grid. Every angle goes in as radians,
 * built from degrees through Deg.
 */
using System;
using Torrimex.Navsuite.Geo;
using Xunit;

namespace Torrimex.Navsuite.SharedUI.Tests
{
	public class GeoTests
	{
		private const double Deg = Math.PI / 180.0;
		private readonly IGlobeCalc _Calc = GlobeCalc.Instance(0);

		// One degree of arc on the 6,371 km sphere is 111,195 m, 60.04 NM.
		[Fact]
		public void LengthOfOneDegreeOfLatitude()
		{
			Distance d = _Calc.Length(new GlobePoint(10 * Deg, 5 * Deg), new GlobePoint(11 * Deg, 5 * Deg));
			Assert.Equal(111195, d.InMeters, 0);
			Assert.Equal(60.04, d.InNM, 2);
		}

		[Theory]
		[InlineData(0, 1, 0)]
		[InlineData(90, 0, 1)]
		[InlineData(180, -1, 0)]
		public void TravelOneDegreeAlongMeridianOrEquator(double course, double lat, double lon)
		{
			// 111,194.93 m divided by 1852 m per NM is about 60.04 knots, so 60 minutes covers one
			// degree of arc: course 0 gains latitude, 090 gains longitude and 180 loses latitude.
			Vector v = new Vector(Course.FromDeg(course), Speed.FromKnots(111194.93 / 1852));
			GlobePoint p = _Calc.Travel(new GlobePoint(0, 0), v, Duration.FromMinutes(60));
			Assert.Equal(lat, p.Lat / Deg, 6);
			Assert.Equal(lon, p.Lon / Deg, 6);
		}

		[Fact]
		public void TravelThenLengthGivesDistanceSailed()
		{
			GlobePoint from = new GlobePoint(52 * Deg, -4 * Deg);
			Vector v = new Vector(Course.FromDeg(37), Speed.FromKnots(12));
			GlobePoint to = _Calc.Travel(from, v, Duration.FromMinutes(90));
			// 12 knots for 90 minutes is 18 NM, and Length must give it back to six decimals.
			Assert.Equal(18, _Calc.Length(from, to).InNM, 6);
		}

		[Fact]
		public void GridPointSnapsDownAndSteps()
		{
			// 10.123456 deg is grid step 60740.7, -20.987654 deg is step -125925.9.
			GridPoint gp = new GridPoint(new GlobePoint(10.123456 * Deg, -20.987654 * Deg));
			// The grid step is 1/6000 degree and snapping rounds down, not toward zero: 60740.7
			// becomes 60740, and −125925.9 becomes −125926.
			Assert.Equal(60740 / 6000.0, gp.LatGrid.InDeg, 12);
			Assert.Equal(-125926 / 6000.0, gp.LonGrid.InDeg, 12);
			Assert.Equal(gp.LatGrid.InRad, gp.Lat);

			GridPoint same = new GridPoint(gp);
			Assert.Equal(gp.LatGrid.InDeg, same.LatGrid.InDeg);
			Assert.Equal(gp.LonGrid.InDeg, same.LonGrid.InDeg);

			// 6000 steps of 1/6000 degree add one degree: 60740 becomes 66740 and −125926 becomes
			// −119926.
			for (int i = 0; i < 6000; i++)
			{
				gp.LatGridInc();
				gp.LonGridInc();
			}
			Assert.Equal(66740 / 6000.0, gp.LatGrid.InDeg, 12);
			Assert.Equal(-119926 / 6000.0, gp.LonGrid.InDeg, 12);
			Assert.Equal(gp.LonGrid.InRad, gp.Lon);
		}
	}
}
