// The example host: a chart window put together from the library. The own-ship data and the
// route set once in Main stand in for the sensor feed and route planning of a ship's system.
using System;
using System.Drawing;
using System.Windows.Forms;

using Torrimex.Navsuite.Common.UI;
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.SharedLocalModules;
using Torrimex.Navsuite.SharedUI;
using Torrimex.Navsuite.UICanvas;

namespace ChartView
{
	/// <summary>
	/// The chart view pans at the edges; the zoom view zooms into a dragged frame.
	/// </summary>
	public class ChartMediator : AbstractUIMediator
	{
		/// <summary>
		/// Kept so that ViewHandler can hand every pane the canvas's own view handler.
		/// </summary>
		private readonly Canvas _Canvas;

		public ChartMediator(Canvas canvas)
		{
			_Canvas = canvas;
			// The second argument of each view matches the Name that KeyPanel gives a soft key
			// panel in Main: ChartKeys for the panning view, ZoomKeys for the zoom view.
			Add(new ViewDef("Chart", "ChartKeys", vh => new PanIH()));
			Add(new ViewDef("Zoom", "ZoomKeys", vh => new ZoomIH()));
		}

		/// <summary>
		/// Ignores form: every pane gets the canvas's view handler, whose Handler receives the
		/// canvas's mouse moves, enters and leaves.
		/// </summary>
		protected override IViewHandler ViewHandler(PaneBaseControl form)
		{
			return _Canvas.ViewHandler;
		}
	}

	public static class Program
	{
		/// <summary>
		/// GlobePoint takes radians, so positions are written in degrees times Deg; 57.70 * Deg is
		/// about 1.0071 rad.
		/// </summary>
		private const double Deg = Math.PI / 180;

		[STAThread]
		public static void Main()
		{
			NSPalette.SetUp();
			GlobePoint ship = new GlobePoint(57.70 * Deg, 11.90 * Deg);
			VoyageHandler voyage = SharedModuleManager.VoyageHandler;
			// Both vectors and the variation are given, so the ground vector and the heading count
			// as reliable, and Heading reads the water course of 35 degrees.
			voyage.Update(ship, new Vector(Course.FromDeg(40), Speed.FromKnots(12)), new Vector(Course.FromDeg(35), Speed.FromKnots(11)), Angle.FromDeg(4));
			voyage.SetRoute(Guid.NewGuid(), new GlobePoint(57.68 * Deg, 11.87 * Deg), new GlobePoint(57.72 * Deg, 11.94 * Deg));
			SharedModuleManager.VesselSpecHandler.Length = 120;

			Canvas canvas = new Canvas();
			canvas.Dock = DockStyle.Fill;
			canvas.BackColor = Color.White;
			canvas.Center = ship;
			// At 0.1 pixels per metre, MapScale is 96 / 0.0254 / 0.1, about 1:37,800.
			canvas.Resolution = 0.1;
			PredictorSymbol predictor = new PredictorSymbol(canvas, 124, 125);
			predictor.MinuteMarks = true;
			canvas.TopLayer.Add(new PanZone(canvas, 126));
			canvas.TopLayer.Add(new BoatLines(canvas, predictor));
			canvas.TopLayer.Add(new NavigationSymbol());

			PaneBaseControl pane = new PaneBaseControl();
			pane.Dock = DockStyle.Fill;
			pane.ApplicationMenu = new SoftKeyMenu();
			pane.ApplicationMenu.Dock = DockStyle.Bottom;
			pane.ApplicationMenu.Height = 40;
			ChartMediator mediator = new ChartMediator(canvas);
			pane.ApplicationMenu.Controls.Add(KeyPanel("ChartKeys", "Zoom", delegate { mediator.Push(pane, "Zoom"); }));
			pane.ApplicationMenu.Controls.Add(KeyPanel("ZoomKeys", "Back", delegate { mediator.Pop(pane, 1); }));
			// A control added first is docked last, so the 40-pixel menu takes the bottom and the
			// canvas fills the rest.
			pane.Controls.Add(canvas);
			pane.Controls.Add(pane.ApplicationMenu);

			Form window = new Form();
			window.Text = "Chart";
			window.ClientSize = new Size(800, 640);
			window.Controls.Add(pane);
			// Pushed before Application.Run so the window opens in the panning view.
			mediator.Push(pane, "Chart");
			Application.Run(window);
		}

		private static Panel KeyPanel(string name, string key, EventHandler click)
		{
			Panel panel = new Panel();
			panel.Name = name;
			panel.Dock = DockStyle.Fill;
			Button button = new Button();
			button.Text = key;
			button.Click += click;
			panel.Controls.Add(button);
			return panel;
		}
	}
}
