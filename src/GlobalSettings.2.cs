using System;

namespace RadarToolsCorrect
{
    public static partial class GlobalSettings
    {
        public static string appDataDir = Environment.GetEnvironmentVariable("APPDATA");
        public static string radarToolsDir = appDataDir + "\\RadarTools";
        public static string wctInstallDir = radarToolsDir + "\\wct-3.7.3";
    }
}
