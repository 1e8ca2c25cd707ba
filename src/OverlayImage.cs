/*
 * Draws a bitmap centred on the vessel's screen position, scaled by Factor times the canvas
 * resolution and rotated by the angle GetAzimuth returns. Both the canvas context's settings and
 * the GDI+ graphics state are saved before the transforms and restored afterwards, so the
 * transforms and interpolation mode affect only this image. Bitmap must be set before the first
 * Draw.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.UICanvas;
using Torrimex.Navsuite.SharedLocalModules;

namespace Torrimex.Navsuite.SharedUI
{
	public class OverlayImage : IShape
	{
		protected Bitmap _Bitmap;
		/// <summary>
		/// Half the bitmap's width and height, set by the Bitmap setter and used as the pivot;
		/// integer division makes a 101-pixel width pivot at 50.
		/// </summary>
		protected int _W2;
		protected int _H2;
		protected double _Factor;
		protected Canvas _Canvas;
		public OverlayImage(Canvas canvas)
		{
			_Canvas = canvas;
			_Factor = 1;
		}
		protected virtual Angle GetAzimuth()
		{
			// Canvas azimuth less vessel heading: azimuth 30 degrees with heading 10 gives 20,
			// which Draw applies as a rotation of -20 degrees.
			return _Canvas.Azimuth - SharedModuleManager.VoyageHandler.Heading;
		}
		public double Factor { get{return _Factor;} set{_Factor = value;}}
		public Bitmap Bitmap {get{return _Bitmap;} set{_Bitmap = value; _W2 = _Bitmap.Width/2; _H2=_Bitmap.Height/2;}}
		public virtual void Draw(IGlobeContext g)
		{
			GlobePoint loc = SharedModuleManager.VoyageHandler.Position;
			Point p = g.ToDev(loc);

			IGraphicsSettings save = g.Save();
			Graphics gr = g.Graphics;
			gr.InterpolationMode = InterpolationMode.HighQualityBicubic;
			GraphicsState state = gr.Save();
			try
			{
				// Factor 2 on a canvas resolution of 0.5 gives 1, drawing the bitmap at its own
				// pixel size.
				float factor = (float)(_Factor * _Canvas.Resolution);
				// Transforms are appended in order: shift the bitmap centre to the origin, scale,
				// rotate, then move to the vessel point, so both pivot on the bitmap centre.
				gr.TranslateTransform(-_W2, -_H2, MatrixOrder.Append);
				gr.ScaleTransform(factor, factor, MatrixOrder.Append);
				gr.RotateTransform(-(float)GetAzimuth().InDeg, MatrixOrder.Append);
				gr.TranslateTransform(p.X, p.Y, MatrixOrder.Append);
				gr.DrawImage(_Bitmap, 0, 0, _Bitmap.Width,_Bitmap.Height);
			}
			finally
			{
				gr.Restore(state);
				g.Restore(save);
			}
		}

		#region IShape implementation
		public bool Contains(IGlobeContext g, GlobePoint p)
		{
			return false;
		}

		public string Label
		{
			get{return "";}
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
