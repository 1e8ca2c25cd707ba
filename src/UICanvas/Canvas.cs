using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.UICanvas
{
	/// <summary>
	/// The chart view: a Mercator projection around Center, turned by Azimuth, that draws its
	/// TopLayer on every paint and hands its mouse events to the view on top of its ViewHandler.
	/// </summary>
	public class Canvas : Control
	{
		private GlobePoint _Center = new GlobePoint(0, 0);
		private double _Resolution = 0.01;
		private Angle _Azimuth = Angle.FromDeg(0);
		private readonly Layer _TopLayer = new Layer();
		private readonly ViewHandler _ViewHandler;
		private readonly GlobeContext _Context;
		private int _PanZoneSize = 20;
		private int _PanRepeatInterval = 100;
		private bool _Panning;

		public Canvas()
		{
			_ViewHandler = new ViewHandler(this);
			_Context = new GlobeContext(this);
			DoubleBuffered = true;
		}

		#region Projection
		public GlobePoint Center
		{
			get{return _Center;}
			set{_Center = value;}
		}
		/// <summary>
		/// Device pixels per metre on the ground at the centre.
		/// </summary>
		public double Resolution
		{
			get{return _Resolution;}
			set{_Resolution = value;}
		}
		/// <summary>
		/// The true bearing drawn straight up; 0 is north up.
		/// </summary>
		public Angle Azimuth
		{
			get{return _Azimuth;}
			set{_Azimuth = value;}
		}
		/// <summary>
		/// N of the scale 1:N at 96 dpi.
		/// </summary>
		public double MapScale
		{
			get{return 96 / 0.0254 / _Resolution;}
		}

		/// <summary>
		/// Device pixels per unit of Mercator northing and of longitude, in radians.
		/// </summary>
		private double PixelsPerRadian
		{
			get{return Math.Cos(_Center.Lat) * GlobeCalc.Radius * _Resolution;}
		}

		private static double MercatorY(double lat)
		{
			return Math.Log(Math.Tan(Math.PI / 4 + lat / 2));
		}

		internal Point ToDev(GlobePoint pos)
		{
			double k = PixelsPerRadian;
			double east = Math.IEEERemainder(pos.Lon - _Center.Lon, 2 * Math.PI) * k;
			double north = (MercatorY(pos.Lat) - MercatorY(_Center.Lat)) * k;
			double a = _Azimuth.InRad;
			return new Point((int)Math.Round(Width / 2 + east * Math.Cos(a) - north * Math.Sin(a)),
				(int)Math.Round(Height / 2 - east * Math.Sin(a) - north * Math.Cos(a)));
		}

		internal GlobePoint ToGlobe(Point p)
		{
			double k = PixelsPerRadian;
			double x = p.X - Width / 2, up = Height / 2 - p.Y;
			double a = _Azimuth.InRad;
			double east = (x * Math.Cos(a) + up * Math.Sin(a)) / k;
			double north = (up * Math.Cos(a) - x * Math.Sin(a)) / k;
			double lat = 2 * Math.Atan(Math.Exp(MercatorY(_Center.Lat) + north)) - Math.PI / 2;
			return new GlobePoint(lat, Math.IEEERemainder(_Center.Lon + east, 2 * Math.PI));
		}
		#endregion

		#region Drawing
		public IGlobeContext GetContext()
		{
			return _Context;
		}
		public Layer TopLayer
		{
			get{return _TopLayer;}
		}
		public void Redraw()
		{
			Invalidate();
		}
		/// <summary>
		/// Whether pos lies inside the client area.
		/// </summary>
		public bool Contains(GlobePoint pos)
		{
			return ClientRectangle.Contains(ToDev(pos));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			_Context.Graphics = e.Graphics;
			try
			{
				_TopLayer.Draw(_Context);
			}
			finally
			{
				_Context.Graphics = null;
			}
		}
		#endregion

		#region Views and mouse
		public IViewHandler ViewHandler
		{
			get{return _ViewHandler;}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			_ViewHandler.MouseDown(this, e);
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			_ViewHandler.MouseUp(this, e);
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if(_ViewHandler.Handler != null)
				_ViewHandler.Handler.MouseMove(this, e);
		}
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			if(_ViewHandler.Handler != null)
				_ViewHandler.Handler.MouseEnter(this, e);
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if(_ViewHandler.Handler != null)
				_ViewHandler.Handler.MouseLeave(this, e);
		}

		public void SetCursor(Cursor cursor)
		{
			Cursor = cursor;
		}
		#endregion

		#region Panning and zooming
		/// <summary>
		/// Width in pixels of the edge zones that pan.
		/// </summary>
		public int PanZoneSize
		{
			get{return _PanZoneSize;}
			set{_PanZoneSize = value;}
		}
		public Rectangle VisibleRectangle
		{
			get{return ClientRectangle;}
		}
		/// <summary>
		/// Milliseconds between two pans while panning goes on.
		/// </summary>
		public int PanRepeatInterval
		{
			get{return _PanRepeatInterval;}
			set{_PanRepeatInterval = value;}
		}
		public bool Panning
		{
			get{return _Panning;}
		}

		/// <summary>
		/// Moves the view an eighth of its width and height toward the edges of area.
		/// </summary>
		public void Pan(CanvasArea area)
		{
			int dx = (area & CanvasArea.West) != 0 ? -1 : (area & CanvasArea.East) != 0 ? 1 : 0;
			int dy = (area & CanvasArea.North) != 0 ? -1 : (area & CanvasArea.South) != 0 ? 1 : 0;
			Center = ToGlobe(new Point(Width / 2 + dx * Width / 8, Height / 2 + dy * Height / 8));
			Redraw();
		}
		public void BeginAutoPan()
		{
			_Panning = true;
		}
		public void EndPan()
		{
			_Panning = false;
		}

		/// <summary>
		/// Centres the view on the frame and zooms in by the ratio of the diagonals, or out when
		/// the frame was dragged right to left.
		/// </summary>
		public void Zoom(Frame f)
		{
			Center = ToGlobe(new Point((f.TopLeft.X + f.BottomRight.X) / 2, (f.TopLeft.Y + f.BottomRight.Y) / 2));
			double factor = Math.Sqrt((double)(Width * Width + Height * Height) / (f.Width * f.Width + f.Height * f.Height));
			Resolution = f.FromPoint.X > f.ToPoint.X ? _Resolution / factor : _Resolution * factor;
			Redraw();
		}
		#endregion
	}

	/// <summary>
	/// The canvas's IGlobeContext.
	/// </summary>
	internal class GlobeContext : IGlobeContext
	{
		private class Settings : IGraphicsSettings
		{
			internal Pen Pen;
			internal Brush Brush;
			internal Font Font;
		}

		private readonly Canvas _Canvas;
		private readonly Dictionary<int, Pen> _Pens = new Dictionary<int, Pen>();
		private readonly Dictionary<int, SolidBrush> _Brushes = new Dictionary<int, SolidBrush>();
		private Graphics _Graphics;
		private Pen _Pen = Pens.Black;
		private Brush _Brush;
		private Font _Font;

		internal GlobeContext(Canvas canvas)
		{
			_Canvas = canvas;
			_Font = canvas.Font;
		}

		#region Projection
		public Point ToDev(GlobePoint pos)
		{
			return _Canvas.ToDev(pos);
		}
		public GlobePoint ToGlobe(Point p)
		{
			return _Canvas.ToGlobe(p);
		}
		#endregion

		#region Graphics state
		public Graphics Graphics
		{
			get{return _Graphics;}
			internal set{_Graphics = value;}
		}
		public Pen Pen
		{
			get{return _Pen;}
			set{_Pen = value;}
		}
		public Brush Brush
		{
			get{return _Brush;}
			set{_Brush = value;}
		}
		public Font Font
		{
			get{return _Font;}
			set{_Font = value;}
		}

		public IGraphicsSettings Save()
		{
			Settings s = new Settings();
			s.Pen = _Pen;
			s.Brush = _Brush;
			s.Font = _Font;
			return s;
		}
		public void Restore(IGraphicsSettings settings)
		{
			Settings s = (Settings)settings;
			_Pen = s.Pen;
			_Brush = s.Brush;
			_Font = s.Font;
		}

		public Pen GetSharedPen(int index)
		{
			Color c = Palette.GetColor(index);
			Pen pen;
			if(!_Pens.TryGetValue(index, out pen) || pen.Color.ToArgb() != c.ToArgb())
			{
				if(pen != null)
					pen.Dispose();
				_Pens[index] = pen = new Pen(c);
			}
			return pen;
		}
		public Brush GetSharedBrush(int index)
		{
			Color c = Palette.GetColor(index);
			SolidBrush brush;
			if(!_Brushes.TryGetValue(index, out brush) || brush.Color.ToArgb() != c.ToArgb())
			{
				if(brush != null)
					brush.Dispose();
				_Brushes[index] = brush = new SolidBrush(c);
			}
			return brush;
		}
		#endregion

		#region Drawing
		public void DrawCircle(GlobePoint centre, int radius)
		{
			DrawCircle(ToDev(centre), radius);
		}
		public void DrawCircle(Point centre, int radius)
		{
			Rectangle r = new Rectangle(centre.X - radius, centre.Y - radius, 2 * radius, 2 * radius);
			if(_Brush != null)
				_Graphics.FillEllipse(_Brush, r);
			_Graphics.DrawEllipse(_Pen, r);
		}
		public void DrawCross(GlobePoint centre, int arm, bool diagonal)
		{
			DrawCross(ToDev(centre), arm, diagonal);
		}
		/// <summary>
		/// Two lines through centre, arm pixels each way: upright, or turned 45 degrees.
		/// </summary>
		public void DrawCross(Point centre, int arm, bool diagonal)
		{
			int d = diagonal ? arm : 0;
			_Graphics.DrawLine(_Pen, centre.X - arm, centre.Y - d, centre.X + arm, centre.Y + d);
			_Graphics.DrawLine(_Pen, centre.X + d, centre.Y - arm, centre.X - d, centre.Y + arm);
		}
		public void DrawLine(GlobePoint a, GlobePoint b)
		{
			DrawLine(a, b, -1);
		}
		public void DrawLine(GlobePoint a, GlobePoint b, int penIndex)
		{
			_Graphics.DrawLine(penIndex < 0 ? _Pen : GetSharedPen(penIndex), ToDev(a), ToDev(b));
		}
		public void DrawPolygon(Point[] points)
		{
			if(_Brush != null)
				_Graphics.FillPolygon(_Brush, points);
			_Graphics.DrawPolygon(_Pen, points);
		}
		/// <summary>
		/// Whether p lies within radius pixels of centre.
		/// </summary>
		public bool InCircle(GlobePoint centre, int radius, Point p)
		{
			Point c = ToDev(centre);
			int dx = p.X - c.X, dy = p.Y - c.Y;
			return dx * dx + dy * dy <= radius * radius;
		}
		#endregion
	}
}
