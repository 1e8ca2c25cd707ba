/*
 * While a route is active, draws a line from the vessel's position to the destination and a circle
 * round the destination, in a dash pen chosen by the current cross-track error. Graphics settings
 * are saved first and restored in a finally block, so the pen and brush changes do not carry over
 * to other shapes.
 */
using System;
using System.Drawing;
using Torrimex.Navsuite.Common;
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.UICanvas;
using Torrimex.Navsuite.SharedLocalModules;

namespace Torrimex.Navsuite.SharedUI
{
	public class NavigationSymbol : IShape
	{
		// Purpose of dashed line indication of navigation on/off route
		const int _Radius = 14;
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
			if(SharedModuleManager.VoyageHandler.CurrentRouteID == Guid.Empty)
				return;
			VoyageHandler voyageHandler = SharedModuleManager.VoyageHandler;
			IGraphicsSettings save = g.Save();
			try
			{
				// Dashed Red/Green/Blue Line
				double xte = voyageHandler.XTE().InMeters;
				// Within 3 metres either side uses the zero-course pen; otherwise the sign picks
				// the side, so -5 m gives the starboard pen and +5 m the port pen.
				g.Pen = Math.Abs(xte) < 3 ? 
					SharedShapeResources.Instance.GetSharedPen(ShapesColorEnum.ZeroCourseDash) : 
					(xte < 0 ? SharedShapeResources.Instance.GetSharedPen(ShapesColorEnum.StarboardDash) : SharedShapeResources.Instance.GetSharedPen(ShapesColorEnum.PortDash));
				g.Brush = null;
				g.DrawLine(voyageHandler.Position, voyageHandler.Destination, -1);
				g.DrawCircle(voyageHandler.Destination, _Radius);
			}
			finally
			{
				g.Restore(save);
			}
		}
		#endregion
	}
}
