using System;
using System.Configuration;
using System.IO;

namespace Torrimex.Navsuite.Common
{
	/// <summary>
	/// The products built on this library; each has its own theme.
	/// </summary>
	public enum ProductCode
	{
		Cyvofen,
		Lornevia,
	}

	/// <summary>
	/// Settings read from the application's appSettings; a value set here replaces the setting.
	/// </summary>
	public static class AppSettingsHelper
	{
		/// <summary>
		/// App setting "Product"; Cyvofen when absent.
		/// </summary>
		public static ProductCode Product
		{
			get
			{
				if(_Product.HasValue)
					return _Product.Value;
				string s = ConfigurationManager.AppSettings["Product"];
				return s == null ? ProductCode.Cyvofen : (ProductCode)Enum.Parse(typeof(ProductCode), s, true);
			}
			set{_Product = value;}
		}
		/// <summary>
		/// App setting "NavsuiteStaticDataDirectory"; when absent the StaticData folder beside the
		/// program.
		/// </summary>
		public static string NavsuiteStaticDataDirectory
		{
			get
			{
				return _NavsuiteStaticDataDirectory
					?? ConfigurationManager.AppSettings["NavsuiteStaticDataDirectory"]
					?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StaticData");
			}
			set{_NavsuiteStaticDataDirectory = value;}
		}

		private static ProductCode? _Product;
		private static string _NavsuiteStaticDataDirectory;
	}
}
