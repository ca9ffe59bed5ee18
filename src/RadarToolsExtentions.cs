using System;
using System.Diagnostics;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.Carto;

namespace RadarToolsCorrect
{
  /// <summary>
  /// This extention checks that the Weather and Climate Toolkit has been installed.
  /// Installation is needed by the rest of the scripts targeted WCT inputs.
  /// </summary>
  public partial class RadarToolsExtentions : ESRI.ArcGIS.Desktop.AddIns.Extension
  {
  }


}
