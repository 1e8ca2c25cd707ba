/*
 * Shows a chart object's long or short info text in a filled, outlined box placed below its globe
 * position and pushed inside the canvas client area. Nothing is drawn when the canvas does not
 * contain the position, and the context's graphics settings are restored even if drawing throws.
 */
using System;
using Torrimex.Navsuite.UICanvas;
using Torrimex.Navsuite.Geo;
using System.Drawing;		// Graphics

using Torrimex.Navsuite.SharedLocalModules;


namespace Torrimex.Navsuite.SharedUI
{
	public class ObjectInfoShape : IShape
	{
		private UICanvas.Canvas _Canvas;
		private GlobePoint _Pos;
		private ChartObjectInfo _Info;
		private bool _Long;
		private int _TextColor;
		private int _FillColor;


		public ObjectInfoShape(UICanvas.Canvas canvas, GlobePoint pos, ChartObjectInfo info, int fg, int bg)
		{
			_Canvas = canvas;
			_Pos = pos;
			_Info = info;
			_Long = true;
			_TextColor = fg;
			_FillColor = bg;
		}

		public bool LongInfo
		{
			set
			{
				_Long = value;
			}


		}

		#region IShape Members

		public void Draw(IGlobeContext g)
		{
			if (!_Canvas.Contains(_Pos))
			{
				return;
			}

			IGraphicsSettings s = g.Save();
			try
			{
				string txt = _Long ? _Info.LongInfo : _Info.ShortInfo;
				Graphics gfx = g.Graphics;
				SizeF sz = gfx.MeasureString(txt, g.Font);
				Size szCP = new Size(Convert.ToInt32(sz.Width), Convert.ToInt32(sz.Height));
				Point devP = g.ToDev(_Pos);
				Point corner = devP;
				// The box is centred horizontally on the object's device point with its top edge
				// 20 pixels below it; for text 100 pixels wide at (300, 200), the corner starts at
				// (250, 220) before RectUtils.Fit adjusts it.
				corner.Offset(szCP.Width / -2, 20);
				Rectangle rIn = new Rectangle(corner, szCP);
				corner = RectUtils.Fit(_Canvas.ClientRectangle, rIn);
				Rectangle r1 = new Rectangle(corner, szCP);
				gfx.FillRectangle(g.GetSharedBrush(_FillColor), r1);
				gfx.DrawRectangle(g.GetSharedPen(_TextColor), r1);
				gfx.DrawString(txt, g.Font, g.GetSharedBrush(_TextColor), corner.X, corner.Y);
			}
			finally
			{
				g.Restore(s);
			}
		}

		public bool Contains(IGlobeContext g, GlobePoint pos) { return false; }
		public string Label
		{
			get
			{
				return _Info.LongInfo;
			}
			set
			{
			}
		}
		public void Move(GlobePoint pos)
		{
		}
		public void OnRemove()
		{ }

		#endregion
	}

}
