using System.Windows.Forms;

namespace Torrimex.Navsuite.Common.UI
{
	/// <summary>
	/// A pane with the soft key menu that shows its views' panels.
	/// </summary>
	public class PaneBaseControl : UserControl
	{
		public SoftKeyMenu ApplicationMenu { get; set; }
	}
}
