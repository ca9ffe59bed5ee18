using System;

namespace RadarToolsCorrect
{
  public class GlobalSettings
  {
    public static String appDataDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
    public static String radarToolsDir = appDataDir + @"\RadarTools";
    public static String downloadsDir = radarToolsDir + @"\downloads";

  }
}
