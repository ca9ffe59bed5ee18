/*
 * Converts kilometres to miles by dividing by 1.609344; for example, 10 km gives about 6.214 mi.
 */
using System.Diagnostics;

namespace RadarToolsCorrect
{
  class UnitConverter
  {
    public double ConvertKM2MI(double km)
    {
      Debug.WriteLine("ConvertKM2MI");
      return km / 1.609344;
    }

  }
}
