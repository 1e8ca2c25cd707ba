/*
 * Draws a red circle with a cross through it at the device point of the canvas centre, then
 * restores the context's graphics settings; as a shape it is never hit, has an empty label and
 * ignores moves.
 */
using Torrimex.Navsuite.Geo;
using System.Drawing;
using Torrimex.Navsuite.UICanvas;

namespace Torrimex.Navsuite.SharedUI
{
	/// <summary>
	/// This small symbol is drawn in the center of its associated canvas
	/// </summary>
	public class CenterSymbol : IShape
	{
		protected UICanvas.Canvas _Canvas;

		public CenterSymbol(UICanvas.Canvas canvas)
		{
			_Canvas = canvas;
		}

		#region IShape Members
		/// <summary>
		/// Radius of the circle and size of the cross; the base gives 50, and subclasses may
		/// override it.
		/// </summary>
		protected virtual int Radius()
		{
			return 50;
		}

		public bool Contains(IGlobeContext g, GlobePoint pos)
		{
			return false;
		}

		public string Label
		{
			get
			{
				return "";
			}
			set
			{
			}
		}

		public void Move(GlobePoint pos)
		{
		}

		public void Draw(IGlobeContext g)
		{
			int r = Radius();
			IGraphicsSettings s = g.Save();
			g.Pen = System.Drawing.Pens.Red;
			g.Brush = null;
			Point p = g.ToDev(_Canvas.Center);
			g.DrawCircle(p, r);

			g.Pen = System.Drawing.Pens.Red;
			g.DrawCross(p, r, false);
			g.Restore(s);
		}

		public void OnRemove()
		{
		}
		#endregion
	}
}
