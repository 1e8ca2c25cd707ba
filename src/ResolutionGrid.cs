/*
 * Marks grid points on the map with small black squares, but only at a map scale of 1750 or less
 * and with the map north-up. It turns the screen corners into a latitude/longitude box, then walks
 * GridPoint rows and columns across it, drawing each point at its device position.
 */
using System.Drawing;

using Torrimex.Navsuite.Common;
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.UICanvas;

namespace Torrimex.Navsuite.SharedUI
{
	public class ResolutionGrid : IShape
	{
		private Canvas _Canvas;
		private int _Scale;
		#region construction
		public ResolutionGrid(Canvas canvas)
		{
			_Canvas = canvas;
			_Scale = 1750;
		}

		#endregion
		#region IShape Members
		public void Draw(IGlobeContext g)
		{
			Graphics gr = g.Graphics;
			if(_Canvas.MapScale > _Scale || _Canvas.Azimuth.InDeg != 0)
				return;

			GlobePoint topLeft = g.ToGlobe(new Point(0,0));
			GlobePoint bottomRight = g.ToGlobe(new Point(_Canvas.Size));
			// Skips a view whose left edge lies east of 0 degrees and right edge west of it, which
			// in a north-up view means it spans the 180-degree meridian.
			if(topLeft.Lon > 0 && bottomRight.Lon < 0)
				return;
			GlobePoint min = new GlobePoint(topLeft.Lat < bottomRight.Lat ? topLeft.Lat : bottomRight.Lat, topLeft.Lon < bottomRight.Lon ? topLeft.Lon : bottomRight.Lon);
			GlobePoint max = new GlobePoint(topLeft.Lat >= bottomRight.Lat ? topLeft.Lat : bottomRight.Lat, topLeft.Lon >= bottomRight.Lon ? topLeft.Lon : bottomRight.Lon);
			GridPoint gp = new GridPoint(min);
			while(gp.LatGrid.InRad < max.Lat)
			{
				// Each row copies the row start so LonGridInc advances only the copy; the loop
				// bounds compare grid radians with the box corners.
				for(GridPoint gtemp = new GridPoint(gp); gtemp.LonGrid.InRad < max.Lon; gtemp.LonGridInc())
				{
					Point p = g.ToDev(gtemp);
					Rectangle r = new Rectangle(p,Size.Empty);
					// A zero-size rectangle inflated by one becomes a 2x2 rectangle centred on the
					// point.
					r.Inflate(1,1);
					gr.DrawRectangle(Pens.Black, r);
				}
				gp.LatGridInc();
			}
		}
		public bool Contains(IGlobeContext g, GlobePoint pos)
		{
			return false;
		}
		public string Label
		{
			get{return null;}
			set{}
		}
		public void Move(GlobePoint pos)
		{
		}
		public void OnRemove()
		{
		}

		#endregion
	}
}
