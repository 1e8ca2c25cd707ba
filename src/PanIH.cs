/*
 * Pans the canvas while the pointer is in the edge bands PanZone defines, in one of two ways.
 * Normally a press inside a band pans once and starts a timer that pans again on each tick until
 * release, leaving the band or leaving the canvas. When PanOnMove holds, moving inside a band
 * starts panning every 200 ms; each tick pans only if a move arrived since the last tick, then
 * shifts the cursor back out of the band. Only Stop halts the timer and ends the canvas pan.
 */
using System;
using System.Windows.Forms;

using Torrimex.Navsuite.Common;
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.UICanvas;
using Torrimex.Navsuite.SharedLocalModules;

namespace Torrimex.Navsuite.SharedUI
{
    public class PanIH : InteractionHandler
    {
	    #region instance data
	    /// <summary>
	    /// Set when a press lands in a band; MouseUp reports the release as handled only if this is
	    /// set and the release is also in a band.
	    /// </summary>
	    private bool _MouseDownInPanArea;
	    private Timer _Timer;
	    private CanvasArea _Area;
	    /// <summary>
	    /// Hover mode only: set by each move inside a band and cleared by each tick, so a tick with
	    /// no move in between stops panning.
	    /// </summary>
	    private bool _KeepPanning;
	    #endregion

	    #region IInteractionDevice implementation 
	    public string TypeName { get { return "PanIH"; } }
	    #endregion 

	    #region construction
	    public PanIH() 
	    {
	    }

	    /// <summary>
	    /// The timer is created here rather than in the constructor; Stop and the mouse handlers
	    /// read it, so they need Initialize to have run.
	    /// </summary>
	    protected override void Initialize()
	    {
		    _Timer = new Timer();
		    _Timer.Interval = Canvas.PanRepeatInterval;
		    _Timer.Tick += new EventHandler(Tick);
	    }
	    #endregion

        #region IInteractionDevice Members
	    public override bool MouseLeave(object sender, EventArgs ev) 
	    {
		    Stop();
		    return false;
	    }
	    public override bool MouseDown(object sender, MouseEventArgs ev, ref bool sticky)
	    {
		    sticky = false;
		    // Stored for DoPan, which pans toward the area under the press on every later tick.
		    _Area = GetCanvasArea(ev.X, ev.Y);
		    Canvas.SetCursor(GetAreaCursor(_Area));
		    // Outside every band the press is left unhandled.
		    if(_Area == CanvasArea.None) return false;
		    _MouseDownInPanArea = true;
		    DoPan();
		    _Timer.Start();
		    Canvas.BeginAutoPan();
		    return true;
	    }
	    private bool PanOnMove 
	    {
		    get{return CursorManager.Instance.HasFeature(CursorFeature.None) &&
				    SharedModuleManager.UIModeHandler.Mode == UIMode.Map;}
	    }
	    public override bool MouseMove(object sender, MouseEventArgs ev)
	    {
		    // First check that we've moved into a valid pan zone
		    // If so, draw a pan direction cursor 
		    _Area = GetCanvasArea(ev.X, ev.Y);
		    Canvas.SetCursor(GetAreaCursor(_Area));

            if (PanOnMove)      // Continuous panning when mouse is down and move beyond navisuite boundary
            {
                if (Contains(ev.X, ev.Y))
                {
                    if (!_Timer.Enabled)
                    {
                        _Timer.Interval = 200;
                        DoPan();
                        _Timer.Start();
                        Canvas.BeginAutoPan();
                    }
                    _KeepPanning = true;
                }
                else
                {
                    Stop();
                }
            }
            else
            {
                // Without hover panning, staying in a band keeps the press-and-hold pan going.
                if (Contains(ev.X, ev.Y))
                    return true;

                // If we have left the correct panning zone, turn off the auto-panning.
                _MouseDownInPanArea = false;
                Stop();
            }
		    return false;
	    }
	    public override bool MouseUp(object sender, MouseEventArgs ev)
	    {
		    Stop();
		    return _MouseDownInPanArea && Contains(ev.X, ev.Y);
	    }
        #endregion
        public void Stop()
        {
	        // Only a running timer needs the pan ended and the canvas redrawn; an idle call just
	        // clears the hover flag.
	        if(_Timer.Enabled)
	        {
		        _Timer.Stop();
		        Canvas.EndPan();
		        Canvas.Redraw();
	        }
	        _KeepPanning = false;
        }
	    #region Utility methods
	    private Cursor GetAreaCursor(CanvasArea area) 
	    {
		    switch(area) 
		    {
			    // The eight edge and corner areas get direction cursors; the centre or any other
			    // value gets the normal view cursor.
			    case CanvasArea.Center | CanvasArea.North:
				    return Cursors.PanNorth;
			    case CanvasArea.Center | CanvasArea.South:
				    return Cursors.PanSouth;
			    case CanvasArea.West | CanvasArea.Middle:
				    return Cursors.PanWest;
			    case CanvasArea.East | CanvasArea.Middle:
				    return Cursors.PanEast;
			    case CanvasArea.West | CanvasArea.North:
				    return Cursors.PanNW;
			    case CanvasArea.East | CanvasArea.North:
				    return Cursors.PanNE;
			    case CanvasArea.West | CanvasArea.South:
				    return Cursors.PanSW;
			    case CanvasArea.East | CanvasArea.South:
				    return Cursors.PanSE;
		    }
		    return CursorManager.Instance.ViewCursor;
	    }
	    private bool Contains(int x, int y)
	    {
		    return PanZone.Contains(Canvas, x, y);
	    }
	    private CanvasArea GetCanvasArea(int x, int y) 
	    {
            return PanZone.GetCanvasArea(Canvas, x, y);
	    }
	    #endregion

	    #region event handlers

        private void Tick(object sender, EventArgs e)
        {
            // Any failure while panning stops the timer instead of failing again on every tick.
            try
            {
                if (PanOnMove)
                {
                    if (_KeepPanning)
                    {
                        DoPan();
 
                        // Unpan the cursor
                        PanZone.UnpanCursor(Canvas, _Area);
                        _KeepPanning = false;
                    }
                    else
                        Stop();
                }
		        else
			        DoPan();
	        }
	        catch
	        {
		        Stop();
	        }
        }
	    /// <summary>
	    /// Virtual so a subclass can change one pan step; the base pans toward the last area seen.
	    /// </summary>
	    protected virtual void DoPan()
	    {
		    Canvas.Pan(_Area);
	    }
	    #endregion
    }
}
