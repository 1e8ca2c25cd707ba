/*
 * Checks shared modules whose state lasts for the whole process. It covers cross-track error and
 * heading availability in VoyageHandler, lookup in the language tables through LT, and the
 * distance format of NauticalFormatProvider. Each test changes a shared object or a thread
 * setting, such as the route, the position, the bearing mode, the UI culture or the data
 * directory. A finally block restores it, so later tests start from the same state.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Torrimex.Navsuite.Common;
using Torrimex.Navsuite.Common.UnitConversion;
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.SetupProperties;
using Torrimex.Navsuite.SharedLocalModules;
using Torrimex.Toolkit.LanguageTranslation;
using Xunit;

namespace Torrimex.Navsuite.SharedUI.Tests
{
	public class ModulesTests
	{
		private const double Deg = Math.PI / 180.0;
		private static readonly GlobePoint Origin = new GlobePoint(0, 0);

		// A leg north along the meridian 0; 0.01 degree of longitude at the equator is
		// 6,371,000 * 0.01 * pi / 180 = 1112 m, to starboard when east.
		[Fact]
		public void XteIsPositiveToStarboardOfTheLeg()
		{
			VoyageHandler v = SharedModuleManager.VoyageHandler;
			try
			{
				// The leg runs along the meridian 0 from 1° south to 1° north, so a ship at
				// longitude ±0.01° is 1112 m to one side of it.
				v.SetRoute(Guid.NewGuid(), new GlobePoint(-1 * Deg, 0), new GlobePoint(1 * Deg, 0));
				v.Update(new GlobePoint(0, 0.01 * Deg), null, null, null);
				Assert.Equal(1112, v.XTE().InMeters, 0);
				v.Update(new GlobePoint(0, -0.01 * Deg), null, null, null);
				Assert.Equal(-1112, v.XTE().InMeters, 0);
			}
			finally
			{
				// Clears the route with an empty id and a zero-length leg at the origin, and puts
				// own ship back at the origin.
				v.SetRoute(Guid.Empty, Origin, Origin);
				v.Update(Origin, null, null, null);
			}
		}

		[Fact]
		public void HeadingAvailabilityFollowsBearingMode()
		{
			VoyageHandler v = SharedModuleManager.VoyageHandler;
			GlobalProperties gp = GlobalProperties.Instance;
			BearingMode mode = gp.PositionBearingMode;
			Vector water = new Vector(Course.FromDeg(90), Speed.FromKnots(5));
			try
			{
				// With only a water vector and no variation, a heading counts for True bearings
				// but not for Magnetic. Magnetic also needs a variation, and a variation without a
				// water vector is not enough either.
				v.Update(Origin, null, water, null);
				gp.PositionBearingMode = BearingMode.True;
				Assert.True(v.IsHeadingAvailableForBearingMode);
				gp.PositionBearingMode = BearingMode.Magnetic;
				Assert.False(v.IsHeadingAvailableForBearingMode);
				v.Update(Origin, null, water, Angle.FromDeg(3));
				Assert.True(v.IsHeadingAvailableForBearingMode);
				v.Update(Origin, null, null, Angle.FromDeg(3));
				Assert.False(v.IsHeadingAvailableForBearingMode);
			}
			finally
			{
				gp.PositionBearingMode = mode;
				v.Update(Origin, null, null, null);
			}
		}

		// Tables are cached per language, so the test reads one of a language nothing else uses.
		[Fact]
		public void LTReadsTheLanguageTableElseGivesTheText()
		{
			string dir = AppSettingsHelper.NavsuiteStaticDataDirectory;
			CultureInfo ui = Thread.CurrentThread.CurrentUICulture;
			string tmp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			try
			{
				Thread.CurrentThread.CurrentUICulture = new CultureInfo("ga");
				Directory.CreateDirectory(Path.Combine(tmp, "Language"));
				// The file is named after the two-letter code of the current UI culture and holds
				// one key=value line ending in CRLF.
				File.WriteAllText(Path.Combine(tmp, "Language", CultureInfo.CurrentUICulture.TwoLetterISOLanguageName + ".txt"), "_modulesTestKey=Aistrithe\r\n");
				AppSettingsHelper.NavsuiteStaticDataDirectory = tmp;
				// A key found in the table gives its text; a missing key gives back the default
				// passed in.
				Assert.Equal("Aistrithe", LT.Get("_modulesTestKey", "Translated"));
				Assert.Equal("Missing", LT.Get("_modulesTestMissing", "Missing"));
			}
			finally
			{
				Thread.CurrentThread.CurrentUICulture = ui;
				AppSettingsHelper.NavsuiteStaticDataDirectory = dir;
				// Runs only after both settings are restored, and removes the Language folder
				// along with everything under it.
				Directory.Delete(tmp, true);
			}
		}

		// Under a comma-decimal culture, to show the output is culture-invariant.
		[Theory]
		[InlineData(249.6, "250 m")]
		[InlineData(2500.0, "1.35 NM")]
		public void DistFmtWritesMetresOrNauticalMiles(double meters, string expected)
		{
			CultureInfo c = Thread.CurrentThread.CurrentCulture;
			try
			{
				Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
				// DistFmt picks a format string for the size of the distance, and the provider
				// fills it in. 249.6 m rounds to "250 m". 2500 m divided by 1852 is 1.3499, which
				// shows as "1.35 NM" with a point despite de-DE.
				Assert.Equal(expected, String.Format(NauticalFormatProvider.Instance, NauticalFormatProvider.DistFmt(meters), meters));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = c;
			}
		}
	}
}
