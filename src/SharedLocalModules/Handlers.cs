using Torrimex.Navsuite.Geo;

namespace Torrimex.Navsuite.SharedLocalModules
{
	/// <summary>
	/// Map: pointer use; Rotary: focus moved between controls with keys.
	/// </summary>
	public enum UIMode
	{
		Map,
		Rotary,
	}

	public class UIModeHandler
	{
		internal UIModeHandler()
		{
		}

		public UIMode Mode { get; set; } = UIMode.Map;
	}

	public class VesselSpecHandler
	{
		internal VesselSpecHandler()
		{
		}

		/// <summary>
		/// Symbol size in percent; 0 draws the symbol to the vessel length.
		/// </summary>
		public int PictureSize { get; set; }

		/// <summary>
		/// Vessel length in metres.
		/// </summary>
		public double Length { get; set; }
	}

	public class NavSettingsHandler
	{
		internal NavSettingsHandler()
		{
		}

		/// <summary>
		/// How far ahead the predictor line reaches.
		/// </summary>
		public Duration PredictorLineTime { get; set; } = Duration.FromMinutes(6);
	}
}
