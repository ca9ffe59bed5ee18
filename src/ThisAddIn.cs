/*
 * Exposes the add-in's fixed descriptive strings and the identifier strings of its buttons and
 * extension as static read-only properties. ToUID turns any such string into a UID object by
 * setting its Value, the same form that AddRadarLayer's OnClick builds by hand to filter layers by
 * type.
 */
using System;
using ESRI.ArcGIS.esriSystem;

namespace RadarToolsCorrect
{
  /// <summary>
  /// Extentions to easily access ESRI string constants
  /// </summary>
  static class ThisAddIn
  {
    internal static string Name
    {
      get { return "RadarToolsCorrect"; }
    }

    internal static string AddInID
    {
      get { return "{eb6f2366-0c18-4af3-add0-9dfe48a3b00f}"; }
    }

    internal static string Company
    {
      get { return "QualaDex"; }
    }

    internal static string Version
    {
      get { return "1.0"; }
    }

    internal static string Description
    {
      get { return "Tools to work with NEXRAD"; }
    }

    internal static string Author
    {
      get { return "jdoe"; }
    }

    internal static string Date
    {
      get { return "6/23/2014"; }
    }

    /// <summary>
    /// Declared as an extension method, so it can be called as ThisAddIn.IDs.AddRadarLayer.ToUID();
    /// each call creates a new UID.
    /// </summary>
    internal static UID ToUID(this string id)
    {
      UID uid = new UIDClass();
      uid.Value = id;
      return uid;
    }

    /// <summary>
    /// Easily access unique IDs for this add-in
    /// </summary>
    internal class IDs
    {
      internal static string HelloWorld { get { return "UF_Geography_RadarTools_HelloWorld"; } }

      internal static string AddRadarLayer
      {
        get { return "UF_Geography_RadarTools_AddRadarLayer"; }
      }
      internal static string AddReflectivityImage
      {
        get { return "UF_Geography_RadarToolsCorrect_AddReflectivityImage"; }
      }
      internal static string GetSelectedRadar
      {
        get { return "UF_Geography_RadarToolsCorrect_GetSelectedRadar"; }
      }
      internal static string InstallWct2
      {
        get { return "UF_Geography_RadarToolsCorrect_InstallWct2"; }
      }
      internal static string RadarToolsExtentions
      {
        get { return "UF_Geography_RadarToolsCorrect_RadarToolsExtentions"; }
      }
      
    }
  }
}
