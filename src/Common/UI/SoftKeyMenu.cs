using System.Windows.Forms;

namespace Torrimex.Navsuite.Common.UI
{
	/// <summary>
	/// Holds one soft key panel per view and shows one of them at a time.
	/// </summary>
	public class SoftKeyMenu : Panel
	{
		/// <summary>
		/// Shows the child control of that Name and hides the rest.
		/// </summary>
		public void SetCurrentPanel(string name)
		{
			foreach (Control c in Controls)
				c.Visible = c.Name == name;
		}
	}
}
