using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Torrimex.Navsuite.UICanvas
{
	/// <summary>
	/// Takes the canvas's mouse events while its view is on top; each returns whether it used the
	/// event.
	/// </summary>
	public abstract class InteractionHandler
	{
		private Canvas _Canvas;

		/// <summary>
		/// Set when the handler's view is pushed on a canvas's view handler.
		/// </summary>
		public Canvas Canvas
		{
			get{return _Canvas;}
		}

		internal void Attach(Canvas canvas)
		{
			if(_Canvas == null)
			{
				_Canvas = canvas;
				Initialize();
			}
		}

		/// <summary>
		/// Runs once, when Canvas has been set.
		/// </summary>
		protected virtual void Initialize()
		{
		}

		#region Mouse events
		public virtual bool MouseEnter(object sender, EventArgs ev)
		{
			return false;
		}
		public virtual bool MouseLeave(object sender, EventArgs ev)
		{
			return false;
		}
		public virtual bool MouseDown(object sender, MouseEventArgs ev, ref bool sticky)
		{
			return false;
		}
		public virtual bool MouseMove(object sender, MouseEventArgs ev)
		{
			return false;
		}
		public virtual bool MouseUp(object sender, MouseEventArgs ev)
		{
			return false;
		}
		#endregion
	}

	public class AppView
	{
		private string _Name;
		private InteractionHandler _InteractionHandler;

		public AppView(string name)
		{
			_Name = name;
		}

		public string Name
		{
			get{return _Name;}
		}
		public InteractionHandler InteractionHandler
		{
			get{return _InteractionHandler;}
			set{_InteractionHandler = value;}
		}
	}

	/// <summary>
	/// A canvas's stack of views; the top view's interaction handler gets the mouse.
	/// </summary>
	public interface IViewHandler
	{
		/// <summary>
		/// The top view, null when the stack is empty.
		/// </summary>
		AppView CurrentView { get; }
		int Depth { get; }
		void Push(AppView view);
		void Pop();
		bool MouseDown(object sender, MouseEventArgs ev);
		bool MouseUp(object sender, MouseEventArgs ev);
	}

	public class ViewHandler : IViewHandler
	{
		private readonly Canvas _Canvas;
		private readonly Stack<AppView> _Views = new Stack<AppView>();

		internal ViewHandler(Canvas canvas)
		{
			_Canvas = canvas;
		}

		public AppView CurrentView
		{
			get{return _Views.Count == 0 ? null : _Views.Peek();}
		}
		public int Depth
		{
			get{return _Views.Count;}
		}

		/// <summary>
		/// The top view's interaction handler, or null.
		/// </summary>
		internal InteractionHandler Handler
		{
			get{return _Views.Count == 0 ? null : _Views.Peek().InteractionHandler;}
		}

		public void Push(AppView view)
		{
			if(view.InteractionHandler != null)
				view.InteractionHandler.Attach(_Canvas);
			_Views.Push(view);
		}

		public void Pop()
		{
			_Views.Pop();
		}

		public bool MouseDown(object sender, MouseEventArgs ev)
		{
			bool sticky = false;
			return Handler != null && Handler.MouseDown(sender, ev, ref sticky);
		}

		public bool MouseUp(object sender, MouseEventArgs ev)
		{
			return Handler != null && Handler.MouseUp(sender, ev);
		}
	}

	public enum CursorFeature
	{
		None,
	}

	/// <summary>
	/// The chart cursor and the tool the pointer carries.
	/// </summary>
	public class CursorManager
	{
		private static readonly CursorManager _Instance = new CursorManager();
		private CursorFeature _Feature = CursorFeature.None;

		public static CursorManager Instance
		{
			get{return _Instance;}
		}
		public Cursor ViewCursor
		{
			get{return Cursors.Cross;}
		}
		public CursorFeature Feature
		{
			get{return _Feature;}
			set{_Feature = value;}
		}

		public bool HasFeature(CursorFeature feature)
		{
			return _Feature == feature;
		}
	}
}
