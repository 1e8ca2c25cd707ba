using System;
using System.Collections.Generic;
using System.Drawing;

using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.UICanvas
{
	/// <summary>
	/// Something drawn on a canvas layer at globe positions.
	/// </summary>
	public interface IShape
	{
		bool Contains(IGlobeContext g, GlobePoint pos);
		string Label { get; set; }
		void Move(GlobePoint pos);
		void Draw(IGlobeContext g);
		/// <summary>
		/// Called when the layer holding the shape removes it.
		/// </summary>
		void OnRemove();
	}

	public interface IBoatShape : IShape, IPosition
	{
	}

	/// <summary>
	/// A saved Pen, Brush and Font state of an IGlobeContext.
	/// </summary>
	public interface IGraphicsSettings
	{
	}

	/// <summary>
	/// The projection and drawing state a canvas hands to its shapes; sizes are device pixels.
	/// </summary>
	public interface IGlobeContext
	{
		Point ToDev(GlobePoint pos);
		GlobePoint ToGlobe(Point p);
		/// <summary>
		/// The paint Graphics while the canvas paints, else null.
		/// </summary>
		Graphics Graphics { get; }
		Pen Pen { get; set; }
		/// <summary>
		/// Fill of circles and polygons; null draws the outline only.
		/// </summary>
		Brush Brush { get; set; }
		Font Font { get; set; }
		IGraphicsSettings Save();
		void Restore(IGraphicsSettings settings);
		/// <summary>
		/// A pen in palette colour index, kept per index and made again after a palette change.
		/// </summary>
		Pen GetSharedPen(int index);
		Brush GetSharedBrush(int index);
		void DrawCircle(GlobePoint centre, int radius);
		void DrawCircle(Point centre, int radius);
		void DrawCross(GlobePoint centre, int arm, bool diagonal);
		void DrawCross(Point centre, int arm, bool diagonal);
		void DrawLine(GlobePoint a, GlobePoint b);
		/// <summary>
		/// A negative penIndex draws with the current Pen.
		/// </summary>
		void DrawLine(GlobePoint a, GlobePoint b, int penIndex);
		void DrawPolygon(Point[] points);
		bool InCircle(GlobePoint centre, int radius, Point p);
	}

	/// <summary>
	/// Shapes drawn in the order added on every paint of the canvas.
	/// </summary>
	public class Layer
	{
		private readonly List<IShape> _Shapes = new List<IShape>();

		public void Add(IShape shape)
		{
			_Shapes.Add(shape);
		}

		public void Remove(IShape shape)
		{
			if(_Shapes.Remove(shape))
				shape.OnRemove();
		}

		internal void Draw(IGlobeContext g)
		{
			foreach(IShape shape in _Shapes.ToArray())
				shape.Draw(g);
		}
	}

	/// <summary>
	/// A pan zone: one of West, Center, East plus one of North, Middle, South.
	/// </summary>
	[Flags]
	public enum CanvasArea
	{
		North = 1,
		Middle = 2,
		South = 4,
		West = 8,
		Center = 16,
		East = 32,
		None = Center | Middle,
	}

	public class ChartObjectInfo
	{
		private string _ShortInfo;
		private string _LongInfo;

		public ChartObjectInfo(string shortInfo, string longInfo)
		{
			_ShortInfo = shortInfo;
			_LongInfo = longInfo;
		}

		public string ShortInfo
		{
			get{return _ShortInfo;}
		}
		public string LongInfo
		{
			get{return _LongInfo;}
		}
	}

	public static class RectUtils
	{
		/// <summary>
		/// The top-left corner that moves inner the least to lie inside outer.
		/// </summary>
		public static Point Fit(Rectangle outer, Rectangle inner)
		{
			return new Point(Fit(outer.Left, outer.Right, inner.Left, inner.Width), Fit(outer.Top, outer.Bottom, inner.Top, inner.Height));
		}

		private static int Fit(int low, int high, int start, int length)
		{
			return Math.Max(low, Math.Min(start, high - length));
		}
	}
}
