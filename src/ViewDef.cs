/*
 * Describes one application view for AbstractUIMediator: its ID, an optional soft-key panel name,
 * an optional factory for the view's interaction handler, and an optional ReturnHandler run when a
 * view stacked above it is popped.
 */
using Torrimex.Navsuite.Common;
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.UICanvas;

using Torrimex.Toolkit.ExceptionManagement;

namespace Torrimex.Navsuite.SharedUI
{
	public class ViewDef
	{
		#region construction
		public ViewDef(string id, InteractionHandlerCreator ihc)
		{
			_ID = id;
			_IHCreator = ihc;
		}
		public ViewDef(string id, string panelName)
		{
			_ID = id;
			_PanelName = panelName;
		}
		public ViewDef(string id, string panelName, InteractionHandlerCreator ihc)
		{
			_ID = id;
			_PanelName = panelName;
			_IHCreator = ihc;
		}
		#endregion


		#region properties
		public ReturnHandler ReturnHandler 
		{
			get{return _ReturnHandler;}
			set{_ReturnHandler = value;}
		}
		public string ID
		{
			get{return _ID;}
		}
		public string PanelName
		{
			get{return _PanelName;}
		}
		#endregion


		#region instance methods
		/// <summary>
		/// Gives null when the view was defined without a creator, so its AppView gets no
		/// interaction handler.
		/// </summary>
		internal InteractionHandler CreateInteractionHandler(IViewHandler vh) 
		{
			return _IHCreator == null ? null : _IHCreator.Invoke(vh); 
		}
		public override string ToString()
		{
			return string.Format("ViewDef({0}: P:{1},IH:{2}", _ID, _PanelName, _IHCreator != null ? "has IH" : "null");
		}
		#endregion
		private string _ID;
		private string _PanelName;
		private InteractionHandlerCreator _IHCreator;
		private ReturnHandler _ReturnHandler;
	}
}
