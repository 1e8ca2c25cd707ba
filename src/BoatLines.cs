/*
 * Draws a compass rose, heading and beam lines, and a boat or predictor symbol around the vessel's
 * current screen position. Each Draw reads the position, the ground and water vectors and the
 * magnetic variation from SharedModuleManager.VoyageHandler, so Move and the Position setter have
 * nothing to store. Bearings are turned into screen directions by subtracting the canvas azimuth.
 * The static BearingLabels table is shared by all instances, and Draw rewrites its north slot on
 * every call. Contains hit-tests a 10-pixel radius around the same position.
 */
using System;
using System.Drawing;
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.Common;
using Torrimex.Navsuite.UICanvas;
using Torrimex.Navsuite.SetupProperties;
using Torrimex.Navsuite.SharedLocalModules;
using Torrimex.Toolkit.LanguageTranslation;

namespace Torrimex.Navsuite.SharedUI
{
  /// <summary>
  /// Spoke lines and compass center
  /// </summary>
  public class BoatLines : IBoatShape
  {
    /// <summary>
    /// Indexed by bearing / 45, so slot 0 is north and slot 7 is NW; slot 0 is filled in Draw with
    /// TN or MN to match the current bearing mode.
    /// </summary>
    static string[] BearingLabels;

    static string TrueNorth, MagneticNorth;

    static BoatLines()
    {
      // Slot 0 stays null until the first Draw with the compass shown.
      BearingLabels = new string[8];

      BearingLabels[1] = LT.Get("_northEastAbbreviation", "NE");
      BearingLabels[2] = LT.Get("_eastAbbreviation", "E");
      BearingLabels[3] = LT.Get("_southEastAbbreviation", "SE");
      BearingLabels[4] = LT.Get("_southAbbreviation", "S");
      BearingLabels[5] = LT.Get("_southWestAbbreviation", "SW");
      BearingLabels[6] = LT.Get("_westhAbbreviation", "W");
      BearingLabels[7] = LT.Get("_northWestAbbreviation", "NW");

      TrueNorth = LT.Get("_trueNorthAbbreviation", "TN");
      MagneticNorth = LT.Get("_magneticNorthAbbreviation", "MN");
    }

    static Font _Font = new Font("Lucida Console", 8);

    Canvas _Canvas;
    BoatSymbol _Boat;
    PredictorSymbol _Predictor;

    bool _ShowCompass = true;
    bool _ShowBoatSymbol = true;

    public BoatLines(Canvas canvas, PredictorSymbol predictor)
    {
      _Canvas = canvas;
      // The predictor is passed to the boat symbol and also kept here, so Draw can use it alone
      // when the boat symbol is hidden.
      _Boat = new BoatSymbol(_Canvas, _Predictor = predictor);
      _Boat.ShowLights = false;
    }

    public bool ShowCompass
    {
      set { _ShowCompass = value; }
    }

    public bool ShowBoatSymbol
    {
      set { _ShowBoatSymbol = value; }
    }

    /// <summary>
    /// Hit-tests in device pixels: true when pos lies strictly within 10 px of the vessel, e.g. an
    /// offset of (6, 8) gives 100 and is outside.
    /// </summary>
    public bool Contains(IGlobeContext g, GlobePoint pos)
    {
      Point center = g.ToDev(SharedModuleManager.VoyageHandler.Position);
      Point refPos = g.ToDev(pos);
      return SqDist(center, refPos) < 100;
    }

    /// <summary>
    /// Returns the squared distance, so callers compare against a squared radius and no square root
    /// is taken.
    /// </summary>
    private double SqDist(Point p1, Point p2)
    {
      double dx = p1.X - p2.X, dy = p1.Y - p2.Y;
      return dx * dx + dy * dy;
    }

    #region IShape Members

    public string Label
    {
      get { return ""; }
      set { }
    }

    public void Move(GlobePoint pos)
    {
    }

    /// <summary>
    /// Graphics state is saved first and restored in finally, so pen and brush changes do not leak
    /// even if drawing throws.
    /// </summary>
    public void Draw(IGlobeContext g)
    {
      IGraphicsSettings save = g.Save();
      try
      {
        Graphics dc = g.Graphics;
        VoyageHandler voyageHandler = SharedModuleManager.VoyageHandler;
        GlobePoint position = voyageHandler.Position;

        // A vector the handler does not flag as reliable becomes null; a null water vector
        // suppresses the heading lines and is passed as null to the boat symbol.
        Vector? ground = voyageHandler.HasReliableGroundVector() ? voyageHandler.Ground : (Vector?)null;
        Vector? water = voyageHandler.HasReliableHeading() ? voyageHandler.Water : (Vector?)null;

        Point center = g.ToDev(position);
        int cx = center.X, cy = center.Y;
        double canvasRot = _Canvas.Azimuth.InDeg;

        int diameter = 180;

        if (_ShowCompass)
        {
          g.Pen = SharedShapeResources.Instance.GetSharedPen(ShapesColorEnum.CompassDefault);
          g.Brush = SharedShapeResources.Instance.GetSharedBrush(ShapesColorEnum.CompassDefault);

          // 90 is half of diameter, so the circle is centred on the vessel.
          dc.DrawEllipse(g.Pen, cx - 90, cy - 90, diameter, diameter);

          // Radii in pixels: cardinal spokes reach 60, letter labels sit at 70, ticks run outward
          // from 85, and degree numbers sit at 105.
          int spokeLen = 60, tnLen = 70, tnRad = 85, sLen = 95, degreeLabelRadius = 105;
          double tn = canvasRot;
          // In magnetic mode north is shifted by the variation and wrapped into 0–360, e.g.
          // rotation 10 and variation 15 give (10 - 15 + 360) % 360 = 355. Without a known
          // variation the label falls back to TN and the heading is dropped. These checks run only
          // while the compass is shown.
          if (SetupProperties.GlobalProperties.Instance.PositionBearingMode == BearingMode.Magnetic)
          {
            if (voyageHandler.HasMagVar)
            {
              tn = (tn - voyageHandler.MagneticVariation.InDeg + 360.0) % 360.0;
              BearingLabels[0] = MagneticNorth;
            }
            else
            {
              water = null;
              BearingLabels[0] = TrueNorth;
            }
          }
          else
          {
            BearingLabels[0] = TrueNorth;
            if (!voyageHandler.IsHeadingAvailableForBearingMode)
            {
              water = null;
            }
          }
          // Below this scale the full rose is drawn; at coarser scales only the north spoke and
          // its label are drawn.
          if (_Canvas.MapScale < 1500000)
          {
            SizeF degreeLabelSize = dc.MeasureString("000", _Font);

            for (int i = 0; i < 360; i += 5)
            {
              // Converts bearing i to a screen angle; x uses sin and y uses -cos because device y
              // grows downward. With tn 0, i = 90 gives dx 1 and dy 0, pointing right.
              double a = (i - tn) / 180 * Math.PI;
              double dx = Math.Sin(a);
              double dy = -Math.Cos(a);

              // Ticks every 10° run 85→95 px and the rest 85→90 px.
              int m = (i % 10 == 0) ? sLen : 90;
              Point p4 = new Point(cx + (int)(tnRad * dx), cy + (int)(tnRad * dy));
              Point p5 = new Point(cx + (int)(m * dx), cy + (int)(m * dy));
              dc.DrawLine(g.Pen, p4, p5);

              // Every 30° a three-digit label such as "030" is drawn, centred using the width of
              // "000", which is measured once before the loop, plus a 2 px downward nudge.
              if (i % 30 == 0)
              {
                int px = (int)(degreeLabelRadius * dx) + cx;
                int py = (int)(degreeLabelRadius * dy) + cy;
                string sDeg = i.ToString("000");
                dc.DrawString(sDeg, _Font, g.Brush, px - degreeLabelSize.Width / 2, py - degreeLabelSize.Height / 2 + 2);
              }

              if (i % 45 == 0)
              {
                // i / 45 ranges over 0–7, matching the eight table slots.
                string s = BearingLabels[i / 45];
                int px = (int)(tnLen * dx) + cx;
                int py = (int)(tnLen * dy) + cy;

                SizeF gap = g.Graphics.MeasureString(s, _Font);

                dc.DrawString(s, _Font, g.Brush, px - gap.Width / 2, py - gap.Height / 2);
              }

              if (i % 90 == 0)
              {
                // Only the 0° spoke gets the north pen; 90, 180 and 270 share the other pen.
                Pen pe = (i == 0) ? SharedShapeResources.Instance.GetSharedPen(ShapesColorEnum.CompassLineTN) : SharedShapeResources.Instance.GetSharedPen(ShapesColorEnum.CompassLineEWS);
                dc.DrawLine(pe, cx, cy, cx + (int)(spokeLen * dx), cy + (int)(spokeLen * dy));
              }
            }
          }
          else
          {

            double a = (-tn) / 180 * Math.PI;
            double dx = Math.Sin(a);
            double dy = -Math.Cos(a);

            int px = (int)(tnLen * dx) + cx;
            int py = (int)(tnLen * dy) + cy;

            Pen pe = SharedShapeResources.Instance.GetSharedPen(ShapesColorEnum.CompassLineTN);
            dc.DrawLine(pe, cx, cy, cx + (int)(spokeLen * dx), cy + (int)(spokeLen * dy));

            string s = BearingLabels[0];

            SizeF gap = dc.MeasureString(s, _Font);

            dc.DrawString(s, _Font, g.Brush, px - gap.Width / 2, py - gap.Height / 2);
          }
        }

        if (water.HasValue)
        {
          double brg = water.Value.Course.InDeg;
          // The heading is rotated by the canvas azimuth only, not by tn, so it points the same
          // way in either bearing mode.
          double b = (brg - canvasRot) / 180 * Math.PI; // Relative to north
          double dx = Math.Sin(b);
          double dy = -Math.Cos(b);

          int hx = (int)(90 * dx) + center.X;
          int hy = (int)(90 * dy) + center.Y;

          int r = 45;
          dc.DrawLine(SharedShapeResources.Instance.GetSharedPen(ShapesColorEnum.BoatFill), center, new Point(hx, hy));
          // (-dy, dx) is the heading turned 90° clockwise on screen; heading north (dx 0, dy -1)
          // puts the starboard end at (cx + 45, cy) and the port end at (cx - 45, cy).
          dc.DrawLine(SharedShapeResources.Instance.GetSharedPen(ShapesColorEnum.Starboard), center, new Point(center.X - (int)(r * dy), center.Y + (int)(r * dx)));
          dc.DrawLine(SharedShapeResources.Instance.GetSharedPen(ShapesColorEnum.Port), center, new Point(center.X + (int)(r * dy), center.Y - (int)(r * dx)));
        }

        // The boat symbol gets both vectors, even null ones; without it, the predictor is drawn
        // only when a reliable ground vector exists.
        if (_ShowBoatSymbol)
        {
          _Boat.DrawSymbol(g, position, ground, water);
        }
        else
        {
          if (ground.HasValue)
          {
            _Predictor.DrawSymbol(g, position, ground.Value);
          }
        }
      }
      finally
      {
        g.Restore(save);
      }
    }

    public void OnRemove()
    {
    }

    #endregion

    #region IPosition Members

    /// <summary>
    /// Always reports the voyage handler's position; assigned values are discarded.
    /// </summary>
    public GlobePoint Position
    {
      get { return SharedModuleManager.VoyageHandler.Position; }
      set { }
    }

    #endregion
  }
}
