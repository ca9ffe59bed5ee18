// Stands in for ArcMap: shapefile and raster workspaces, read from the files themselves.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.Geodatabase;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Shapefiles.Readers;

namespace ESRI.ArcGIS.Geodatabase
{
  public interface IWorkspace { }

  public interface IWorkspaceFactory { IWorkspace OpenFromFile(string fileName, int hWnd); }

  public interface IFeatureWorkspace { IFeatureClass OpenFeatureClass(string name); }

  public interface IFeatureClass { int FindField(string name); }

  public interface IRow { object get_Value(int index); }

  public interface ICursor { IRow NextRow(); }

  public interface IQueryFilter { }

  public interface ISelectionSet { void Search(IQueryFilter queryFilter, bool recycling, out ICursor cursor); }

  public interface IGeoDataset { }

  public interface IRasterDataset { }

  /// <summary>A workspace of files in one folder, which must exist.</summary>
  public class FolderWorkspace : IWorkspace
  {
    protected readonly string folder;

    public FolderWorkspace(string folder)
    {
      if (!Directory.Exists(folder))
        throw new DirectoryNotFoundException(folder);
      this.folder = folder;
    }
  }

  public class RowClass : IRow
  {
    public readonly object[] Values;

    public RowClass(object[] values) { Values = values; }
    public object get_Value(int index) { return Values[index]; }
  }

  /// <summary>The fields and rows of a shapefile's attribute table.</summary>
  public class FeatureClassClass : IFeatureClass
  {
    public readonly List<string> Fields = new List<string>();
    public readonly List<RowClass> Rows = new List<RowClass>();

    /// <summary>
    /// Only the attribute table is read and the shapes are not loaded, unlike an ArcMap feature
    /// class, which also holds each feature's geometry.
    /// </summary>
    public FeatureClassClass(string shpPath)
    {
      using (ShapefileReader reader = Shapefile.OpenRead(shpPath))
      {
        Fields.AddRange(reader.Fields.Select(field => field.Name));
        while (reader.Read())
          Rows.Add(new RowClass(reader.Fields.Select(field => field.Value).ToArray()));
      }
    }

    public int FindField(string name) { return Fields.FindIndex(field => string.Equals(field, name, StringComparison.OrdinalIgnoreCase)); }
  }

  public class SelectionSetClass : ISelectionSet
  {
    public List<RowClass> Rows = new List<RowClass>();

    /// <summary>
    /// The query filter and the recycling flag are ignored. The cursor yields every selected row,
    /// where ArcObjects applies the filter.
    /// </summary>
    public void Search(IQueryFilter queryFilter, bool recycling, out ICursor cursor) { cursor = new Cursor(Rows); }

    class Cursor : ICursor
    {
      readonly IEnumerator<RowClass> rows;

      public Cursor(List<RowClass> rows) { this.rows = rows.ToList().GetEnumerator(); }
      public IRow NextRow() { return rows.MoveNext() ? rows.Current : null; }
    }
  }

  public class RasterDatasetClass : IRasterDataset, IGeoDataset
  {
    public readonly string FilePath;

    public RasterDatasetClass(string filePath)
    {
      // Only files that System.Drawing can decode open here, whereas ArcMap reads raster formats
      // such as GeoTIFF that it cannot decode.
      using (Stream file = File.OpenRead(filePath))
      using (Image.FromStream(file)) { }
      FilePath = filePath;
    }
  }
}

namespace ESRI.ArcGIS.DataSourcesFile
{
  public class ShapefileWorkspaceFactoryClass : IWorkspaceFactory
  {
    public IWorkspace OpenFromFile(string fileName, int hWnd) { return new ShapefileWorkspace(fileName); }

    class ShapefileWorkspace : FolderWorkspace, IFeatureWorkspace
    {
      public ShapefileWorkspace(string folder) : base(folder) { }

      public IFeatureClass OpenFeatureClass(string name) { return new FeatureClassClass(Path.Combine(folder, name + ".shp")); }
    }
  }
}

namespace ESRI.ArcGIS.DataSourcesRaster
{
  public interface IRasterWorkspace { IRasterDataset OpenRasterDataset(string name); }

  public class RasterWorkspaceFactoryClass : IWorkspaceFactory
  {
    public IWorkspace OpenFromFile(string fileName, int hWnd) { return new RasterWorkspace(fileName); }

    class RasterWorkspace : FolderWorkspace, IRasterWorkspace
    {
      public RasterWorkspace(string folder) : base(folder) { }

      public IRasterDataset OpenRasterDataset(string name) { return new RasterDatasetClass(Path.Combine(folder, name)); }
    }
  }
}
