/*
 * Draws a predictor line from a start position along a ground vector for the configured predictor
 * time, optionally with a dot at each whole minute and every fifth dot in a second colour.
 * DrawSymbol takes the position and vector from its caller, such as the boat symbol, while Draw
 * uses the voyage handler's current values.
 */
using System;
using Torrimex.Navsuite.Geo;
using System.Drawing;
using Torrimex.Navsuite.UICanvas;


using Torrimex.Navsuite.SharedLocalModules;


namespace Torrimex.Navsuite.SharedUI
{
	/// <summary>
	/// Displays predictor line to a provided color
	/// </summary>
	public class PredictorSymbol : IShape
	{
		private bool _MinuteMarks;
		private Canvas _Canvas;
		private int _LineCI;
		private int _FiveMinutesMarkCI;


		public PredictorSymbol(Canvas canvas, int ciLine, int ci5)
		{
			_Canvas = canvas;
			_LineCI = ciLine;
			_FiveMinutesMarkCI = ci5;
		}


		public bool MinuteMarks
		{
			get { return _MinuteMarks; }
			set { _MinuteMarks = value; }
		}

		public virtual void DrawSymbol(IGlobeContext g, GlobePoint pos0, Vector ground)
		{
			IGraphicsSettings g0 = g.Save();
			Speed speed = ground.Speed;
			Course course = ground.Course;

			// At 0.5 knots or less nothing is drawn, but the saved graphics settings are still
			// restored below.
			if (speed.InKnots > 0.5)
			{
				Duration end = SharedModuleManager.NavSettingsHandler.PredictorLineTime;
				IGlobeCalc gc = GlobeCalc.Instance(0);
				GlobePoint pos1 = gc.Travel(pos0, ground, end);

				g.Pen = g.GetSharedPen(_LineCI);
				g.DrawLine(pos0, pos1);

				if (_MinuteMarks)
				{
					Point p0 = g.ToDev(pos0);
					Point p1 = g.ToDev(pos1);

					float x0 = p0.X;
					float y0 = p0.Y;
					float x1 = p1.X;
					float y1 = p1.Y;

					float mins = (float)end.InMinutes;

					// Dots are spaced by linear interpolation in device pixels: a 6-minute line
					// from (0,0) to (60,30) steps by (10,5), giving dots at minutes 1 to 6.
					float delx = (x1 - x0) / mins;
					float dely = (y1 - y0) / mins;

					for (int i = 1; i <= mins; i++)
					{
						float x = x0 + i * delx;
						float y = y0 + i * dely;
						// 5 minute marks
						if (i % 5 == 0)
						{
							g.Brush = g.GetSharedBrush(_FiveMinutesMarkCI);
						}
						else
						{
							g.Brush = g.GetSharedBrush(_LineCI);
						}
						// Each dot is a 3.5-pixel ellipse filled with the chosen brush and
						// outlined with the line pen.
						g.Graphics.FillEllipse(g.Brush, x - 1.75f, y - 1.75f, 3.5f, 3.5f);
						g.Graphics.DrawEllipse(g.Pen, x - 1.75f, y - 1.75f, 3.5f, 3.5f);


					}
				}
			}

			g.Restore(g0);
		}

		#region IShape Members


		public void OnRemove()
		{
		}

		public virtual void Draw(IGlobeContext g)
		{
			VoyageHandler data = SharedModuleManager.VoyageHandler;
			DrawSymbol(g, data.Position, data.Ground);
		}

		public bool Contains(IGlobeContext g, GlobePoint pos)
		{
			return false;
		}

		public string Label
		{
			get
			{
				return string.Empty;
			}
			set
			{
			}
		}
		public void Move(GlobePoint pos)
		{
			throw new System.ApplicationException();
		}
		#endregion
	}


}
