using System.Drawing;
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.UICanvas;

namespace Torrimex.Navsuite.SharedUI
{
   /// <summary>
   /// Shape that draws a position marker (small filled circle and cross)
   /// </summary>
   public class PositionMarker : IShape, IPosition
   {
      private const int Radius = 10;
      /// <summary>
      /// Position on the globe of the center of the marker.
      /// </summary>
      protected GlobePoint _Pos;
      protected int _CrossPenIndex, _FillIndex, _CirclePenIndex, _OutlineIndex;

      /// <summary>
      /// Initializes a new instance of the <see cref="PositionMarker"/> class.
      /// </summary>
      /// <param name="crossPenIndex">Index of the pen to be used to draw the position cross.</param>
      /// <param name="outlineIndex">Index of the pen to be used to draw the position circle and the outline.</param>
      /// <param name="pos">Position of the marker.</param>
      public PositionMarker(int crossPenIndex, int outlineIndex, GlobePoint pos)
      {
         _CrossPenIndex = crossPenIndex;
         _OutlineIndex = outlineIndex;
         _CirclePenIndex = outlineIndex;
         _Pos = pos;
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="PositionMarker"/> class.
      /// </summary>
      /// <param name="crossPenIndex">Index of the pen to be used to draw the position cross.</param>
      /// <param name="fillIndex">Index of the brush to be used to fill the marker.</param>
      /// <param name="circlePenIndex">Index of the pen to be used to outline the marker.</param>
      /// <param name="pos">Position of the marker.</param>
      public PositionMarker(int crossPenIndex, int fillIndex, int circlePenIndex, GlobePoint pos)
      {
         _CrossPenIndex = crossPenIndex;
         _FillIndex = fillIndex;
         _CirclePenIndex = circlePenIndex;
         _Pos = pos;
      }


      #region IShape Members

      /// <summary>
      /// Implementation of the IShape interface.
      /// </summary>
      public bool Contains(IGlobeContext g, GlobePoint pos)
      {
         // Hit test uses a fixed 10 pixel device radius around the marker, whatever the zoom
         // level.
         return g.InCircle(_Pos, Radius, g.ToDev(pos));
      }

      /// <summary>
      /// Gets or sets the label.
      /// </summary>
      /// <value>The label.</value>
      public string Label
      {
         get { return ""; }
         set { }
      }

      /// <summary>
      /// Move to the specified position.
      /// </summary>
      /// <param name="pos">The new position.</param>
      public virtual void Move(GlobePoint pos)
      {
         _Pos = pos;
      }

      /// <summary>
      /// Draw the position marker.
      /// </summary>
      /// <param name="g">The g.</param>
      public virtual void Draw(IGlobeContext g)
      {
         IGraphicsSettings gs = g.Save();

         // The first constructor outlines the circle with its outline index and leaves the fill
         // index at 0, so the fill uses shared entry 0.
         g.Pen = g.GetSharedPen(_CirclePenIndex);
         g.Brush = g.GetSharedBrush(_FillIndex);
         g.DrawCircle(_Pos, Radius);
         g.Pen = g.GetSharedPen(_CrossPenIndex);
         // The cross spans twice the radius so it reaches past the circle edge.
         g.DrawCross(_Pos, 2 * Radius, false);

         g.Restore(gs);
      }

      #endregion
      #region IShape Members


      /// <summary>
      /// Performs whatever cleaning up might need to be performed before the shape is removed from the shape collection
      /// </summary>
      public void OnRemove()
      {
      }

      #endregion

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
