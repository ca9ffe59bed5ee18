using System;

namespace RadarToolsCorrect
{
  public static partial class GlobalSettings
  {
    public static String downloadsDir = radarToolsDir + @"\downloads";

  }
}
