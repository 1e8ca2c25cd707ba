/*
 * Checks the canvas projection and the shapes drawn on it. Each test builds a canvas with the
 * statically imported Chart helpers, adds shapes to its TopLayer, paints it into a bitmap, and
 * checks pixels, palette-index counts or hit tests. Pixel positions assume the canvas centre at
 * 200,200 and the far corner at 399,399.
 */
using System.Drawing;
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.UICanvas;
using Xunit;
using static Torrimex.Navsuite.SharedUI.Tests.Chart;

namespace Torrimex.Navsuite.SharedUI.Tests
{
	/// <summary>
	/// Shapes at fixed globe or device positions and the projection under them.
	/// </summary>
	public class ShapeTests
	{
		[Fact]
		public void ProjectionRoundTripsWithTurnedAzimuth()
		{
			Canvas c = NewCanvas(0.05);
			c.Center = At(55, 12);
			c.Azimuth = Angle.FromDeg(30);
			IGlobeContext g = c.GetContext();
			Point p = g.ToDev(At(55.01, 12.02));
			// A whole device pixel must survive a trip to globe coordinates and back.
			Assert.Equal(p, g.ToDev(g.ToGlobe(p)));
			// A point due north at azimuth 30 lies up and to the left of the centre, at 30 degrees.
			Point n = g.ToDev(At(55.1, 12));
			// -tan 30° is -0.577, compared to two decimals.
			Assert.Equal(-0.577, (n.X - 200) / (double)(200 - n.Y), 2);
			// 0.1 degree is 11,119.5 m, 556 pixels at 0.05 pixels a metre.
			Assert.InRange(System.Math.Sqrt((n.X - 200) * (n.X - 200) + (n.Y - 200) * (n.Y - 200)), 554, 558);
		}

		[Fact]
		public void MarkersDrawAtTheirPositionAndHitWithinTenPixels()
		{
			Canvas c = NewCanvas(1);
			IGlobeContext g = c.GetContext();
			GeoSymbol geo = new GeoSymbol(g.GetSharedPen(119), g.ToGlobe(new Point(100, 100)));
			PositionMarker marker = new PositionMarker(120, 118, 119, g.ToGlobe(new Point(300, 300)));
			c.TopLayer.Add(geo);
			c.TopLayer.Add(marker);
			c.TopLayer.Add(new PositionMarker(120, 118, g.ToGlobe(new Point(100, 300))));
			Bitmap b = Paint(c);
			// The pixel 5 right and 5 above the symbol's point must carry its pen index.
			Assert.True(Is(b, 105, 95, 119));
			Assert.True(Is(b, 305, 294, 118));
			// The three-argument marker outlines its circle, 10 pixels out, in the outline index.
			Assert.True(Near(b, 107, 307, 118));
			// Offset 8,-6 is exactly 10 pixels away, so it still hits; 312,300 is 12 away and
			// misses.
			Assert.True(geo.Contains(g, g.ToGlobe(new Point(108, 94))));
			Assert.False(marker.Contains(g, g.ToGlobe(new Point(312, 300))));

			marker.Move(g.ToGlobe(new Point(200, 300)));
			b = Paint(c);
			Assert.True(Is(b, 205, 294, 118));
			// After Move, the old spot must be redrawn without the marker.
			Assert.False(Is(b, 305, 294, 118));
			Assert.True(marker.Contains(g, g.ToGlobe(new Point(208, 294))));
		}

		[Fact]
		public void ObjectInfoBoxFitsInsideCanvas()
		{
			Canvas c = NewCanvas(1);
			ChartObjectInfo info = new ChartObjectInfo("Buoy", "Buoy, green, flashing every three seconds");
			ObjectInfoShape shape = new ObjectInfoShape(c, c.GetContext().ToGlobe(new Point(395, 395)), info, 120, 118);
			c.TopLayer.Add(shape);
			Bitmap b = Paint(c);
			// Palette index 118 is the box colour passed to the shape.
			int longBox = Count(b, 118);
			// Placed 20 pixels below 395, the box would lie off the canvas without the fit.
			Assert.True(longBox > 0);

			shape.LongInfo = false;
			int shortBox = Count(Paint(c), 118);
			// The short text must give a visibly smaller box, at most half the long one.
			Assert.InRange(shortBox, 1, longBox / 2);

			c.TopLayer.Remove(shape);
			c.TopLayer.Add(new ObjectInfoShape(c, c.GetContext().ToGlobe(new Point(200, 450)), info, 120, 118));
			// An anchor at y 450 lies below the canvas, and nothing of the box is drawn.
			Assert.Equal(0, Count(Paint(c), 118));
		}

		[Fact]
		public void ResolutionGridMarksOnlyAtLargeScaleNorthUp()
		{
			// 96 dpi / 0.0254 / 1500: a scale of 1:1500.
			Canvas c = NewCanvas(2.52);
			c.TopLayer.Add(new ResolutionGrid(c));
			Bitmap b = Paint(c);
			// A grid step of 1/6000 degree is 18.5 m, 46.7 pixels: about 9 by 9 marks.
			Assert.InRange(Count(b, Color.Black), 60 * 8, 110 * 8);
			// A mark lands on the centre pixel.
			Assert.Equal(Color.Black.ToArgb(), b.GetPixel(199, 199).ToArgb());

			c.Azimuth = Angle.FromDeg(10);
			Assert.Equal(0, Count(Paint(c), Color.Black));
			c.Azimuth = Angle.FromDeg(0);
			c.Resolution = 2;
			// At 2 pixels a metre the scale is 96 / 0.0254 / 2, about 1:1890, too small for marks.
			Assert.Equal(0, Count(Paint(c), Color.Black));
		}

		[Fact]
		public void DebugOverlays()
		{
			Canvas c = NewCanvas(1);
			c.TopLayer.Add(new CenterSymbol(c));
			CounterSymbol counter = new CounterSymbol();
			c.TopLayer.Add(counter);
			DebugTextSymbol text = new DebugTextSymbol(c, new Point(300, 10), 120, 118);
			text.Label = "debug";
			c.TopLayer.Add(text);
			Bitmap b = Paint(c);
			// These red pixels lie 50 right of and 40 above the centre.
			Assert.Equal(Color.Red.ToArgb(), b.GetPixel(250, 200).ToArgb());
			Assert.Equal(Color.Red.ToArgb(), b.GetPixel(200, 160).ToArgb());
			Assert.True(Is(b, 301, 11, 118));
			Assert.True(Is(b, 300, 10, 120));

			// Painting the unchanged canvas again must change pixels in the block x 0 to 39, y 15
			// to 39.
			Bitmap second = Paint(c);
			int changed = 0;
			for(int x = 0; x < 40; x++)
				for(int y = 15; y < 40; y++)
					if(b.GetPixel(x, y) != second.GetPixel(x, y))
						changed++;
			Assert.True(changed > 0);
		}

		[Fact]
		public void CanvasAreaOfCornersEdgesAndMiddle()
		{
			Canvas c = NewCanvas(1);
			Assert.Equal(CanvasArea.West | CanvasArea.North, PanZone.GetCanvasArea(c, 0, 0));
			Assert.Equal(CanvasArea.East | CanvasArea.South, PanZone.GetCanvasArea(c, 399, 399));
			// Row 19 still counts as the north edge at the default zone size.
			Assert.Equal(CanvasArea.Center | CanvasArea.North, PanZone.GetCanvasArea(c, 200, 19));
			Assert.Equal(CanvasArea.East | CanvasArea.Middle, PanZone.GetCanvasArea(c, 385, 200));
			Assert.Equal(CanvasArea.None, PanZone.GetCanvasArea(c, 20, 380));
			Assert.False(PanZone.Contains(c, 200, 200));
			c.PanZoneSize = 0;
			// A zone size of 0 turns off even the corner.
			Assert.Equal(CanvasArea.None, PanZone.GetCanvasArea(c, 0, 0));
		}

		[Fact]
		public void FrameValidity()
		{
			Frame f = new Frame(NewCanvas(1), FrameMode.Free);
			f.Start(50, 50);
			Assert.False(f.Valid());
			f.To(51, 40);
			Assert.True(f.Valid());
			// TopLeft takes the smaller x and smaller y of the two points.
			Assert.Equal(new Point(50, 40), f.TopLeft);
			f.Mode = FrameMode.Minimum;
			f.Minimum = 30;
			// With a minimum of 30, the 1 by 10 frame is too small.
			Assert.False(f.Valid());
			f.To(20, 80);
			// From 50,50 to 20,80 is 30 by 30, just enough.
			Assert.True(f.Valid());
			f.To(20, 79);
			// A height of 29 falls one short.
			Assert.False(f.Valid());
		}
	}
}
