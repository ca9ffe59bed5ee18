/*
 * Declares the internal RadarUtilities class, which defines no members.
 */
using Microsoft.VisualBasic;

namespace RadarToolsCorrect
{
  class RadarUtilities
  {
  }
}
