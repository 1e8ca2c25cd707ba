/*
 * Splits the canvas's visible rectangle into edge bands PanZoneSize pixels wide and classifies
 * points into the nine resulting areas for PanIH. As a shape it fills those bands with a shared
 * brush, recomputing them on each draw so they follow the current visible rectangle and band size.
 */
using System.Drawing;
using System.Windows.Forms;

using Torrimex.Navsuite.Common;
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.UICanvas;
using Torrimex.Toolkit.ExceptionManagement;

namespace Torrimex.Navsuite.SharedUI
{
	public class PanZone : IShape
	{
		/// <summary>
		/// Reused by every Draw; holds the top, bottom, left and right strips in that order.
		/// </summary>
		private readonly Rectangle[] _Negative = new Rectangle[4];
		private Canvas _Canvas;
		private int _FillIndex;
		public PanZone(Canvas canvas, int fillIndex)
		{
			_FillIndex = fillIndex;
			_Canvas = canvas;
		}
		public static CanvasArea GetCanvasArea(Canvas canvas, int x, int y)
		{
			// Special case
			int panZoneSize = canvas.PanZoneSize;
			// A band size of 0 turns panning off, and every point is None.
			if(panZoneSize == 0)
				return CanvasArea.None;
			Rectangle visibleRect = canvas.VisibleRectangle;
			int w = visibleRect.Width;
			int h = visibleRect.Height;
			CanvasArea direction;
			// With visible X = 0, width 400 and band 20, x up to 19 is West, 20 to 380 is Center
			// and 381 onward is East; rows split the same way.
			if(x < visibleRect.X + panZoneSize)
				direction = CanvasArea.West;
			else if(x <= visibleRect.X + w - panZoneSize)
				direction = CanvasArea.Center;
			else
				direction = CanvasArea.East;
			// The row is added numerically onto the column value, and PanIH matches the sums
			// against unions such as Center | North, so the enum's values must keep the two equal.
			if(y < visibleRect.Y + panZoneSize)
				++direction;	// North = West + 1
			else if(y <= visibleRect.Y + h - panZoneSize)
				direction += 2;	// Middle
			else
				direction += 4;	// South = West + 4
			return direction;
		}
		/// <summary>
		/// Moves the screen cursor one band width away from each edge named in direction:
		/// North|West with band 20 takes client point (5, 5) to (25, 25).
		/// </summary>
		public static void UnpanCursor(Canvas canvas, CanvasArea direction)
		{
			Point p = canvas.PointToClient(Cursor.Position);
			int xNew = p.X;
			int yNew = p.Y;
			int dx = 0, dy = 0;
			int panZoneSize = canvas.PanZoneSize;
			if((direction & CanvasArea.North) != 0)
			{
				dy = panZoneSize;
			}
			else if((direction & CanvasArea.South) != 0)
			{
				dy = -panZoneSize;
			}
			yNew += dy;
			if((direction & CanvasArea.West) != 0)
			{
				dx = panZoneSize;
			}
			else if((direction & CanvasArea.East) != 0)
			{
				dx = -panZoneSize;
			}
			xNew += dx;
			Cursor.Position = canvas.PointToScreen(new Point(xNew, yNew));
		}
		public static bool Contains(Canvas canvas, int x, int y)
		{
			return GetCanvasArea(canvas, x, y) != CanvasArea.None;
		}
		#region IShape Members
		public bool Contains(IGlobeContext g, GlobePoint pos)
		{
			return false;
		}
		public void OnRemove()
		{
		}
		public string Label
		{
			get{return null;}
			set{}
		}
		public void Move(GlobePoint pos)
		{
		}

		public void Draw(IGlobeContext g)
		{
			CalcNegativeSpace();
			Brush b = g.GetSharedBrush(_FillIndex);
			g.Graphics.FillRectangles(b, _Negative);
		}
		#endregion
		private void CalcNegativeSpace()
		{
			int panZoneSize = _Canvas.PanZoneSize;
			Rectangle visibleRect = _Canvas.VisibleRectangle;
			int h = visibleRect.Height;
			int bottomY = visibleRect.Y + visibleRect.Height - panZoneSize;
			_Negative[0] = new Rectangle(visibleRect.X, visibleRect.Y, visibleRect.Width, panZoneSize);
			_Negative[1] = new Rectangle(visibleRect.X, bottomY, visibleRect.Width, panZoneSize);
			// The side strips start below the top strip and are two bands shorter, so the four
			// rectangles cover the border without overlapping at the corners.
			_Negative[2] = new Rectangle(visibleRect.X, visibleRect.Y + panZoneSize, panZoneSize, h - 2 * panZoneSize);
			_Negative[3] = new Rectangle(visibleRect.X + visibleRect.Width - panZoneSize, visibleRect.Y + panZoneSize, panZoneSize, h - 2 * panZoneSize);
		}
	}
}
