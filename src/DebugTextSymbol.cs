/*
 * Draws a text box fixed in pixels. The label is measured in a bold 12-point Arial font, a
 * rectangle of that size is filled and outlined at the stored point, and the text is drawn on top
 * in shared colours looked up by index.
 */
using Torrimex.Navsuite.UICanvas;
using Torrimex.Navsuite.Geo;
using System.Drawing;

namespace Torrimex.Navsuite.SharedUI
{
	public class DebugTextSymbol : IShape
	{
		private static Font _Font = new Font("Arial", 12, FontStyle.Bold);
		private UICanvas.Canvas _Canvas;
		private Point _Point;
		private string _Label;
		private int _Fg;	// shared index
		private int _Bg;	// shared index

		public DebugTextSymbol(UICanvas.Canvas canvas, Point point, int clrFg, int clrBg)
		{
			_Canvas = canvas;
			_Point = point;
			_Fg = clrFg;
			_Bg = clrBg;
		}

		public void Draw(IGlobeContext g)
		{
			// Dont need mercator check because sits on a fixed point
			Brush bg = g.GetSharedBrush(_Bg);
			Brush fg = g.GetSharedBrush(_Fg);
			Pen pen = g.GetSharedPen(_Fg);

			Graphics gfx = g.Graphics;

			// The box is sized from the label's measured size, truncated to whole pixels, so it
			// follows whatever label is currently set.
			SizeF sz = gfx.MeasureString(_Label, _Font);
			Rectangle r = new Rectangle(_Point.X, _Point.Y, (int)sz.Width, (int)sz.Height);
			gfx.FillRectangle(bg, r);
			gfx.DrawRectangle(pen, r);
			g.Graphics.DrawString(_Label, _Font, fg, _Point);
		}

		public bool Contains(IGlobeContext g, GlobePoint pos)
		{
			return false;
		}

		public string Label
		{
			get
			{
				return _Label;
			}

			set
			{
				_Label = value;
			}

		}


		public void Move(GlobePoint pos)
		{
		}

		public void OnRemove()
		{
		}
	}
}
