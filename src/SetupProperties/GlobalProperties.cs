namespace Torrimex.Navsuite.SetupProperties
{
	/// <summary>
	/// Whether bearings are shown from true or from magnetic north.
	/// </summary>
	public enum BearingMode
	{
		True,
		Magnetic,
	}

	/// <summary>
	/// Settings that hold for the whole application.
	/// </summary>
	public class GlobalProperties
	{
		private GlobalProperties()
		{
		}

		public static GlobalProperties Instance { get; } = new GlobalProperties();

		public BearingMode PositionBearingMode { get; set; } = BearingMode.True;
	}
}
