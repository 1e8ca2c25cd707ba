/*
 * Declares the palette brightness choices, from None through Bright, and fixed integer offsets for
 * named palette areas; the file holds enums only.
 */
using Torrimex.Navsuite.Common;
using Torrimex.Toolkit.LanguageTranslation;
using System.Reflection;

namespace Torrimex.Navsuite.SharedUI
{
  [Obfuscation(Feature = "renaming")]
  public enum PaletteEnum
  {
    None,
    Dim,
    Normal,
    Bright,
  }

  [Obfuscation(Feature = "renaming")]
  public enum PaletteAreaOffset
  {
    Radar = 0,
    PPI = 50,

    Yellow_Soft = 250,
    Yellow_Hard = 350,
    Green = 450,
    White = 550,
    Color_Soft = 600,
    Color_Hard = 700,
    Highway = 800,
  }
}
