using Torrimex.Navsuite.UICanvas;
using Torrimex.Navsuite.Geo;
using System.Drawing;
using Torrimex.Navsuite.Common.UI;
using Torrimex.Navsuite.SharedLocalModules;

namespace Torrimex.Navsuite.SharedUI
{
	/// <summary>
	/// Base class for classes which want to be full IShapes as 
	/// well as managing their own Controls for interaction
	/// </summary>
	public abstract class CanvasControl : IShape, IFocusable, IPosition
	{
		/// <summary>
		/// Canvas which contains the Control
		/// </summary>
		protected UICanvas.Canvas _Canvas;
		/// <summary>
		/// Control position in canvas client pixels
		/// </summary>
		protected Point _Point;
		/// <summary>
		/// Does Focus Rectangle get drawn around the underlying Control?
		/// </summary>
		protected bool _Highlight;

		/// <summary>
		/// Default constructor
		/// </summary>
		public CanvasControl(UICanvas.Canvas canvas)
		{
			_Canvas = canvas;
		}

		#region IShape overrides
		/// <summary>
		/// Hit test at the globe coords pos; returns false unless overridden
		/// </summary>
		public virtual bool Contains(IGlobeContext g, GlobePoint pos)
		{
			return false;
		}

		/// <summary>
		/// Label to be set by implementing methods
		/// </summary>
		public virtual string Label
		{
			get
			{
				return string.Empty;
			}
			set
			{
			}
		}

		/// <summary>
		/// Change the control position, by globe coords
		/// </summary>
		public virtual void Move(GlobePoint pos)
		{
			// FocusCenter holds the canvas device point, as Position and HandleTickKey read it.
			FocusCenter = _Canvas.GetContext().ToDev(pos);
		}


		/// <summary>
		/// Draw the shape. Implementing methods must be able to throw away stuff
		/// that is off screen.
		/// </summary>
		public abstract void Draw(IGlobeContext g);

		/// <summary>
		/// Called when CanvasControl removed
		/// </summary>
		public virtual void OnRemove()
		{
		}

		#endregion

		#region IFocusable Members

		public virtual System.Windows.Forms.Control Parent
		{
			get
			{
				return _Canvas;
			}
		}

		public virtual Size FocusSize
		{
			get
			{
				return Size.Empty;
			}

		}

		public virtual Point FocusCenter
		{
			get
			{
				return _Point;
			}
			set
			{
				_Point = value;
				// Every position change forces a canvas redraw so the control appears at its new
				// place at once.
				_Canvas.Redraw();
			}
		}

		public virtual bool CanGetFocus
		{
			get
			{
				// Focus is only offered in rotary mode, where the user moves between controls with
				// keys instead of a pointer.
				return SharedModuleManager.UIModeHandler.Mode == UIMode.Rotary;
			}
		}
		public virtual bool HandleFocusRequest(FocusRequest req)
		{
			return true;
		}

		public virtual bool ShowFocus
		{
			get
			{
				return _Highlight;
			}
			set
			{
				_Highlight = value;
			}
		}

		public virtual bool HandleTickKey()
		{
			// The tick key is turned into a left click at the control point, so key and mouse use
			// go through the same view handler path.
			System.Windows.Forms.MouseEventArgs args = new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, _Point.X, _Point.Y, 0);
			_Canvas.ViewHandler.MouseDown(this, args);
			_Canvas.ViewHandler.MouseUp(this, args);
			return true;
		}

		public virtual bool HandleCrossKey()
		{
			return false;
		}
		public void ReceiveFocusFrom(IFocusable previous)
		{
		}
		#endregion

		#region IPosition Members

		public virtual GlobePoint Position
		{
			get
			{
				// Reads back through the canvas context, so the globe position follows the current
				// pan and zoom even when _Point has not changed.
				return _Canvas.GetContext().ToGlobe(_Point);
			}
			set
			{
				Move(value);
			}
		}

		#endregion
	}
}
