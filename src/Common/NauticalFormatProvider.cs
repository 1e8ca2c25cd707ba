using System;
using System.Globalization;

namespace Torrimex.Navsuite.Common.UnitConversion
{
	/// <summary>
	/// Formats distances given in metres: format M writes whole metres, NM nautical miles with
	/// two decimals, culture-invariant. Other formats are the ordinary ones.
	/// </summary>
	public class NauticalFormatProvider : IFormatProvider, ICustomFormatter
	{
		private NauticalFormatProvider()
		{
		}

		public static NauticalFormatProvider Instance { get; } = new NauticalFormatProvider();

		/// <summary>
		/// A composite format for a distance in metres: metres under one nautical mile, else
		/// nautical miles.
		/// </summary>
		public static string DistFmt(double meters)
		{
			return meters < 1852 ? "{0:M} m" : "{0:NM} NM";
		}

		public object GetFormat(Type formatType)
		{
			return formatType == typeof(ICustomFormatter) ? this : null;
		}

		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			if (format == "M")
				return Convert.ToDouble(arg).ToString("0", CultureInfo.InvariantCulture);
			if (format == "NM")
				return (Convert.ToDouble(arg) / 1852).ToString("0.00", CultureInfo.InvariantCulture);
			IFormattable f = arg as IFormattable;
			return f != null ? f.ToString(format, CultureInfo.CurrentCulture) : Convert.ToString(arg);
		}
	}
}
