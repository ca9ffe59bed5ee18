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
  /// This extention checks that the Warning Coordination Toolkit has been installed.
  /// Installation is needed by the rest of the scripts targeted WCT inputs.
  /// </summary>
  public class RadarToolsExtentions : ESRI.ArcGIS.Desktop.AddIns.Extension
  {
    public RadarToolsExtentions()
    {
      InstallWct2 wctInstall = new InstallWct2();
      if (wctInstall.isWctInstalled() == true)
      {
        isWctInstalled = true;
      }

    }

    private static RadarToolsExtentions m_extension = null;

    public static RadarToolsExtentions GetExtension()
    {
      if (m_extension == null)
        try
        {
          IExtension extension = ArcMap.Application.FindExtensionByName("RadarToolsCorrect_RadarToolsExtentions");

          m_extension = extension as RadarToolsExtentions;
        }
        catch (Exception e)
        {
          System.Diagnostics.Debug.WriteLine(e);
        }

      return m_extension;
    }

    private Boolean _isWctInstalled;
    public Boolean isWctInstalled
    {
      get { return _isWctInstalled; }
      set { _isWctInstalled = value; }
    }

    protected override void OnStartup()
    {
    }

    /// <summary>
    /// Overriding the extension 'OnUpdate' event was unstable, 
    /// and was added in a button override because it was stable there
    /// </summary>
    public Boolean isEnabled
    {
      get
      {
        InstallWct2 wctInstall = new InstallWct2();
        if (wctInstall.isWctInstalled() == false)
        {

        }
        else
        {
          return true;
        }
        return false;
      }
    }

  }


}
