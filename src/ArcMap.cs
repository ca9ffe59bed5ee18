using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;

namespace RadarToolsCorrect
{
  /// <summary>
  /// Helper class for accessing the ArcMap Application object
  /// </summary>
  static class ArcMap
  {
    private static IApplication s_app = null;
    private static IDocumentEvents_Event s_docEvent;

    /// <summary>
    /// Get the IApplication reference from the current add-in element's hook object
    /// </summary>
    public static IApplication Application
    {
      // The hook is cached on the first non-null lookup; a null result is looked up again on the
      // next call.
      get
      {
        //set the hook if not set already.
        if (s_app == null)
          s_app = Internal.AddInStartupObject.GetHook<IMxApplication>() as IApplication;

        return s_app;
      }
    }

    /// <summary>
    /// Get the IMxDocument reference from the current add-in element's hook object
    /// </summary>
    public static IMxDocument Document
    {
      get
      {
        // Document is null whenever no application hook is available.
        if (Application != null)
          return Application.Document as IMxDocument;
        return null;
      }
    }

    /// <summary>
    /// Get the IMxApplication reference from the current add-in element's hook object
    /// </summary>
    public static IMxApplication ThisApplication
    {
      get { return Application as IMxApplication; }
    }

    public static IDockableWindowManager DockableWindowManager
    {
      get { return Application as IDockableWindowManager; }
    }

    // Application events
    public static IDocumentEvents_Event Events
    {
      // This is re-read on every call, so it follows the current document.
      get
      {
        // settype our document events
        s_docEvent = Document as IDocumentEvents_Event;

        return s_docEvent;
      }
    }

  }
}
