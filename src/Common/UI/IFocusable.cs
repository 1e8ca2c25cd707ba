using System.Drawing;
using System.Windows.Forms;

namespace Torrimex.Navsuite.Common.UI
{
	/// <summary>
	/// Which way focus is asked to move.
	/// </summary>
	public enum FocusRequest
	{
		Next,
		Previous,
	}

	/// <summary>
	/// Something that can take the key focus in rotary mode.
	/// </summary>
	public interface IFocusable
	{
		Control Parent { get; }
		Size FocusSize { get; }

		/// <summary>
		/// Position of the focus mark in its Parent's client coordinates.
		/// </summary>
		Point FocusCenter { get; set; }
		bool CanGetFocus { get; }
		bool HandleFocusRequest(FocusRequest req);
		bool ShowFocus { get; set; }
		bool HandleTickKey();
		bool HandleCrossKey();
		void ReceiveFocusFrom(IFocusable previous);
	}
}
