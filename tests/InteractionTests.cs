/*
 * Drives the canvas's interaction code with mouse events sent in through Chart.Fire. The tests
 * cover views pushed and popped by a mediator, panning at the edges in Rotary and Map modes,
 * zooming by dragging a frame, and a CanvasControl placed at a globe position. Timers run only
 * while Chart.Pump pumps messages, so some checks take real time and move the real mouse pointer.
 * UIMode is shared state, so every test that switches it to Rotary sets it back to Map in a
 * finally block.
 */
using System.Drawing;
using System.Windows.Forms;
using Torrimex.Navsuite.Common.UI;
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.SharedLocalModules;
using Torrimex.Navsuite.UICanvas;
using Xunit;
using static Torrimex.Navsuite.SharedUI.Tests.Chart;

namespace Torrimex.Navsuite.SharedUI.Tests
{
	/// <summary>
	/// Views, edge panning, drag zoom and canvas-hosted controls, driven by mouse events into the
	/// canvas.
	/// </summary>
	public class InteractionTests
	{
		/// <summary>
		/// Registers Chart with PanIH and Zoom with ZoomIH, each under the name of its soft-key
		/// panel. It answers every pane with its own canvas's view handler, so every push lands on
		/// that canvas.
		/// </summary>
		private class Mediator : AbstractUIMediator
		{
			internal readonly Canvas Canvas = NewCanvas(1);
			internal string Returned;

			internal Mediator()
			{
				ViewDef chart = new ViewDef("Chart", "chartKeys", vh => new PanIH());
				// The assignment sits inside the comparison, so the handler both records the
				// popped view's name and returns true when that name is not null.
				chart.ReturnHandler = (vh, popped) => (Returned = popped.Name) != null;
				Add(chart);
				Add(new ViewDef("Zoom", "zoomKeys", vh => new ZoomIH()));
			}

			protected override IViewHandler ViewHandler(PaneBaseControl form)
			{
				return Canvas.ViewHandler;
			}
		}

		/// <summary>
		/// Draws nothing; it exists only to check position, focus and the tick key.
		/// </summary>
		private class Marker : CanvasControl
		{
			internal Marker(Canvas canvas) : base(canvas)
			{
			}

			public override void Draw(IGlobeContext g)
			{
			}
		}

		/// <summary>
		/// A 400 × 400 canvas at resolution 1, with a Chart view whose PanIH takes the mouse.
		/// </summary>
		private static Canvas PanCanvas()
		{
			Canvas c = NewCanvas(1);
			AppView view = new AppView("Chart");
			view.InteractionHandler = new PanIH();
			c.ViewHandler.Push(view);
			return c;
		}

		[Fact]
		public void MediatorStacksViews()
		{
			Mediator m = new Mediator();
			Form window = new Form();
			PaneBaseControl pane = new PaneBaseControl();
			pane.ApplicationMenu = new SoftKeyMenu();
			Control chartKeys = new Panel(), zoomKeys = new Panel();
			chartKeys.Name = "chartKeys";
			zoomKeys.Name = "zoomKeys";
			pane.ApplicationMenu.Controls.AddRange(new Control[] {chartKeys, zoomKeys});
			// The panels must sit in a window that is shown, because Visible reads false while any
			// parent is hidden.
			window.Controls.Add(pane.ApplicationMenu);
			window.Show();

			// Pushing the view that is already on top a second time leaves the depth at 1.
			m.Push(pane, "Chart");
			m.Push(pane, "Chart");
			Assert.Equal(1, m.Canvas.ViewHandler.Depth);
			Assert.Same(m.Canvas, m.CurrentAppView(pane).InteractionHandler.Canvas);
			Assert.True(chartKeys.Visible && !zoomKeys.Visible);

			// PushBase puts Zoom on top but keeps the Chart keys showing until DisplayTop switches
			// the panels to the top view.
			m.PushBase(pane, "Zoom");
			Assert.IsType<ZoomIH>(m.CurrentAppView(pane).InteractionHandler);
			Assert.True(chartKeys.Visible);
			m.DisplayTop(pane);
			Assert.True(zoomKeys.Visible && !chartKeys.Visible);

			AppView top = m.CurrentAppView(pane);
			// With false, Replace keeps the existing Zoom view; with true, a new AppView takes its
			// place, and the depth stays at 2.
			m.Replace(pane, "Zoom", false);
			Assert.Same(top, m.CurrentAppView(pane));
			m.Replace(pane, "Zoom", true);
			Assert.NotSame(top, m.CurrentAppView(pane));
			Assert.Equal(2, m.Canvas.ViewHandler.Depth);

			// Popping one view hands the popped Zoom view to Chart's return handler. Pop with −1
			// takes the stack back to the single base view.
			m.Pop(pane, 1);
			Assert.Equal("Chart", m.CurrentAppView(pane).Name);
			Assert.Equal("Zoom", m.Returned);
			Assert.True(chartKeys.Visible && !zoomKeys.Visible);
			m.Push(pane, "Zoom");
			m.Pop(pane, -1);
			Assert.Equal(1, m.Canvas.ViewHandler.Depth);
			Assert.Equal("zoomKeys", m.GetViewDef("Zoom").PanelName);
			window.Dispose();
		}

		[Fact]
		public void EdgePanning()
		{
			Canvas c = PanCanvas();
			c.TopLayer.Add(new PanZone(c, 126));
			Bitmap b = Paint(c);
			Assert.NotEqual(Color.White.ToArgb(), b.GetPixel(5, 200).ToArgb());
			Assert.Equal(Color.White.ToArgb(), b.GetPixel(200, 200).ToArgb());
			SharedModuleManager.UIModeHandler.Mode = UIMode.Rotary;
			try
			{
				// A press in the west zone pans 50 m west at once, then every 100 ms.
				Fire(c, "MouseDown", Mouse(5, 200, MouseButtons.Left));
				// Center is in radians, so multiplying by 6,371,000 m gives metres; −50 m is one
				// pan step.
				Assert.Equal(-50, c.Center.Lon * 6371000, 6);
				Assert.Equal(Cursors.PanWest, c.Cursor);
				Assert.True(c.Panning);
				// 350 ms holds about three more 100 ms ticks, so the centre ends between 100 and
				// 250 m west; the range is left loose for timer jitter.
				Pump(350);
				Fire(c, "MouseUp", Mouse(5, 200, MouseButtons.Left));
				double lon = c.Center.Lon;
				Assert.InRange(lon * 6371000, -250, -100);
				Assert.False(c.Panning);
				// The centre must not move for another 150 ms, so the release has stopped the
				// timer.
				Pump(150);
				Assert.Equal(lon, c.Center.Lon);

				// Dragging out of the zone before the release ends the pan too.
				Fire(c, "MouseDown", Mouse(5, 200, MouseButtons.Left));
				Fire(c, "MouseMove", Mouse(200, 200, MouseButtons.Left));
				Fire(c, "MouseUp", Mouse(200, 200, MouseButtons.Left));
				Assert.False(c.Panning);
				lon = c.Center.Lon;

				// A press in the middle zone neither pans nor keeps the pan cursor.
				Fire(c, "MouseDown", Mouse(200, 200, MouseButtons.Left));
				Assert.Equal(lon, c.Center.Lon);
				Assert.Equal(Cursors.Cross, c.Cursor);
			}
			finally
			{
				SharedModuleManager.UIModeHandler.Mode = UIMode.Map;
			}

			// In Map mode hovering pans; each tick pans and moves the pointer out of the zone.
			c = PanCanvas();
			// The real pointer is placed in the north zone, because Map-mode ticks move the
			// pointer and the test reads it back afterwards.
			Cursor.Position = c.PointToScreen(new Point(200, 5));
			Fire(c, "MouseMove", Mouse(200, 5, MouseButtons.None));
			Assert.Equal(50, c.Center.Lat * 6371000, 6);
			Pump(300);
			// By 300 ms the centre is 100 m north in all, and the pointer has moved from y 5 to y
			// 25, out of the zone, so panning has stopped 300 ms later.
			Assert.Equal(100, c.Center.Lat * 6371000, 6);
			Assert.Equal(c.PointToScreen(new Point(200, 25)), Cursor.Position);
			Pump(300);
			Assert.False(c.Panning);
		}

		[Fact]
		public void DragZoom()
		{
			Canvas c = NewCanvas(1);
			AppView view = new AppView("Zoom");
			view.InteractionHandler = new ZoomIH();
			c.ViewHandler.Push(view);
			// The frame dragged from (100, 100) to (300, 260) has its middle at (200, 180), and
			// the zoom must centre there.
			GlobePoint target = c.GetContext().ToGlobe(new Point(200, 180));
			Fire(c, "MouseDown", Mouse(100, 100, MouseButtons.Left));
			Fire(c, "MouseMove", Mouse(300, 260, MouseButtons.Left));
			Cursor.Position = c.PointToScreen(new Point(300, 260));
			Bitmap b = Paint(c);
			Assert.True(Count(b, 121) > 100);	// edge length labels
			Assert.True(Count(b, 123) > 100);	// zoom factor
			Fire(c, "MouseUp", Mouse(300, 260, MouseButtons.Left));
			Assert.Equal(target.Lat, c.Center.Lat, 12);
			Assert.Equal(target.Lon, c.Center.Lon, 12);
			// Canvas diagonal over frame diagonal: 565.7 / 256.1.
			double factor = System.Math.Sqrt(400 * 400 * 2) / System.Math.Sqrt(200 * 200 + 160 * 160);
			Assert.Equal(factor, c.Resolution, 9);
			Assert.Equal(0, Count(Paint(c), 121));

			// A drag of 20 by 29 pixels must leave the resolution as it was.
			Fire(c, "MouseDown", Mouse(100, 100, MouseButtons.Left));
			Fire(c, "MouseMove", Mouse(120, 129, MouseButtons.Left));
			Fire(c, "MouseUp", Mouse(120, 129, MouseButtons.Left));
			Assert.Equal(factor, c.Resolution, 9);

			// A frame of the same 200 × 160 size, dragged from right to left, divides by the same
			// factor and brings the resolution back to 1.
			Fire(c, "MouseDown", Mouse(300, 100, MouseButtons.Left));
			Fire(c, "MouseMove", Mouse(100, 260, MouseButtons.Left));
			Fire(c, "MouseUp", Mouse(100, 260, MouseButtons.Left));
			Assert.Equal(1, c.Resolution, 9);
		}

		[Fact]
		public void CanvasControlKeepsPositionAndClicksWithTickKey()
		{
			Canvas c = PanCanvas();
			Marker marker = new Marker(c);
			// Converting (5, 200) with ToGlobe and back with ToDev must give the same pixel.
			GlobePoint west = c.GetContext().ToGlobe(new Point(5, 200));
			marker.Position = west;
			Assert.Equal(new Point(5, 200), c.GetContext().ToDev(marker.Position));
			Assert.False(marker.CanGetFocus);
			// In Rotary mode the marker can take focus. The tick key then pans one 50 m step
			// toward its west zone without starting a continuous pan.
			SharedModuleManager.UIModeHandler.Mode = UIMode.Rotary;
			try
			{
				Assert.True(marker.CanGetFocus);
				Assert.True(marker.HandleTickKey());
				Assert.Equal(-50, c.Center.Lon * 6371000, 6);
				Assert.False(c.Panning);
			}
			finally
			{
				SharedModuleManager.UIModeHandler.Mode = UIMode.Map;
			}
		}
	}
}
