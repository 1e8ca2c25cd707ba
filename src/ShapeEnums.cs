/*
 * Declares a shape-index delegate and the color keys used to fetch shared pens and brushes;
 * several keys are aliases sharing another key's value.
 */
using Torrimex.Navsuite.Geo;
using Torrimex.Navsuite.UICanvas;
using System.Reflection;

namespace Torrimex.Navsuite.SharedUI
{
  public delegate int ShapeIndex();

  [Obfuscation(Feature = "renaming")]
  public enum ShapesColorEnum
  {
    Starboard, 
    Port, 
    CompassDefault, 
    BoatFill, 
    StarboardLight, 
    PortLight, 
    CompassHeading = BoatFill, 
    BoatPen = StarboardLight, 
    BoatThickPen = PortLight, 
    /// <summary>
    /// Counting resumes after BoatThickPen, which equals PortLight (5), so this member is 6.
    /// </summary>
    CompassLineTN, 
    CompassLineEWS, 
    StarboardDash, 
    PortDash, 
    ZeroCourseDash,
  }
}
