using System.Diagnostics;

namespace RadarToolsCorrect
{
  class UnitConverter
  {
    public double ConvertKM2MI(double km)
    {
      Debug.WriteLine("ConvertKM2MI");
      double miles = km / 1.609344; 
      return miles;      
    }

  }
}
