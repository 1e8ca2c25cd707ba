/*
 * Paints the shapes that follow own ship into a 400 × 400 bitmap and checks palette colours at
 * chosen pixels. Chart.Ship feeds own ship at (0, 0), so it sits at the canvas centre. Resolution
 * works as pixels per metre: at 0.1, the 1852 m that 10 knots covers in six minutes is 185 pixels.
 * Tests that change the bearing mode or the route set them back in finally blocks.
 */
using System;
using System.Drawing;
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.SetupProperties;
using Torrimex.Navsuite.SharedLocalModules;
using Torrimex.Navsuite.UICanvas;
using Xunit;
using static Torrimex.Navsuite.SharedUI.Tests.Chart;

namespace Torrimex.Navsuite.SharedUI.Tests
{
	/// <summary>
	/// Shapes drawn from own-ship data fed through VoyageHandler.Update, own ship at the canvas
	/// centre (200, 200).
	/// </summary>
	public class OwnShipTests
	{
		public OwnShipTests()
		{
			// xUnit makes a new instance for each test, so these vessel settings are set again
			// before every one.
			SharedModuleManager.VesselSpecHandler.Length = 100;
			SharedModuleManager.VesselSpecHandler.PictureSize = 0;
		}

		[Fact]
		public void CompassAndOwnShipLines()
		{
			Canvas c = NewCanvas(0.01);
			BoatLines lines = new BoatLines(c, new PredictorSymbol(c, 124, 125));
			c.TopLayer.Add(lines);
			// Ground and water vectors both run 045 at 10 knots, with a variation of 30°.
			Ship(Vec(45, 10), Vec(45, 10), 30);
			Bitmap b = Paint(c);
			// At resolution 0.01 the ring is 90 pixels out. (257, 143) is 57 right and 57 up,
			// which is 045 from the centre; the beams lie at 135 and 315.
			Assert.True(Is(b, 290, 200, 153));	// ring
			Assert.True(Near(b, 257, 143, 150));	// heading line at 045
			Assert.True(Is(b, 221, 221, 118));	// starboard beam
			Assert.True(Is(b, 179, 179, 119));	// port beam
			Assert.True(Near(b, 200, 150, 151));	// north spoke
			Assert.True(Near(b, 240, 200, 152));	// east spoke
			// Own ship can be hit with the mouse at (207, 207) but not at (208, 208).
			Assert.True(lines.Contains(c.GetContext(), c.GetContext().ToGlobe(new Point(207, 207))));
			Assert.False(lines.Contains(c.GetContext(), c.GetContext().ToGlobe(new Point(208, 208))));

			GlobalProperties.Instance.PositionBearingMode = BearingMode.Magnetic;
			try
			{
				// A variation of 30 turns north to 030 on the screen.
				b = Paint(c);
				// (225, 157) is 25 right and 43 up, about 030 from the centre.
				Assert.True(Near(b, 225, 157, 151));
				Assert.False(Near(b, 200, 150, 151));
				Assert.True(Near(b, 257, 143, 150));

				// Without a variation, north goes back to 000 and the heading line at 045 is no
				// longer drawn.
				Ship(Vec(45, 10), Vec(45, 10), null);
				b = Paint(c);
				Assert.True(Near(b, 200, 150, 151));
				Assert.False(Near(b, 257, 143, 150));
			}
			finally
			{
				GlobalProperties.Instance.PositionBearingMode = BearingMode.True;
			}

			// At resolution 0.0005 the north spoke is still drawn but the east spoke is not.
			c.Resolution = 0.0005;
			b = Paint(c);
			Assert.True(Near(b, 200, 150, 151));
			Assert.False(Near(b, 240, 200, 152));
		}

		[Fact]
		public void BoatSymbolTurnsAndSizesHull()
		{
			Canvas c = NewCanvas(1);
			c.Azimuth = Angle.FromDeg(30);
			BoatSymbol boat = new BoatSymbol(c, new PredictorSymbol(c, 124, 125));
			c.TopLayer.Add(boat);
			// Heading 120 on a chart turned to 030: the bow points right, starboard down.
			Ship(Vec(30, 10), Vec(120, 10), null);
			Bitmap b = Paint(c);
			Assert.True(Is(b, 220, 205, 154));
			Assert.True(Is(b, 200, 230, 156));
			Assert.True(Is(b, 200, 170, 157));
			// At picture size 0 the hull stops short of x 260; at picture size 150 it reaches x
			// 260.
			Assert.False(Is(b, 260, 203, 154));
			Assert.True(Near(b, 200, 100, 124));

			SharedModuleManager.VesselSpecHandler.PictureSize = 150;
			Assert.True(Is(Paint(c), 260, 203, 154));

			// With every vector null, no predictor line is drawn, and Move throws
			// ApplicationException.
			Ship(null, null, null);
			b = Paint(c);
			Assert.True(Is(b, 209, 204, 154));
			Assert.True(Is(b, 214, 200, 155));
			Assert.Equal(0, Count(b, 124));
			Assert.Throws<ApplicationException>(() => boat.Move(At(1, 1)));
		}

		[Fact]
		public void PredictorLineWithMinuteMarks()
		{
			Canvas c = NewCanvas(0.1);
			PredictorSymbol predictor = new PredictorSymbol(c, 124, 125);
			predictor.MinuteMarks = true;
			c.TopLayer.Add(predictor);
			// Six minutes at 10 knots is 1852 m, 185 pixels east; a mark every 30.8 pixels.
			Ship(Vec(90, 10), null, null);
			Bitmap b = Paint(c);
			// The line ends 180 pixels out at x 380, not at x 390. (354, 200) is the fifth mark, 5
			// × 30.8 = 154 pixels out, and no mark is drawn near the first one at 231.
			Assert.True(Is(b, 380, 200, 124));
			Assert.True(Near(b, 354, 200, 125));
			Assert.False(Near(b, 231, 200, 125));
			Assert.False(Is(b, 390, 200, 124));

			// At 0.4 knots, six minutes is 74 m, 7 pixels, and no predictor pixel is drawn.
			Ship(Vec(90, 0.4), null, null);
			Assert.Equal(0, Count(Paint(c), 124));
		}

		[Fact]
		public void ShapeSelectorDrawsAndHitsTheSelectedShape()
		{
			Canvas c = NewCanvas(1);
			IGlobeContext g = c.GetContext();
			int pick = 0;
			PositionMarker a = new PositionMarker(120, 118, 120, g.ToGlobe(new Point(100, 100)));
			PositionMarker b = new PositionMarker(120, 119, 120, g.ToGlobe(new Point(300, 300)));
			// The delegate chooses the shape that is drawn and hit: a is drawn in colour 118, b in
			// colour 119.
			ShapeSelector selector = new ShapeSelector(() => pick, a, b);
			c.TopLayer.Add(selector);
			Assert.Equal(0, Count(Paint(c), 119));
			pick = 1;
			Assert.Equal(0, Count(Paint(c), 118));
			Assert.True(selector.Contains(g, g.ToGlobe(new Point(300, 305))));
			Assert.False(selector.Contains(g, g.ToGlobe(new Point(100, 105))));

			// Move is made with b selected, yet a also shows at (205, 55) afterwards, so both
			// shapes move.
			selector.Move(g.ToGlobe(new Point(200, 50)));
			Assert.True(Is(Paint(c), 205, 55, 119));
			pick = 0;
			Assert.True(Is(Paint(c), 205, 55, 118));
			// Without a delegate, the shape is chosen by Select.
			ShapeSelector chosen = new ShapeSelector(a, b);
			chosen.Select(0);
			Assert.True(chosen.Contains(g, a.Position));

			Ship(null, null, null);
			// BoatShapeSelector hands out the very Position object held by the shared
			// VoyageHandler.
			BoatShapeSelector boats = new BoatShapeSelector(() => 0, new BoatLines(c, null), new BoatSymbol(c, null));
			Assert.Same(SharedModuleManager.VoyageHandler.Position, boats.Position);
		}

		[Fact]
		public void RouteLinePenFollowsCrossTrackError()
		{
			Canvas c = NewCanvas(0.01);
			c.TopLayer.Add(new NavigationSymbol());
			VoyageHandler voyage = SharedModuleManager.VoyageHandler;
			try
			{
				// A leg from 0.1° south to 0.1° north through own ship is drawn in colour 120
				// while own ship is on the track.
				voyage.SetRoute(Guid.NewGuid(), At(-0.1, 0), At(0.1, 0));
				Ship(null, null, null);
				Bitmap b = Paint(c);
				Assert.True(Count(b, 120) > 50);
				Assert.True(Near(b, 214, 89, 120));	// circle at the destination
				// 111 m east of a leg sailed north is to starboard: the port pen.
				voyage.Update(At(0, 0.001), null, null, null);
				Assert.True(Count(Paint(c), 119) > 50);
				voyage.Update(At(0, -0.001), null, null, null);
				Assert.True(Count(Paint(c), 118) > 50);
				// Clearing the route removes the leg, and the colour 118 with it.
				voyage.SetRoute(Guid.Empty, At(0, 0), At(0, 0));
				Assert.Equal(0, Count(Paint(c), 118));
			}
			finally
			{
				voyage.SetRoute(Guid.Empty, At(0, 0), At(0, 0));
			}
		}

		[Fact]
		public void OverlayImageAtOwnShipTurnedAndScaled()
		{
			Canvas c = NewCanvas(1);
			Bitmap image = new Bitmap(20, 10);
			using(Graphics g = Graphics.FromImage(image))
				g.Clear(Color.Magenta);
			OverlayImage overlay = new OverlayImage(c);
			overlay.Bitmap = image;
			// Factor 2 makes the 20 × 10 image 40 × 20. Turned upright, it spans 20 pixels across
			// and 40 down, so a pixel 15 below the centre is magenta while one 15 to the right is
			// white.
			overlay.Factor = 2;
			c.TopLayer.Add(overlay);
			Ship(null, Vec(90, 5), null);
			// 40 by 20 pixels, turned upright by the heading of 090.
			Bitmap b = Paint(c);
			Assert.Equal(Color.Magenta.ToArgb(), b.GetPixel(200, 215).ToArgb());
			Assert.Equal(Color.White.ToArgb(), b.GetPixel(215, 200).ToArgb());
		}
	}
}
