/*
 * Adds a layer of WSR-88D radar station points to the focused ArcMap map, unless a feature layer
 * with that name already exists. The shapefile comes from a map-data archive that is downloaded
 * into the add-in folder and unpacked there. Both steps happen only when the archive file is not
 * yet present, so later clicks reuse the extracted files. The new layer is labelled from its SITE
 * field and the view zooms to its full extent.
 */
using System;
using System.IO;
using System.Net;
using ESRI.ArcGIS.ArcMapUI;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.DataSourcesFile;
using ICSharpCode.SharpZipLib.Zip;

namespace RadarToolsCorrect
{
  public class AddRadarLayer : ESRI.ArcGIS.Desktop.AddIns.Button
  {
    public AddRadarLayer()
    {
    }

    protected override void OnClick()
    {
      IActiveView pActiveView = ArcMap.Document.ActiveView;
      IMap pMap = pActiveView.FocusMap;

      // Search for the 'Radar Stations' layer and return to user that it already exists
      UID typeId = new UIDClass();
      typeId.Value = "{40A9E885-5533-11D0-98BE-00805F7CED21}"; //IFeatureLayer
      // Passing true also searches inside group layers, so a station layer nested in a group still
      // counts as loaded.
      IEnumLayer layerFeatures = pMap.get_Layers(typeId, true);
      layerFeatures.Reset();
      ILayer lyr = layerFeatures.Next();
      while (lyr != null)
      {
        if (lyr.Name == "WSR-88D Stations")
        {
          MessageBox.Show("WSR-88D Stations already loaded.");
          return;
        }
        lyr = layerFeatures.Next();
      }

      #region DownloadShapefile
      string shapefile_path;
      try
      {
        // Only a WebException is caught here; any other error from downloading or unpacking
        // propagates out of OnClick.
        shapefile_path = DownloadRadarLayer();  // This returns the path to the specific shapefile I want
      }
      catch (WebException)
      {
        MessageBox.Show("Network Error! You could try again later!");
        return;
      }
      IWorkspaceFactory pShpWsF = new ShapefileWorkspaceFactoryClass();
      // A shapefile workspace is a folder, so it is opened on the directory, and the feature class
      // is then opened by the file name without its .shp extension.
      IWorkspace pShpWs = pShpWsF.OpenFromFile(Path.GetDirectoryName(shapefile_path), 0);
      IFeatureWorkspace pFeatWork = pShpWs as IFeatureWorkspace;
      IFeatureClass pFeatClass = pFeatWork.OpenFeatureClass(Path.GetFileNameWithoutExtension(shapefile_path));
      #endregion
      #region IFeatureLayerConversion - Add to the map

      // Create a FeatureLayer instance
      IFeatureLayer pFeatLyr = new FeatureLayerClass();
      pFeatLyr.FeatureClass = pFeatClass;
      pFeatLyr.Name = "WSR-88D Stations";
      pFeatLyr.Visible = true;
      pMap.AddLayer(pFeatLyr);

      IGeoFeatureLayer pGeoFeatureLayer = pFeatLyr as IGeoFeatureLayer;
      pGeoFeatureLayer.DisplayAnnotation = true;
      IAnnotateLayerPropertiesCollection annoProps = pGeoFeatureLayer.AnnotationProperties;
      IAnnotateLayerProperties lyrAnnoProps;
      IElementCollection elementCollection;
      IElementCollection placedElementCollection;
      // Index 0 is the first label class of the new layer; its expression is replaced so each
      // station is labelled with the value of its SITE field.
      annoProps.QueryItem(0, out lyrAnnoProps, out elementCollection, out placedElementCollection);
      ILabelEngineLayerProperties pLabEngineProperties = (ILabelEngineLayerProperties)lyrAnnoProps;
      pLabEngineProperties.Expression = "[SITE]";
      #endregion

      // Refresh the arcmap display
      pActiveView.Extent = pActiveView.FullExtent;
      pActiveView.PartialRefresh(esriViewDrawPhase.esriViewAll, null, null);
    }
    
    #region Link-Up Radar Station Layer
    protected string DownloadRadarLayer()
    {
      // Access the addin's unique properties
      string radarToolsDir = GlobalSettings.radarToolsDir;
      if (!Directory.Exists(radarToolsDir))
        Directory.CreateDirectory(radarToolsDir);

      // Access the wct jar file
      string wctMapPath = radarToolsDir + @"\wctmap.zip";
      // The returned path is fixed and expects the archive to unpack to shapefiles\wsr.shp under
      // the add-in folder.
      string fin_path = radarToolsDir + @"\shapefiles\wsr.shp";

      // Download the jar file if it has not already been downloaded
      if (!File.Exists(wctMapPath))
      {
        // Extraction runs only right after a download; if wctmap.zip already exists, neither step
        // runs and the earlier extracted files are used.
        DownloadWctMap(wctMapPath);
        ExtractWctMap(wctMapPath);
      }

      // Return path to shapefile
      return fin_path;

    }

    void DownloadWctMap(string wctMapPath)
    {
      WebClient wc = new WebClient();
      try
      {
        // The JAR is saved under a .zip name; a JAR uses the ZIP format, so ZipInputStream can
        // read it.
        wc.DownloadFile("http://www1.ncdc.noaa.gov/pub/data/wct/dist/wct-MapData-1.4.jar", wctMapPath);
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex.ToString());
        throw;
      }
    }

    void ExtractWctMap(string wctMapPath)
    {

      // Change workspace
      string currentDir = Directory.GetCurrentDirectory();
      string baseDir = Path.GetDirectoryName(Path.GetFullPath(wctMapPath));
      // The trailing separator matters for the prefix test: with baseDir C:\A\RadarTools the
      // prefix is C:\A\RadarTools\, so a path in C:\A\RadarToolsX fails the match.
      string basePrefix = baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseDir : baseDir + Path.DirectorySeparatorChar;
      // Changes the process-wide working directory; the finally block puts it back even when
      // extraction throws.
      Directory.SetCurrentDirectory(baseDir);

      // Extract the zip
      try
      {
        using (ZipInputStream s = new ZipInputStream(File.OpenRead(wctMapPath)))
        {

          ZipEntry theEntry;
          while ((theEntry = s.GetNextEntry()) != null)
          {
            Console.WriteLine(theEntry.Name);

            // Only extract entries that resolve inside the extraction folder
            string entryPath = Path.GetFullPath(Path.Combine(baseDir, theEntry.Name));
            // An entry whose combined, normalised path lands outside the folder, such as ..\x
            // resolving to C:\A\x, is skipped without writing.
            if (!entryPath.StartsWith(basePrefix, StringComparison.OrdinalIgnoreCase))
            {
              continue;
            }

            string directoryName = Path.GetDirectoryName(theEntry.Name);
            string fileName = Path.GetFileName(theEntry.Name);

            // create directory
            if (directoryName.Length > 0)
            {
              Directory.CreateDirectory(Path.GetDirectoryName(entryPath));
            }

            // Folder entries have an empty file name, so for them only the folder is created.
            if (fileName != String.Empty)
            {
              using (FileStream streamWriter = File.Create(entryPath))
              {

                int size = 2048;
                byte[] data = new byte[2048];
                while (true)
                {
                  // ZipInputStream returns 0 at the end of the current entry, which ends the copy
                  // for this file.
                  size = s.Read(data, 0, data.Length);
                  if (size > 0)
                  {
                    streamWriter.Write(data, 0, size);
                  }
                  else
                  {
                    break;
                  }
                }
              }
            }
          }
        }
      }
      finally
      {
        // Restore WD
        Directory.SetCurrentDirectory(currentDir);
      }
    }
    #endregion

  }
}
