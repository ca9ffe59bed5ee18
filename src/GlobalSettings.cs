/*
 * Builds the add-in's folder paths once from the APPDATA environment variable; each path extends
 * the one before it.
 */
using System;

namespace RadarToolsCorrect
{
  public static class GlobalSettings
  {
    public static string appDataDir = Environment.GetEnvironmentVariable("APPDATA");
    public static string radarToolsDir = appDataDir + "\\RadarTools";
    public static string wctInstallDir = radarToolsDir + "\\wct-3.7.3";
    public static String downloadsDir = radarToolsDir + @"\downloads";

  }
}
