using System.Drawing;
using Torrimex.Navsuite.UICanvas;

namespace Torrimex.Navsuite.Geo
{
	/// <summary>
	/// Builds device polygons around globe points.
	/// </summary>
	public class PolygonFactory
	{
		private IGlobeContext _G;
		public PolygonFactory(IGlobeContext g)
		{
			_G = g;
		}
		/// <summary>
		/// Top, right, bottom and left points at half the size around the centre.
		/// </summary>
		public Point[] Diamond(GlobePoint centre, Size size)
		{
			Point c = _G.ToDev(centre);
			int w = size.Width / 2;
			int h = size.Height / 2;
			return new Point[] { new Point(c.X, c.Y - h), new Point(c.X + w, c.Y), new Point(c.X, c.Y + h), new Point(c.X - w, c.Y) };
		}
	}
}
