using System;
using Torrimex.Navsuite.Geo;
using System.Drawing;
using Torrimex.Navsuite.UICanvas;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using Torrimex.Navsuite.SharedLocalModules;

namespace Torrimex.Navsuite.SharedUI
{
	/// <summary>
	/// This class provides an IShape implementation to be used by the
	/// inherited map views. It is passed as a parameter in the 
	/// constructor.
	///  
	///  Symbol should be drawn in centerof where heading is if we dont know
	///  the course over ground.
	/// </summary>
	public class BoatSymbol : IBoatShape
	{
		private Canvas _Canvas;
		private PredictorSymbol _Predictor;
		private GlobePoint _LastPosition;


		private static Point[] _BoatPeri = new Point[] { new Point(0, -50), new Point(-8, -38), new Point(-12, 0), new Point(-10, 50), new Point(10, 50), new Point(12, 0), new Point(8, -38) };
		private const int MidWidth = 12;
		private bool _ShowLights = true;		// Internally turns off lights when drawing BoatSymbol


		public BoatSymbol(UICanvas.Canvas canvas, PredictorSymbol predictor)
		{
			_Canvas = canvas;
			_Predictor = predictor;
			_LastPosition = SharedModuleManager.VoyageHandler.Position;
		}
		

		public bool ShowLights
		{
			get { return _ShowLights; }
			set { _ShowLights = value; }
		}
		#region Rotation/Picture size parameters
		private double PictureSizeFactor()
		{
			// Use overiddeen VS with picture size individually set...
			int pictureSize = Math.Abs(SharedModuleManager.VesselSpecHandler.PictureSize);
			// A nonzero picture size overrides the boat length and is returned as a negative
			// value, which marks it as a fixed pixel scale for DrawSymbol.
			if (pictureSize != 0)
			{
				// For example, a picture size of 150 gives -1.5, which is drawn at 1.5 times scale
				// on screen.
				return pictureSize / -100.0;
			}

			// ..or use boat length automatically.
			return SharedModuleManager.VesselSpecHandler.Length / 100.0;
		}
		#endregion

		#region IShape Members

		public bool Contains(IGlobeContext g, GlobePoint pos)
		{
			Point bp = g.ToDev(SharedModuleManager.VoyageHandler.Position);
			Point op = g.ToDev(pos);
			// Hit radius is 10 pixels, compared squared against 100 to avoid a square root.
			return SqDist(bp, op) < 100;
		}

		private double SqDist(Point p1, Point p2)
		{
			double delX = p1.X - p2.X;
			double delY = p1.Y - p2.Y;
			return delX * delX + delY * delY;
		}

		public string Label
		{
			get
			{
				return "";
			}
			set
			{
			}
		}

		public void Move(GlobePoint pos)
		{
			// The boat position always comes from the voyage handler, so moving it by hand is
			// refused.
			throw new System.ApplicationException();
		}

		/// <summary>
		/// Draw the boat symbol and predictors
		/// </summary>
		/// <param name="g"></param>
		public void Draw(IGlobeContext g)
		{
			VoyageHandler data = SharedModuleManager.VoyageHandler;
			Vector? ground = null;
			Vector? water = null;

			if (data.HasReliableGroundVector())
			{
				ground = data.Ground;
			}
			if (data.HasReliableHeading())
			{
				water = data.Water;
			}

			// The position is cached here so the Position property reports what was last drawn.
			DrawSymbol(g, _LastPosition = data.Position, ground, water);
		}

		public void OnRemove()
		{
		}

		public GlobePoint Position
		{
			get
			{
				return _LastPosition;
			}
			set
			{
			}
		}

		public virtual void DrawSymbol(IGlobeContext g, GlobePoint pos, Vector? ground, Vector? water)
		{
			SharedShapeResources resources = SharedShapeResources.Instance;
			IGraphicsSettings gs = g.Save();
			Point gpos = g.ToDev(pos);

			// predictor symbol handles course over ground line
			if (ground.HasValue)
			{
				_Predictor.DrawSymbol(g, pos, ground.Value);
			}

			if (water.HasValue)
			{

				Graphics gf = g.Graphics;
				GraphicsState gfxState = gf.Save();
				gf.TranslateTransform(gpos.X, gpos.Y);
				// Rotation is heading minus chart azimuth, so the hull points the right way in
				// both north-up and course-up views.
				gf.RotateTransform((float)(water.Value.Course.InDeg - _Canvas.Azimuth.InDeg));
				double factor = PictureSizeFactor();
				// A negative factor is a fixed pixel scale; a positive one is the length times the
				// canvas resolution, so the hull is drawn at true size.
				float scale = (float)(factor < 0 ? -factor : factor * _Canvas.Resolution);
				gf.ScaleTransform(scale, scale);

				// build and draw points

				if (_ShowLights)
				{
					// The lights are semicircles of radius 40 in hull units, port on the left half
					// and starboard on the right, drawn before the hull so it covers their middle.
					gf.FillPie(resources.GetSharedBrush(ShapesColorEnum.PortLight), -40, -40, 80, 80, 90, 180);

					gf.FillPie(resources.GetSharedBrush(ShapesColorEnum.StarboardLight), -40, -40, 80, 80, -90, 180);
				}

				{
					Pen linePen = resources.GetSharedPen(ShapesColorEnum.StarboardLight);
					gf.FillPolygon(resources.GetSharedBrush(ShapesColorEnum.BoatFill), _BoatPeri);
					gf.DrawLine(linePen, -MidWidth, 0, MidWidth, 0);
					gf.DrawLine(linePen, 0, -50, 0, 50);
					gf.DrawPolygon(linePen, _BoatPeri);
				}

				// The GDI+ state is restored before the wrapper settings, the reverse of the order
				// they were saved in.
				gf.Restore(gfxState);
				g.Restore(gs);
				return;
			}

			// HEADING UP without valid water vector
			// position only symbol

			g.Brush = resources.GetSharedBrush(ShapesColorEnum.BoatFill);
			g.Pen = resources.GetSharedPen(ShapesColorEnum.StarboardLight);
			g.DrawCircle(pos, MidWidth);

			g.Brush = null;
			g.DrawCircle(pos, 7);

			g.Pen = resources.GetSharedPen(ShapesColorEnum.PortLight);
			g.DrawCross(pos, 15, false);
			g.Restore(gs);
		}
		#endregion




	}





}
