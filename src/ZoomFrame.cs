/*
 * Extends Frame to annotate the zoom rectangle when labels are enabled and the frame is valid. The
 * frame's corners are converted to globe points, the length GlobeCalc gives for each side is
 * printed on that edge using the nautical format provider, and a zoom factor is shown above the
 * mouse cursor, all using colours from the frame's brush set.
 */
using System;
using Torrimex.Navsuite.UICanvas;
using System.Drawing;
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.Common.UnitConversion;

namespace Torrimex.Navsuite.SharedUI
{
	public class ZoomFrame : Frame
	{
		private bool _LabelsEnabled;
		public ZoomFrame(Canvas canvas, FrameMode mode, bool enableLabels)
			: base(canvas, mode)
		{
			_LabelsEnabled = enableLabels;
		}

		public bool LabelsEnabled
		{
			set
			{
				_LabelsEnabled = value;
			}
		}

		public override void Draw(Graphics gg)
		{
			IGlobeContext gc = _Canvas.GetContext();
			Font font = gc.Font;
			// The base class draws the frame before any label, so the labels are painted over it.
			base.Draw(gg);

			if (_LabelsEnabled && Valid())
			{
				Point topLeft = TopLeft;
				Point bottomRight = BottomRight;
				Point topRight = new Point(bottomRight.X, topLeft.Y);
				Point bottomLeft = new Point(topLeft.X, bottomRight.Y);

				// global positions
				GlobePoint gTL = gc.ToGlobe(topLeft);
				GlobePoint gTR = gc.ToGlobe(topRight);
				GlobePoint gBL = gc.ToGlobe(bottomLeft);
				GlobePoint gBR = gc.ToGlobe(bottomRight);

				// distances
				IGlobeCalc calc = GlobeCalc.Instance(0);
				Distance dLatAlongTop = calc.Length(gTL, gTR);
				Distance dLatAlongBottom = calc.Length(gBL, gBR);
				Distance dLonAlongLeft = calc.Length(gTL, gBL);
				Distance dLonAlongRight = calc.Length(gTR, gBR);

				// colours
				Brush bgBrush = _BrushSet[_BrushOffset];
				Brush fontBrush = _BrushSet[_BrushOffset + 1];
				// top
				string sLatAlongTop = GetText(dLatAlongTop);
				SizeF size = gc.Graphics.MeasureString(sLatAlongTop, font);
				// EnoughSpace ignores the measured size and only requires both frame sides to
				// exceed Minimum; if they do not, no labels and no zoom factor are drawn.
				if (!EnoughSpace(size))
				{
					return;
				}
				int htextOver2 = (int)size.Height / 2;
				int x = (TopLeft.X + BottomRight.X) / 2 - (int)size.Width / 2;
				int y = TopLeft.Y - htextOver2;
				DrawLabel(bgBrush, fontBrush, gc, sLatAlongTop, x, y, size);
				// left
				string sLonAlongLeft = GetText(dLonAlongLeft);
				size = gg.MeasureString(sLonAlongLeft, font);
				x = TopLeft.X - (int)size.Width / 2;
				y = (TopLeft.Y + BottomRight.Y) / 2 - htextOver2;
				DrawLabel(bgBrush, fontBrush, gc, sLonAlongLeft, x, y, size);
				// right
				string sLonAlongRight = GetText(dLonAlongRight);
				// The right and bottom labels appear only when they differ from the opposite side
				// by more than 1 NM; the right label reuses the left label's y.
				if (Math.Abs(dLonAlongLeft.InNM - dLonAlongRight.InNM) > 1)
				{
					size = gg.MeasureString(sLonAlongRight, font);
					x = BottomRight.X - (int)size.Width / 2;
					DrawLabel(bgBrush, fontBrush, gc, sLonAlongRight, x, y, size);
				}
				// bottom
				string sLatAlongBottom = GetText(dLatAlongBottom);
				if (Math.Abs(dLatAlongTop.InNM - dLatAlongBottom.InNM) > 1)
				{
					size = gg.MeasureString(sLatAlongBottom, font);
					x = (TopLeft.X + BottomRight.X) / 2 - (int)size.Width / 2;
					y = BottomRight.Y - htextOver2;
					DrawLabel(bgBrush, fontBrush, gc, sLatAlongBottom, x, y, size);
				}
				// Special, bottom-left -> top-right area
				bgBrush = _BrushSet[_BrushOffset + 2];
				DrawExtraInfo(bgBrush, fontBrush, gc);
			}
		}

		private void DrawLabel(Brush bgBrush, Brush fontBrush, IGlobeContext g, string text, int x, int y, SizeF sz)
		{
			Graphics gfx = g.Graphics;
			gfx.FillRectangle(bgBrush, x - 1, y - 1, sz.Width + 1, sz.Height + 1);
			gfx.DrawString(text, g.Font, fontBrush, x, y);
		}

		private bool EnoughSpace(SizeF sz)
		{
			if (BottomRight.Y - TopLeft.Y > Minimum)
				if (BottomRight.X - TopLeft.X > Minimum)
					return true;
			return false;
		}

		#region Extra info (Zoom factor)
		private void DrawExtraInfo(Brush bgBrush, Brush fontBrush, IGlobeContext g)
		{
			Graphics gfx = g.Graphics;
			int scw = _Canvas.Width;
			int sch = _Canvas.Height;
			int fw = this.Width;
			int fh = this.Height;

			// Zoom is the ratio of the canvas diagonal to the frame diagonal: a 1000 by 750 canvas
			// and a 200 by 150 frame give 1250 / 250 = 5, shown as 5.00x. When FromPoint lies
			// right of ToPoint the ratio is inverted, shown as .20x.
			double hzoom = Math.Sqrt((double)(scw * scw + sch * sch) / (fw * fw + fh * fh));
			if (FromPoint.X > ToPoint.X)
			{
				hzoom = 1 / hzoom;
			}

			string s = hzoom.ToString("#.00x");
			SizeF sz = gfx.MeasureString(s, g.Font);
			Point p = _Canvas.PointToClient(System.Windows.Forms.Cursor.Position);
			int x = p.X - (int)(sz.Width / 2);
			// The text is centred horizontally on the cursor, with its bottom 30 pixels above it.
			int y = (p.Y - 30) - (int)sz.Height;
			gfx.FillRectangle(bgBrush, x - 1, y - 1, sz.Width + 1, sz.Height + 1);
			gfx.DrawString(s, g.Font, fontBrush, x, y);
		}
		#endregion

		#region Text
		private string GetText(Distance d)
		{
			NauticalFormatProvider provider = NauticalFormatProvider.Instance;
			// The format string is chosen from the distance in metres, and that same metre value
			// is then formatted with the nautical provider.
			string fmt = NauticalFormatProvider.DistFmt(d.InMeters);
			return String.Format(provider, fmt, d.InMeters);
		}
		#endregion

	}
}
