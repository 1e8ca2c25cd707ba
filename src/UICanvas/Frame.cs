using System;
using System.Drawing;

namespace Torrimex.Navsuite.UICanvas
{
	public enum FrameMode
	{
		/// <summary>
		/// Any non-empty frame is valid.
		/// </summary>
		Free,
		/// <summary>
		/// Both sides must be at least Minimum pixels.
		/// </summary>
		Minimum,
	}

	public delegate void FrameFinishedEventHandler(object sender, FrameFinishedEventArgs e);

	public class FrameFinishedEventArgs : EventArgs
	{
	}

	/// <summary>
	/// A rectangle dragged on a canvas in device pixels, from FromPoint to ToPoint.
	/// </summary>
	public class Frame
	{
		protected Canvas _Canvas;
		/// <summary>
		/// Label background, label text and factor background, from _BrushOffset on.
		/// </summary>
		protected BrushSet _BrushSet;
		protected int _BrushOffset;
		private FrameMode _Mode;
		private int _Minimum;
		private bool _IsActive;
		private Point _FromPoint;
		private Point _ToPoint;

		/// <summary>
		/// Raised by Finish(true).
		/// </summary>
		public event FrameFinishedEventHandler FrameFinished;

		public Frame(Canvas canvas, FrameMode mode)
		{
			_Canvas = canvas;
			_Mode = mode;
			_BrushSet = new BrushSet(new int[] {121, 122, 123});
			_BrushSet.CreateBrushes();
		}

		#region Properties
		public FrameMode Mode
		{
			get{return _Mode;}
			set{_Mode = value;}
		}
		public int Minimum
		{
			get{return _Minimum;}
			set{_Minimum = value;}
		}
		public bool IsActive
		{
			get{return _IsActive;}
		}
		public Point FromPoint
		{
			get{return _FromPoint;}
		}
		public Point ToPoint
		{
			get{return _ToPoint;}
		}
		public Point TopLeft
		{
			get{return new Point(Math.Min(_FromPoint.X, _ToPoint.X), Math.Min(_FromPoint.Y, _ToPoint.Y));}
		}
		public Point BottomRight
		{
			get{return new Point(Math.Max(_FromPoint.X, _ToPoint.X), Math.Max(_FromPoint.Y, _ToPoint.Y));}
		}
		public int Width
		{
			get{return Math.Abs(_ToPoint.X - _FromPoint.X);}
		}
		public int Height
		{
			get{return Math.Abs(_ToPoint.Y - _FromPoint.Y);}
		}
		#endregion

		#region Dragging
		public void Start(int x, int y)
		{
			_FromPoint = _ToPoint = new Point(x, y);
			_IsActive = true;
		}

		public void To(int x, int y)
		{
			_ToPoint = new Point(x, y);
		}

		/// <summary>
		/// Ends the drag; zoom raises FrameFinished.
		/// </summary>
		public void Finish(bool zoom)
		{
			_IsActive = false;
			if(zoom && FrameFinished != null)
				FrameFinished(this, new FrameFinishedEventArgs());
		}

		public bool Valid()
		{
			if(_Mode == FrameMode.Free)
				return Width > 0 && Height > 0;
			return Width >= _Minimum && Height >= _Minimum;
		}
		#endregion

		/// <summary>
		/// Draws the outline while the frame is active.
		/// </summary>
		public virtual void Draw(Graphics g)
		{
			if(!_IsActive)
				return;
			using(Pen pen = new Pen(_BrushSet[_BrushOffset + 1]))
				g.DrawRectangle(pen, new Rectangle(TopLeft, new Size(Width, Height)));
		}
	}
}
