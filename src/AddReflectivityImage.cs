using System;
using System.IO;
using System.Diagnostics;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.ArcMapUI;
using System.Windows.Forms;
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.DataSourcesRaster;

namespace RadarToolsCorrect
{
  public class GeneralButton : ESRI.ArcGIS.Desktop.AddIns.Button
  {
    /// <summary>
    /// The extension is looked up once, when each button instance is created.
    /// </summary>
    protected RadarToolsExtentions mainExt = RadarToolsExtentions.GetExtension();
    protected override void OnUpdate()
    {
      // The button stays disabled whenever the extension reports it is not enabled.
      Enabled = mainExt.isEnabled;
    }
  }

  /// <summary>
  /// Button that lets the user pick a date and adds the matching reflectivity image to the map.
  /// </summary>
  public class AddReflectivityImage : GeneralButton
  {
    private string _ReflectivityImagePath;

    /// <summary>
    /// Add reflectivity image to the layer list.
    /// </summary>
    public AddReflectivityImage()
    {
    }

    public String ReflectivityImagePath
    {
      get { return _ReflectivityImagePath; }
      set { _ReflectivityImagePath = value; }
    }

    protected override void OnClick()
    {
      try
      {
        SelectDate s = new SelectDate(this);
        DialogResult dr = s.ShowDialog();
        // ReflectivityImagePath is read only after the dialog returns OK; the dialog receives this
        // button.
        if (DialogResult.OK == dr) { AddImage(ReflectivityImagePath); }
      }
      catch (Exception ex)
      {
        // Failures are written only to debug output, so the user sees no message from this
        // handler.
        Debug.WriteLine(ex);
      }

    }

    private void AddImage(string png)
    {
      // When the raster cannot be opened this is null, and AddGeoDatasetRasterToMap then adds
      // nothing because null is not an IRasterDataset.
      IGeoDataset pGeoSet = this.OpenRasterFileAsGeoDatset(System.IO.Path.GetDirectoryName(png), System.IO.Path.GetFileName(png));
      IMap pMap = ArcMap.Document.ActiveView.FocusMap;
      this.AddGeoDatasetRasterToMap(pGeoSet, pMap);
      ArcMap.Document.ActiveView.PartialRefresh(esriViewDrawPhase.esriViewAll, null, null);
    }

    public void AddGeoDatasetRasterToMap(IGeoDataset geoDataset, IMap map)
    {
      // Add the given raster to the map

      //assert we have a raster dataset
      if (geoDataset is IRasterDataset)
      {
        //make sure the given map is valid
        if (map != null)
        {
          //need to create a rasterlayer object from the dataset object
          IRasterLayer rLayer = new RasterLayerClass();

          IRasterDataset rDataset = (IRasterDataset)geoDataset;

          //create the raster layer
          rLayer.CreateFromDataset(rDataset);

          //add the raster to the map
          map.AddLayer(rLayer);

        }
      }
    }

    /// <summary>
    /// The raster workspace is the folder in path, and name is the file name inside it.
    /// </summary>
    public IGeoDataset OpenRasterFileAsGeoDatset(string path, string name)
    {
      try
      {
        IWorkspaceFactory wsFactory = new RasterWorkspaceFactoryClass();
        IRasterWorkspace rWs = (IRasterWorkspace)wsFactory.OpenFromFile(path, 0);
        IRasterDataset rDataset = rWs.OpenRasterDataset(name);
        return (IGeoDataset)rDataset;
      }
      catch (Exception ex)
      {
        Debug.WriteLine(ex.Message);
        MessageBox.Show("Cannot open " + name + " as a raster image.");
        // The user has already been shown a message, and callers must handle the null result.
        return null;
      }
    }
  }

}
