/*
 * Builds the three UI palettes from files in a product-specific theme folder under the static data
 * directory, then makes the normal palette current. Each file is parsed into an ARGB array indexed
 * by palette slot, which Palette.Create stores under its PaletteEnum.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Torrimex.Navsuite.Common;
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.UICanvas;
using Torrimex.Toolkit.ExceptionManagement;


namespace Torrimex.Navsuite.SharedUI
{
	/// <summary>
	/// Loads the dim, normal and bright colour palettes of the UI.
	/// </summary>
	public class NSPalette
	{
		public static void SetUp()
		{
            ProductCode product = AppSettingsHelper.Product;
            string productPrefix;

            if(product == ProductCode.Lornevia)
                productPrefix = "ThemeLornevia";
            else
                productPrefix = "ThemeCyvofen";

            String themeLocation = Path.Combine(AppSettingsHelper.NavsuiteStaticDataDirectory, Path.Combine("ThemeData", productPrefix));

			int[] colors = LoadColors(Path.Combine(themeLocation, "_dim.pal"));
			Palette.Create(PaletteEnum.Dim, colors);
			colors = LoadColors(Path.Combine(themeLocation, "_normal.pal"));
			Palette.Create(PaletteEnum.Normal, colors);
			colors = LoadColors(Path.Combine(themeLocation, "_bright.pal"));
			Palette.Create(PaletteEnum.Bright, colors);
			Palette.Select(PaletteEnum.Normal);
		}
		/// <summary>
		/// Returns an empty array when the file is missing or any line fails to parse; a failure is
		/// published with the path and the offending line. A slot the file never names stays 0, and
		/// a later line for the same slot overwrites an earlier one.
		/// </summary>
		private static int[] LoadColors(string path)
		{
			if(File.Exists(path))
			{
				ArrayList l = new ArrayList();
				StreamReader tr = File.OpenText(path);
				int index = -1;
				string line = null;
				if(tr != null)
				{
					try
					{
						while((line = tr.ReadLine()) != null)
						{
							if(line.Length == 0 || line.StartsWith("#"))
								continue;
							int cp = line.IndexOf('#');
							if(cp != -1)
								line = line.Substring(0, cp);
							line = line.Trim();
							// A line is either "index,hexARGB" or "index,alpha,colourName":
							// "4,1A2B3C4D" stores that hex value in slot 4, and "2,128,Red" stores
							// Red with alpha 128 in slot 2.
							string[] items = line.Split(new char[] {','});
							index = int.Parse(items[0]);
							// Pads with zeros so slots may appear in any order; index 5 on an
							// empty list adds six entries.
							while(index >= l.Count)
								l.Add(0);
							if(items.Length == 3)
							{
								int a = int.Parse(items[1]);
								Color c = Color.FromName(items[2]);	// transparent
								l[index] = Color.FromArgb(a, c).ToArgb();
							}
							else
							{
								int a = int.Parse(items[1], System.Globalization.NumberStyles.HexNumber);
								l[index] = a;
							}
						}
						return (int[])l.ToArray(typeof(int));
					}
					catch(Exception ex)
					{
						ExceptionManager.Publish(new ApplicationException("Palette: " + path + " Line: " + line, ex));
						return new int[0];
					}
					finally
					{
						tr.Close();
					}
				}
			}
			return new int[0];
		}
	}
}
