// Stands in for ArcMap: the host program. It loads the add-in from its output folder as ArcMap does, then takes
// one line of input at a time: a button's caption or id clicks it; select "LAYER" FIELD VALUE... selects features.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.Geodatabase;

namespace ESRI.ArcGIS
{
  public class Host
  {
    public class Command
    {
      public string Id, Caption;
      public Button Button;
    }

    public readonly MxApplication Application = new MxApplication();
    public readonly List<Command> Commands = new List<Command>();
    AddInEntryPoint startup;

    [STAThread]
    static void Main(string[] args)
    {
      Host host = Load(args[0]);
      foreach (Command command in host.Commands)
        Console.WriteLine("Button: {0} ({1})", command.Caption, command.Id);
      string line;
      while ((line = Console.ReadLine()) != null)
        host.Run(line);
      host.Close();
    }

    /// <summary>Reads the add-in's manifest, starts it, enables its extensions and creates its buttons.</summary>
    public static Host Load(string addInFolder)
    {
      Host host = new Host();
      XElement config = XElement.Load(Path.Combine(addInFolder, "Config.esriaddinx"));
      XNamespace ns = config.Name.Namespace;
      XElement addIn = config.Element(ns + "AddIn");
      Assembly assembly = Assembly.LoadFrom(Path.Combine(addInFolder, (string)addIn.Attribute("library")));
      Func<XElement, object> create = element =>
        Activator.CreateInstance(assembly.GetType(addIn.Attribute("namespace").Value + "." + element.Attribute("class").Value));

      host.startup = (AddInEntryPoint)Activator.CreateInstance(assembly.GetTypes().First(type => type.IsDefined(typeof(StartupObjectAttribute), false)));
      host.startup.Start(host.Application);
      foreach (XElement element in addIn.Descendants(ns + "Extension"))
      {
        Extension extension = (Extension)create(element);
        host.Application.Extensions[element.Attribute("id").Value] = extension;
        extension.Startup();
        // Every extension is enabled as soon as it is loaded. ArcMap lets the user turn extensions
        // on and off.
        extension.SetState(ExtensionState.Enabled);
      }
      foreach (XElement element in addIn.Descendants(ns + "Button"))
        host.Commands.Add(new Command { Id = element.Attribute("id").Value, Caption = element.Attribute("caption").Value, Button = (Button)create(element) });
      return host;
    }

    public void Run(string line)
    {
      line = line.Trim();
      Match select = Regex.Match(line, "^select \"(.+)\" (\\S+) (.+)$");
      Command command = Commands.Find(c => c.Caption == line || c.Id == line);
      if (select.Success)
        Select(select.Groups[1].Value, select.Groups[2].Value, select.Groups[3].Value.Split(' '));
      else if (command != null)
        Click(command);
      else
        Console.WriteLine("No button or command: " + line);
      PrintLayers();
    }

    void Click(Command command)
    {
      // Update runs only just before a click, so Enabled is refreshed only then. ArcMap calls a
      // button's OnUpdate on its own schedule, whether or not the button is clicked.
      command.Button.Update();
      if (!command.Button.Enabled)
      {
        Console.WriteLine(command.Caption + " is disabled.");
        return;
      }
      try
      {
        command.Button.Click();
      }
      catch (Exception e)
      {
        Console.WriteLine(command.Caption + " failed: " + e);
      }
    }

    /// <summary>Selects the layer's features whose field holds one of the values, as a user selecting on the map.</summary>
    void Select(string layerName, string field, string[] values)
    {
      FeatureLayerClass layer = Application.Map.Layers.OfType<FeatureLayerClass>().FirstOrDefault(l => l.Name == layerName);
      if (layer == null)
      {
        Console.WriteLine("No feature layer named " + layerName);
        return;
      }
      FeatureClassClass featureClass = (FeatureClassClass)layer.FeatureClass;
      int index = featureClass.FindField(field);
      ((SelectionSetClass)layer.SelectionSet).Rows = featureClass.Rows
        .Where(row => index >= 0 && values.Contains(Convert.ToString(row.get_Value(index), CultureInfo.InvariantCulture).Trim())).ToList();
    }

    void PrintLayers()
    {
      Console.WriteLine("Layers:");
      foreach (ILayer layer in Application.Map.Layers)
      {
        FeatureLayerClass features = layer as FeatureLayerClass;
        RasterLayerClass raster = layer as RasterLayerClass;
        if (features != null)
          Console.WriteLine("  {0}: {1} features, {2} selected, label {3}", layer.Name, ((FeatureClassClass)features.FeatureClass).Rows.Count,
            ((SelectionSetClass)features.SelectionSet).Rows.Count, ((LabelEngineLayerPropertiesClass)((AnnotateLayerPropertiesCollectionClass)features.AnnotationProperties).Items[0]).Expression);
        else if (raster != null)
          Console.WriteLine("  {0}: raster {1}", layer.Name, raster.FilePath);
      }
    }

    public void Close()
    {
      foreach (Extension extension in Application.Extensions.Values)
        extension.Shutdown();
      startup.Stop();
    }
  }
}
