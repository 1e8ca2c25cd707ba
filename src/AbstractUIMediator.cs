/*
 * Keeps a stack of application views for each form, through the IViewHandler a subclass supplies,
 * and a registry of ViewDefs keyed by view ID. Pushing looks up the ViewDef, wraps a new AppView
 * with the interaction handler it creates, and may switch the form's soft-key panel. Popping
 * removes views, runs the new top view's ReturnHandler on the view that was left, and restores
 * that view's panel. Views must be registered with Add before they are pushed.
 */
using System.Collections;
using System.Windows.Forms;

using Torrimex.Navsuite.Common;
using Torrimex.Navsuite.Common.UI;
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.UICanvas;

namespace Torrimex.Navsuite.SharedUI
{
    public abstract class AbstractUIMediator
    {
	    #region Construction

        /// <summary>
        /// Maps view ID strings to ViewDef; a later Add with the same ID replaces the earlier
        /// entry.
        /// </summary>
        protected IDictionary _ViewDefs = new Hashtable();

        protected AbstractUIMediator()
        {
        }
        #endregion

        public void DisplayTop(PaneBaseControl form)
        {
	        string name = ViewHandler(form).CurrentView.Name;
	        form.ApplicationMenu.SetCurrentPanel(GetViewDef(name).PanelName);
        }

        public void PushBase(PaneBaseControl form, string appViewID)
        {
	        Push(form, appViewID, false);
        }

        public void Push(PaneBaseControl form, string appViewID)
        {
	        Push(form, appViewID, true);
        }

	    private void Push(PaneBaseControl form, string appViewID, bool show)
	    {
	        IViewHandler vh = ViewHandler(form);
	        // Depth is tested first so CurrentView is not read on an empty stack; pushing the view
	        // already on top does nothing.
	        if(vh.Depth == 0 || vh.CurrentView.Name != appViewID)
	        {
		        ViewDef viewDef = (ViewDef)_ViewDefs[appViewID];
		        AppView av = new AppView(appViewID);
		        av.InteractionHandler = viewDef.CreateInteractionHandler(vh);
		        vh.Push(av);
		        // A null panel name leaves the current menu panel in place, and PushBase never
		        // changes it.
		        if(show && viewDef.PanelName != null)
			        form.ApplicationMenu.SetCurrentPanel(viewDef.PanelName);
	        }
	    }

	    public void Replace(PaneBaseControl form, string appViewID, bool force)
	    {
	        if(!force && appViewID == ViewHandler(form).CurrentView.Name)
		        return;
	        // After the pop, Push compares against the new top view: with stack [A, B], Replace(A)
	        // pops B, finds A on top and pushes nothing.
	        ViewHandler(form).Pop();
	        Push(form, appViewID);
	    }

        protected abstract IViewHandler ViewHandler(PaneBaseControl form);

        public AppView CurrentAppView(PaneBaseControl form)
        {
            return ViewHandler(form).CurrentView;
        }

        public void Pop(PaneBaseControl form, int i)
        {
	        SoftKeyMenu smenu = form.ApplicationMenu;
	        if(smenu == null)
		        return;
	        IViewHandler vh = ViewHandler(form);
	        // Captured before popping, so the ReturnHandler receives the view being left.
	        AppView av = vh.CurrentView;
	        if(av == null)
		        return;
            // A non-positive count is taken from the bottom: with Depth 5, i = -1 pops four views
            // and leaves one.
            int nPops = i <= 0 ? vh.Depth + i : i;
	        while(nPops-- > 0)
		        vh.Pop();

            string ID = vh.CurrentView.Name;
            ViewDef viewDef = (ViewDef) _ViewDefs[ID];
		    // Has the previously stacked AppView indicated that it wants to do work upon receipt of return
		    if(viewDef.ReturnHandler != null)
			    viewDef.ReturnHandler(vh, av);
		    if(form != null && form.ApplicationMenu != null)
                smenu.SetCurrentPanel(viewDef.PanelName);
	    }

        protected void Add(ViewDef def)
        {
            _ViewDefs[def.ID] = def;
        }

        public ViewDef GetViewDef(string id)
        {
            return (ViewDef) _ViewDefs[id];
        }
    }
}
