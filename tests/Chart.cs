using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.SharedLocalModules;
using Torrimex.Navsuite.UICanvas;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Torrimex.Navsuite.SharedUI.Tests
{
	/// <summary>
	/// A 400 x 400 white canvas on the shipped Normal palette, painted into a bitmap; mouse events
	/// go in through the Control's own handlers.
	/// </summary>
	internal static class Chart
	{
		internal const double Deg = Math.PI / 180;

		internal static Canvas NewCanvas(double resolution)
		{
			NSPalette.SetUp();
			Canvas c = new Canvas();
			c.Size = new Size(400, 400);
			c.BackColor = Color.White;
			c.Resolution = resolution;
			return c;
		}

		internal static GlobePoint At(double latDeg, double lonDeg)
		{
			return new GlobePoint(latDeg * Deg, lonDeg * Deg);
		}

		internal static Vector? Vec(double course, double knots)
		{
			return new Vector(Course.FromDeg(course), Speed.FromKnots(knots));
		}

		/// <summary>
		/// Own ship at (0, 0), as the sensor feed gives it.
		/// </summary>
		internal static void Ship(Vector? ground, Vector? water, double? magVar)
		{
			SharedModuleManager.VoyageHandler.Update(At(0, 0), ground, water, magVar.HasValue ? Angle.FromDeg(magVar.Value) : (Angle?)null);
		}

		internal static Bitmap Paint(Canvas c)
		{
			Bitmap b = new Bitmap(c.Width, c.Height);
			using(Graphics g = Graphics.FromImage(b))
			{
				g.Clear(c.BackColor);
				Fire(c, "Paint", new PaintEventArgs(g, c.ClientRectangle));
			}
			return b;
		}

		internal static bool Is(Bitmap b, int x, int y, int index)
		{
			return b.GetPixel(x, y).ToArgb() == Palette.GetColor(index).ToArgb();
		}

		/// <summary>
		/// Whether index's colour is at or next to (x, y), for lines one pixel wide.
		/// </summary>
		internal static bool Near(Bitmap b, int x, int y, int index)
		{
			for(int dx = -1; dx <= 1; dx++)
				for(int dy = -1; dy <= 1; dy++)
					if(Is(b, x + dx, y + dy, index))
						return true;
			return false;
		}

		internal static int Count(Bitmap b, Color colour)
		{
			int n = 0;
			for(int x = 0; x < b.Width; x++)
				for(int y = 0; y < b.Height; y++)
					if(b.GetPixel(x, y).ToArgb() == colour.ToArgb())
						n++;
			return n;
		}

		internal static int Count(Bitmap b, int index)
		{
			return Count(b, Palette.GetColor(index));
		}

		internal static void Fire(Control c, string evt, EventArgs e)
		{
			typeof(Control).GetMethod("On" + evt, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] {e});
		}

		internal static MouseEventArgs Mouse(int x, int y, MouseButtons button)
		{
			return new MouseEventArgs(button, 1, x, y, 0);
		}

		/// <summary>
		/// Runs the message loop, and with it the timers, for ms milliseconds.
		/// </summary>
		internal static void Pump(int ms)
		{
			Stopwatch sw = Stopwatch.StartNew();
			while(sw.ElapsedMilliseconds < ms)
			{
				Application.DoEvents();
				Thread.Sleep(5);
			}
		}
	}
}
