/*
 * Exposes one shared instance each of the UI mode, voyage, vessel spec and navigation settings
 * handlers, made by static initializers; their internal constructors keep other assemblies from
 * making more.
 */
namespace Torrimex.Navsuite.SharedLocalModules
{
	/// <summary>
	/// The one instance of each shared module.
	/// </summary>
	public static class SharedModuleManager
	{
		public static UIModeHandler UIModeHandler { get; } = new UIModeHandler();
		public static VoyageHandler VoyageHandler { get; } = new VoyageHandler();
		public static VesselSpecHandler VesselSpecHandler { get; } = new VesselSpecHandler();
		public static NavSettingsHandler NavSettingsHandler { get; } = new NavSettingsHandler();
	}
}
