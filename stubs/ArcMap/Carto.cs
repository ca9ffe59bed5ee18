// Stands in for ArcMap: the map, its layers and their labels. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Carto
{
  public enum esriViewDrawPhase { esriViewAll }

  public interface ILayer
  {
    string Name { get; set; }
    bool Visible { get; set; }
  }

  [Guid("40A9E885-5533-11D0-98BE-00805F7CED21")]
  public interface IFeatureLayer : ILayer { IFeatureClass FeatureClass { get; set; } }

  public interface IGeoFeatureLayer : IFeatureLayer
  {
    bool DisplayAnnotation { get; set; }
    IAnnotateLayerPropertiesCollection AnnotationProperties { get; }
  }

  public interface IFeatureSelection { ISelectionSet SelectionSet { get; } }

  public interface IRasterLayer : ILayer { void CreateFromDataset(IRasterDataset rasterDataset); }

  public interface IElementCollection { }

  public interface IAnnotateLayerProperties { }

  public interface ILabelEngineLayerProperties { string Expression { get; set; } }

  public interface IAnnotateLayerPropertiesCollection
  {
    void QueryItem(int index, out IAnnotateLayerProperties properties, out IElementCollection placedElements, out IElementCollection unplacedElements);
  }

  public interface IEnumLayer
  {
    void Reset();
    ILayer Next();
  }

  public interface IMap
  {
    IEnumLayer get_Layers(UID uid, bool recursive);
    void AddLayer(ILayer layer);
  }

  public interface IActiveView
  {
    IMap FocusMap { get; }
    IEnvelope Extent { get; set; }
    IEnvelope FullExtent { get; }
    void PartialRefresh(esriViewDrawPhase phase, object data, IEnvelope envelope);
  }

  /// <summary>A map that keeps its layers in order; as its own active view it draws nothing.</summary>
  public class MapClass : IMap, IActiveView
  {
    public readonly List<ILayer> Layers = new List<ILayer>();

    public IMap FocusMap { get { return this; } }
    public IEnvelope Extent { get; set; }
    /// <summary>
    /// This stub always gives null, where ArcMap gives the envelope that holds all of the map's
    /// data.
    /// </summary>
    public IEnvelope FullExtent { get { return null; } }
    /// <summary>
    /// This stub draws nothing and ignores every argument, where ArcMap redraws the given phase of
    /// the view.
    /// </summary>
    public void PartialRefresh(esriViewDrawPhase phase, object data, IEnvelope envelope) { }

    public void AddLayer(ILayer layer) { Layers.Add(layer); }

    /// <summary>The layers that implement the interface the UID names, or all of them.</summary>
    public IEnumLayer get_Layers(UID uid, bool recursive)
    {
      // A null uid matches every layer. recursive is ignored: only layers added straight to the
      // map are searched, where ArcMap, when it is true, also looks inside group layers.
      return new EnumLayer(Layers.Where(layer => uid == null
        || layer.GetType().GetInterfaces().Any(type => type.GUID == new Guid(uid.Value))).ToList());
    }

    class EnumLayer : IEnumLayer
    {
      readonly List<ILayer> layers;
      int next;

      public EnumLayer(List<ILayer> layers) { this.layers = layers; }
      public void Reset() { next = 0; }
      public ILayer Next() { return next < layers.Count ? layers[next++] : null; }
    }
  }

  public class LabelEngineLayerPropertiesClass : IAnnotateLayerProperties, ILabelEngineLayerProperties
  {
    public string Expression { get; set; }
  }

  public class AnnotateLayerPropertiesCollectionClass : IAnnotateLayerPropertiesCollection
  {
    public readonly List<IAnnotateLayerProperties> Items = new List<IAnnotateLayerProperties> { new LabelEngineLayerPropertiesClass() };

    public void QueryItem(int index, out IAnnotateLayerProperties properties, out IElementCollection placedElements, out IElementCollection unplacedElements)
    {
      properties = Items[index];
      placedElements = unplacedElements = null;
    }
  }

  public class FeatureLayerClass : IGeoFeatureLayer, IFeatureSelection
  {
    public string Name { get; set; }
    public bool Visible { get; set; }
    public IFeatureClass FeatureClass { get; set; }
    public bool DisplayAnnotation { get; set; }
    public IAnnotateLayerPropertiesCollection AnnotationProperties { get; } = new AnnotateLayerPropertiesCollectionClass();
    public ISelectionSet SelectionSet { get; } = new SelectionSetClass();
  }

  public class RasterLayerClass : IRasterLayer
  {
    public string Name { get; set; }
    public bool Visible { get; set; } = true;
    public string FilePath { get; private set; }

    public void CreateFromDataset(IRasterDataset rasterDataset)
    {
      FilePath = ((RasterDatasetClass)rasterDataset).FilePath;
      Name = System.IO.Path.GetFileName(FilePath);
    }
  }
}
