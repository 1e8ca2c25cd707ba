using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Torrimex.Navsuite.Common;

namespace Torrimex.Toolkit.LanguageTranslation
{
	/// <summary>
	/// Looks texts up in the table of the UI language, Language/&lt;two-letter name&gt;.txt in the
	/// static data directory, with one key=text a line.
	/// </summary>
	public static class LT
	{
		private static readonly Dictionary<string, Dictionary<string, string>> _Tables = new Dictionary<string, Dictionary<string, string>>();

		/// <summary>
		/// The text of key, or text where there is no table or no such key. Each language's table
		/// is read once.
		/// </summary>
		public static string Get(string key, string text)
		{
			string lang = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
			Dictionary<string, string> table;
			if (!_Tables.TryGetValue(lang, out table))
			{
				_Tables[lang] = table = new Dictionary<string, string>();
				string path = Path.Combine(AppSettingsHelper.NavsuiteStaticDataDirectory, "Language", lang + ".txt");
				if (File.Exists(path))
				{
					foreach (string line in File.ReadAllLines(path))
					{
						int i = line.IndexOf('=');
						if (i > 0)
							table[line.Substring(0, i)] = line.Substring(i + 1);
					}
				}
			}
			string s;
			return table.TryGetValue(key, out s) ? s : text;
		}
	}
}
