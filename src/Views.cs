/*
 * Delegate types that create an interaction handler for a view handler and handle a popped view's
 * return.
 */
using Torrimex.Navsuite.UICanvas;
using Torrimex.Navsuite.SharedLocalModules;

namespace Torrimex.Navsuite.SharedUI
{
  public delegate InteractionHandler InteractionHandlerCreator(IViewHandler vh);

  public delegate bool ReturnHandler(IViewHandler vh, AppView poppedAppView);
}
