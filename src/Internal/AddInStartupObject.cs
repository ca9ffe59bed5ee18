/*
 * Keeps one process-wide host manager and the hook objects ArcGIS passes at initialization, so
 * static helpers can fetch the hosting application by interface type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel;

namespace RadarToolsCorrect.Internal
{
  [DebuggerNonUserCode]
  [ESRI.ArcGIS.Desktop.AddIns.StartupObject]
  public sealed class AddInStartupObject : ESRI.ArcGIS.Desktop.AddIns.AddInEntryPoint
  {
    private static AddInStartupObject _sAddInHostManager;
    private List<object> m_addinHooks = null;

    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerNonUserCode]
    protected override bool Initialize(object hook)
    {
      // Only the first instance becomes the manager and returns true; later calls only add a new,
      // distinct hook to the first instance's list.
      bool initialized = (_sAddInHostManager == null);
      if (initialized)
      {
        _sAddInHostManager = this;
        m_addinHooks = new List<object>();
        m_addinHooks.Add(hook);
      }
      else if (!_sAddInHostManager.m_addinHooks.Contains(hook))
        _sAddInHostManager.m_addinHooks.Add(hook);

      return initialized;
    }

    [DebuggerNonUserCode]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void Shutdown()
    {
      _sAddInHostManager = null;
      m_addinHooks = null;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [DebuggerNonUserCode]
    internal static T GetHook<T>() where T : class
    {
      // Returns the first stored hook implementing T, or null before initialization or after
      // Shutdown clears the manager.
      if (_sAddInHostManager != null)
        foreach (object hook in _sAddInHostManager.m_addinHooks)
          if (hook is T)
            return hook as T;

      return null;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public AddInStartupObject()
    {
    }

    public static AddInStartupObject GetThis()
    {
      return _sAddInHostManager;
    }


  }
}
