/*
 * Lets the user drag a rectangle on the canvas and zooms to it. A press starts a ZoomFrame and
 * adds this handler to the canvas top layer as a shape, so each redraw paints the frame. Moves
 * with the left button stretch it, and release finishes a valid frame, with the FrameFinished
 * handler zooming the canvas to it; Reset then removes the shape. Entering or leaving the canvas
 * cancels the frame without zooming.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using Torrimex.Navsuite.Common;
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.UICanvas;
using Torrimex.Navsuite.Common.UI;

namespace Torrimex.Navsuite.SharedUI
{
	public class ZoomIH : InteractionHandler, IShape
	{
		#region Instance data
		protected ZoomFrame _Frame;
		#endregion
	
		#region Construction
		public string TypeName { get { return "ZoomIH"; } }

		public ZoomIH()
		{
		}

		protected override void Initialize()
		{
			_Frame = new ZoomFrame(Canvas, FrameMode.Minimum, true);
			_Frame.Minimum = 30;			// Minimum number of pixels in either direction to allow zoom
		}
		#endregion

		#region Properties
		public FrameMode Mode 
		{
			get{return _Frame.Mode;}
			set{_Frame.Mode = value;}
		}
		public Frame Frame
		{
			get{return _Frame;}
		}
		#endregion
	
		#region IInteractionDevice and DrawingDevice Members
		public override bool MouseEnter(object sender, EventArgs ev)
		{
			_Frame.Finish(false);
			Reset();
			return true;
		}
		public override bool MouseLeave(object sender, EventArgs ev)
		{
			_Frame.Finish(false);
			Reset();
			return false;
		}
		public override bool MouseMove(object sender, MouseEventArgs ev)
		{
			if(ev.Button == MouseButtons.Left)
			{
				if(_Frame.IsActive)
					_Frame.To(ev.X, ev.Y);
				else 
					return false;
				// Redraws only once the frame passes Valid, which uses the minimum size set in
				// Initialize.
				if(_Frame.Valid())
					Canvas.Redraw();
				Cursor nextCursor = CursorManager.Instance.ViewCursor;
				if(Canvas.Cursor != nextCursor)
					Canvas.SetCursor(nextCursor);
				return true;
			}
			else if(ev.Button == MouseButtons.None)
			{
				// With no button held, a live valid frame is abandoned without zooming.
				if(_Frame.Valid() && _Frame.IsActive)
				{
					_Frame.Finish(false);
					Reset();
				}
			}
			return false;
		}
		public override bool MouseDown(object sender, MouseEventArgs ev, ref bool sticky)
		{
			sticky = false;
			// Each press attaches a new handler and OnRemove detaches it, which works because
			// delegates for the same method and target compare equal.
			_Frame.FrameFinished += new FrameFinishedEventHandler(_Frame_FrameFinished);
			_Frame.Start(ev.X, ev.Y);
			Canvas.TopLayer.Add(this);
			Canvas.Redraw();
			return true;
		}
		public override bool MouseUp(object sender, MouseEventArgs ev)
		{
			Canvas.SetCursor(CursorManager.Instance.ViewCursor);
			// Returns true only when a valid frame was finished with zooming.
			bool done = false;
			if(_Frame.Valid())
			{
				_Frame.Finish(true);
				done = true;
			}
			else 
			{
				_Frame.Finish(false);
			}
			Reset();
			return done;	//true=at the end
		}
		#endregion

		#region IShape Members
		public virtual void Reset()
		{
			Canvas.TopLayer.Remove(this);
			Canvas.Redraw();
		}
		public virtual bool Contains(IGlobeContext g, GlobePoint p)
		{
			return false;
		}
		public virtual void OnRemove()
		{
			_Frame.FrameFinished -= new FrameFinishedEventHandler(_Frame_FrameFinished);
		}
		public virtual string Label
		{
			get{return null;}
			set{}
		}
		public void Move(GlobePoint pos)
		{
		}
		
		public virtual void Draw(IGlobeContext g)
		{
			_Frame.Draw(g.Graphics);
		}
		#endregion

		#region Event Handlers
		private void _Frame_FrameFinished(object sender, FrameFinishedEventArgs e)
		{
			Canvas.Zoom(_Frame);
		}
		#endregion
	}
}
