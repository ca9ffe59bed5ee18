// Stands in for ArcMap: the add-in framework and the application types that RadarToolsCorrect calls.
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;

namespace ESRI.ArcGIS.esriSystem
{
  public interface UID { string Value { get; set; } }

  public class UIDClass : UID { public string Value { get; set; } }
}

namespace ESRI.ArcGIS.Geometry
{
  public interface IEnvelope { }
}

namespace ESRI.ArcGIS.Framework
{
  public interface IExtension { }

  public interface IDocument { }

  public interface IDockableWindowManager { }

  public interface IApplication
  {
    IDocument Document { get; }
    IExtension FindExtensionByCLSID(UID extensionCLSID);
  }
}

namespace ESRI.ArcGIS.ArcMapUI
{
  public interface IMxApplication { }

  public interface IDocumentEvents_Event { }

  public interface IMxDocument : IDocument { IActiveView ActiveView { get; } }

  /// <summary>The application with its one map document, as ArcMap hands it to an add-in.</summary>
  public class MxApplication : IApplication, IMxApplication, IMxDocument
  {
    public readonly MapClass Map = new MapClass();
    public readonly Dictionary<string, IExtension> Extensions = new Dictionary<string, IExtension>();

    /// <summary>
    /// The document is the application object itself, so casting it to IMxDocument reaches the map.
    /// In ArcMap the document is a separate object from the application.
    /// </summary>
    public IDocument Document { get { return this; } }
    public IActiveView ActiveView { get { return Map; } }

    public IExtension FindExtensionByCLSID(UID extensionCLSID)
    {
      IExtension extension;
      Extensions.TryGetValue(extensionCLSID.Value, out extension);
      return extension;
    }
  }
}

namespace ESRI.ArcGIS.Desktop.AddIns
{
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class StartupObjectAttribute : Attribute { }

  public abstract class AddInEntryPoint
  {
    protected abstract bool Initialize(object hook);
    protected abstract void Shutdown();

    internal bool Start(object hook) { return Initialize(hook); }
    internal void Stop() { Shutdown(); }
  }

  public abstract class Button
  {
    public bool Enabled { get; set; } = true;

    protected virtual void OnClick() { }
    protected virtual void OnUpdate() { }

    internal void Click() { OnClick(); }
    internal void Update() { OnUpdate(); }
  }

  public enum ExtensionState { Disabled, Enabled, Unavailable }

  public abstract class Extension : IExtension
  {
    public ExtensionState State { get; private set; }

    protected virtual void OnStartup() { }
    protected virtual void OnShutdown() { }

    protected virtual bool OnSetState(ExtensionState state)
    {
      State = state;
      return true;
    }

    internal void Startup() { OnStartup(); }
    internal void Shutdown() { OnShutdown(); }
    public void SetState(ExtensionState state) { OnSetState(state); }
  }
}
