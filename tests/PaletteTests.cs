/*
 * Checks that palette loading reads the theme files of the configured product and that shared pens
 * and brushes take their colours from the selected palette while keeping their widths, dash styles
 * and caps. Shipped reads the real data file directly, so the expected colours come from the
 * installed data. The second test builds a throwaway data directory, swaps the global data
 * directory and product, and captures Trace output. Palette and the shared resources are global
 * state, so each test puts back the Normal palette and the shipped data in its finally block.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using Torrimex.Navsuite.Common;
using Torrimex.Navsuite.UICanvas;
using Xunit;

namespace Torrimex.Navsuite.SharedUI.Tests
{
	public class PaletteTests
	{
		// The colour of index as the shipped file of the configured product gives it.
		private static int Shipped(string file, int index)
		{
			string path = Path.Combine(AppSettingsHelper.NavsuiteStaticDataDirectory, "ThemeData", "Theme" + AppSettingsHelper.Product, file);
			// The match needs the comma, so index 18 never matches a line starting "118,".
			string line = File.ReadLines(path).First(l => l.StartsWith(index + ","));
			// Splitting on both ',' and '#' drops a trailing comment; HexNumber parses "80FF0000"
			// to the negative int -2130771968, which is what ToArgb returns for that colour.
			return int.Parse(line.Split(',', '#')[1].Trim(), NumberStyles.HexNumber);
		}

		[Fact]
		public void SharedResourcesTakeShippedColoursAndKeepStyles()
		{
			NSPalette.SetUp();
			SharedShapeResources r = SharedShapeResources.Instance;
			try
			{
				foreach(var (p, file) in new[] { (PaletteEnum.Normal, "_normal.pal"), (PaletteEnum.Dim, "_dim.pal") })
				{
					Palette.Select(p);
					// Pens are read only after SetPalette has run for the palette just selected.
					r.SetPalette();
					Pen dash = r.GetSharedPen(ShapesColorEnum.StarboardDash);
					Assert.Equal(Shipped(file, 118), dash.Color.ToArgb());
					Assert.Equal(2f, dash.Width);
					Assert.Equal(DashStyle.Dash, dash.DashStyle);
					Pen port = r.GetSharedPen(ShapesColorEnum.Port);
					Assert.Equal(7f, port.Width);
					Assert.Equal(LineCap.NoAnchor, port.EndCap);
					Assert.Equal(Shipped(file, 154), ((SolidBrush)r.GetSharedBrush(ShapesColorEnum.BoatFill)).Color.ToArgb());
				}
				// Without differing shipped colours, the loop could pass even if switching
				// palettes changed nothing.
				Assert.NotEqual(Shipped("_normal.pal", 118), Shipped("_dim.pal", 118));
			}
			finally
			{
				Palette.Select(PaletteEnum.Normal);
				r.SetPalette();
			}
		}

		[Fact]
		public void SetUpReadsThemeFilesOfTheProduct()
		{
			// A random folder keeps parallel or repeated runs from sharing files.
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			string cyvofen = Path.Combine(dir, "ThemeData", "ThemeCyvofen");
			string lornevia = Path.Combine(dir, "ThemeData", "ThemeLornevia");
			Directory.CreateDirectory(cyvofen);
			Directory.CreateDirectory(lornevia);
			File.WriteAllText(Path.Combine(cyvofen, "_normal.pal"), "# header\n2,80FF0000 # half red\n4,255,Blue\n");
			// A valid line followed by one that cannot be parsed.
			File.WriteAllText(Path.Combine(cyvofen, "_dim.pal"), "1,FF00FF00\nx,zz\n");
			File.WriteAllText(Path.Combine(lornevia, "_normal.pal"), "0,FF123456\n");
			string oldDir = AppSettingsHelper.NavsuiteStaticDataDirectory;
			ProductCode oldProduct = AppSettingsHelper.Product;
			StringWriter log = new StringWriter();
			TraceListener listener = new TextWriterTraceListener(log);
			// Parse errors are expected to reach Trace, so the listener captures them for the
			// assertion below.
			Trace.Listeners.Add(listener);
			try
			{
				// SetUp reads from these two globals, so they must be set before it runs.
				AppSettingsHelper.NavsuiteStaticDataDirectory = dir;
				AppSettingsHelper.Product = ProductCode.Cyvofen;
				NSPalette.SetUp();
				// Normal: hex with alpha, "alpha,name", comments dropped, gaps 0, then nothing.
				Assert.Equal(unchecked((int)0x80FF0000), Palette.GetColor(2).ToArgb());
				Assert.Equal(0, Palette.GetColor(3).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), Palette.GetColor(4).ToArgb());
				// An undefined gap gives ARGB 0, but an index past the end gives Color.Transparent
				// itself, whose ARGB is 0x00FFFFFF.
				Assert.Equal(Color.Transparent, Palette.GetColor(5));
				// Dim: a bad line empties the palette and is logged; Bright: no file.
				Palette.Select(PaletteEnum.Dim);
				// Index 1 had a valid line, yet it is also gone.
				Assert.Equal(Color.Transparent, Palette.GetColor(1));
				// Flush so the buffered trace text is in the StringWriter before it is read.
				listener.Flush();
				Assert.Contains("Line: x,zz", log.ToString());
				Palette.Select(PaletteEnum.Bright);
				Assert.Equal(Color.Transparent, Palette.GetColor(0));

				AppSettingsHelper.Product = ProductCode.Lornevia;
				NSPalette.SetUp();
				Assert.Equal(unchecked((int)0xFF123456), Palette.GetColor(0).ToArgb());
				// Index 2 came from the Cyvofen file; being empty now shows that SetUp replaced
				// the palette rather than merging into it.
				Assert.Equal(Color.Transparent, Palette.GetColor(2));
			}
			finally
			{
				Trace.Listeners.Remove(listener);
				AppSettingsHelper.NavsuiteStaticDataDirectory = oldDir;
				AppSettingsHelper.Product = oldProduct;
				// Reloading after restoring the globals leaves the shipped palettes for later
				// tests.
				NSPalette.SetUp();
				Directory.Delete(dir, true);
			}
		}
	}
}
