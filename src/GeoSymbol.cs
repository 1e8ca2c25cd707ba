/*
 * Marks a fixed globe position with a 20 by 20 diamond in the given pen and a black cross, and
 * restores the graphics settings afterwards.
 */
using Torrimex.Navsuite.Geo;
using System.Drawing;
using Torrimex.Navsuite.UICanvas;


namespace Torrimex.Navsuite.SharedUI
{
	public class GeoSymbol : IShape, IPosition
	{
		private const int Radius = 10;
		private GlobePoint _Pos;
		private System.Drawing.Pen _Pen;

		public GeoSymbol(Pen pen, GlobePoint pos)
		{
			_Pos = pos;
			_Pen = pen;
		}

		public bool Contains(IGlobeContext g, GlobePoint pos)
		{
			// Converts the queried point to device pixels and asks the context whether it falls
			// within Radius 10 of the stored position.
			return g.InCircle(_Pos, Radius, g.ToDev(pos));
		}

		public string Label
		{
			get { return ""; }
			set { }
		}

		public void Move(GlobePoint pos)
		{
		}


		public void Draw(IGlobeContext g)
		{
			IGraphicsSettings gs = g.Save();
			g.Pen = _Pen;
			g.Brush = null;
			g.DrawPolygon(new PolygonFactory(g).Diamond(_Pos, new Size(20, 20)));
			g.Pen = Pens.Black;
			g.DrawCross(_Pos, 20, false);
			g.Restore(gs);
		}



		public void OnRemove()
		{
			_Pen = null;
		}


		#region IPosition Members

		public GlobePoint Position
		{
			get
			{
				return _Pos;
			}
			set
			{
			}
		}

		#endregion
	}
}
