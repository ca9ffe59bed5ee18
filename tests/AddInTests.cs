using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using ESRI.ArcGIS;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Desktop.AddIns;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RadarToolsCorrect.Tests
{
    /// <summary>The add-in, loaded once through the stand-in ArcMap as its Main loads it.</summary>
    public class ArcMapFixture : IDisposable
    {
        public readonly Host Host;
        /// <summary>
        /// A random folder name under the temp path, so the add-in's files under APPDATA start from
        /// nothing on each run.
        /// </summary>
        public readonly string AppData = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public ArcMapFixture()
        {
            // Set before Load, so anything the add-in resolves from APPDATA, at load or later,
            // lands in this folder. The tests look there under RadarTools.
            Environment.SetEnvironmentVariable("APPDATA", AppData);
            Host host = null;
            // Load runs inside User.Do so that a message box opened while the add-in starts is
            // answered with OK instead of blocking.
            User.Do(() => host = Host.Load(AppDomain.CurrentDomain.BaseDirectory));
            Host = host;
        }

        /// <summary>
        /// Shuts down every extension and then the startup object, as the host does when its input
        /// ends.
        /// </summary>
        public void Dispose() { Host.Close(); }
    }

    /// <summary>Does what a user does: runs an action and answers each dialog that it opens.</summary>
    public static class User
    {
        /// <summary>Returns what the user saw: the text of each message box (closed with OK) and each line printed.</summary>
        public static List<string> Do(Action action, Action<Form> answer = null)
        {
            List<string> seen = new List<string>();
            // A dialog stays in OpenForms across many ticks, so this set makes sure each form is
            // handled only once.
            HashSet<Form> answered = new HashSet<Form>();
            // A Windows Forms timer ticks on this thread's message loop, so it runs only while the
            // action pumps messages, as a modal dialog does. It checks every 100 ms.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // HashSet.Add returns false for a form already handled, so the filter both skips
                // such forms and records new ones. ToList takes a snapshot, because closing a form
                // changes OpenForms.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && answered.Add(f)).ToList())
                {
                    // A form with a non-public instance field named msgbox_text is treated as a
                    // message box. Every other form goes to the test's answer.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text == null)
                        // outside the tick, so that the timer answers the dialogs it opens; a dialog that the answer
                        // leaves open when it fails is closed, so that the test fails instead of waiting
                        form.BeginInvoke((Action)(() => { try { answer(form); } finally { form.Close(); } }));
                    else
                    {
                        seen.Add((string)text.GetValue(form));
                        // The shown text is recorded, then the first button among the form's
                        // direct child controls is clicked to close it.
                        Controls(form).OfType<System.Windows.Forms.Button>().First().PerformClick();
                    }
                }
            };
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // Console output is captured, so lines the host prints, such as "Hello World is
            // disabled.", count among what was seen.
            Console.SetOut(output);
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposing the timer stops it, so no tick can answer a dialog after the action
                // has returned or thrown.
                timer.Dispose();
                Console.SetOut(console);
                foreach (Form form in answered)
                    form.Dispose(); // here, not in a finalizer, where disposing an owned message box fails
            }
            // Each printed line is split on newline and trimmed. This drops a carriage return and
            // the two-space indent that PrintLayers adds, so "  WSR-88D Stations: ..." is matched
            // as "WSR-88D Stations: ...".
            seen.AddRange(output.ToString().Split('\n').Select(line => line.Trim()));
            return seen;
        }

        /// <summary>
        /// Returns only direct children: controls nested inside panels or group boxes are not
        /// found.
        /// </summary>
        public static IEnumerable<Control> Controls(Control parent)
        {
            return parent.Controls.Cast<Control>();
        }

        /// <summary>Runs the action while the network is down: every download is refused.</summary>
        public static T Offline<T>(Func<T> action)
        {
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            // Requests that use the default proxy are sent to port 1 on the loopback address, so
            // they fail to connect. The earlier proxy comes back even if the action throws.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
            try
            {
                return action();
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
            }
        }
    }

    public class AddInTests : IClassFixture<ArcMapFixture>
    {
        readonly ArcMapFixture arcMap;

        public AddInTests(ArcMapFixture arcMap)
        {
            this.arcMap = arcMap;
            // xUnit builds a new instance of this class for each test while the one host is
            // shared, so layers left by an earlier test are removed here.
            arcMap.Host.Application.Map.Layers.Clear();
        }

        List<string> Click(string caption, Action<Form> answer = null)
        {
            // The caption goes to Host.Run as an input line, so it may also be a button id or a
            // select command.
            return User.Do(() => arcMap.Host.Run(caption), answer);
        }

        [Fact]
        public void ExtensionEnablesButtonsOnceEnabled()
        {
            Extension extension = RadarToolsExtentions.GetExtension();
            // After the extension is disabled, the button reports itself disabled at the update
            // that comes before its click. Enabling the extension again lifts that.
            User.Do(() => extension.SetState(ExtensionState.Disabled));
            Assert.Contains("Get Selected Radar is disabled.", Click("Get Selected Radar"));

            User.Do(() => extension.SetState(ExtensionState.Enabled));
            Assert.DoesNotContain("Get Selected Radar is disabled.", Click("Get Selected Radar"));
        }

        [Fact]
        public void InstallWctEnablesHelloWorld()
        {
            // Before the toolkit is installed, Hello World is disabled.
            Assert.Contains("Hello World is disabled.", Click("Hello World"));

            // an install interrupted after the download left the archive but no toolkit
            File.WriteAllText(Path.Combine(arcMap.AppData, "RadarTools", "wct-3.7.3-win32.zip"), "");
            // The predicate form of Contains passes when any seen line starts with this text,
            // since the message box may say more after it.
            Assert.Contains(Click("Install WCT"), seen => seen.StartsWith("Install Weather Climate Toolkit takes several minutes."));
            // After the install, the toolkit's jar lies in a wct-3.7.3 folder under
            // AppData/RadarTools.
            Assert.True(File.Exists(Path.Combine(arcMap.AppData, "RadarTools", "wct-3.7.3", "dist", "wct-3.7.3.jar")));
            // Hello World prints a line that ends with the path of the add-in's assembly.
            Assert.Contains("It is working! PWD=" + typeof(HelloWorld).Assembly.Location, Click("Hello World"));

            // A second install finds the toolkit and shows only this message.
            Assert.Contains("Weather Climate Toolkit already installed.", Click("Install WCT"));
        }

        [Fact]
        public void AddRadarLayerAddsTheLabelledStationsOnce()
        {
            // wctmap.zip is removed if an earlier test left it, so the add-in must download it,
            // and User.Offline makes that download fail.
            File.Delete(Path.Combine(arcMap.AppData, "RadarTools", "wctmap.zip"));
            Assert.Contains("Network Error! You could try again later!", User.Offline(() => Click("Add Radar Layer")));

            // Online, the served shapefile's five stations load as one layer, labelled by the
            // expression [SITE], with none selected.
            Assert.Contains("WSR-88D Stations: 5 features, 0 selected, label [SITE]", Click("Add Radar Layer"));

            // A second click adds nothing, so the map still holds exactly one layer.
            Assert.Contains("WSR-88D Stations already loaded.", Click("Add Radar Layer"));
            Assert.Single(arcMap.Host.Application.Map.Layers);
        }

        [Fact]
        public void AddReflectivityImageAddsTheImageOfTheChosenTime()
        {
            // The answer runs on the dialog's own message loop, so each Load click happens while
            // the dialog is open. A message box it raises is answered by the same timer.
            List<string> seen = Click("Add Reflectivity Image", form =>
            {
                // no image is archived for 00:05: the user is told, and picks another time
                User.Controls(form).OfType<DateTimePicker>().Single().Value = new DateTime(2004, 8, 13, 0, 5, 0);
                // No image is archived for 00:05, so this Load shows a message box. The timer
                // closes it with OK and records its text.
                User.Controls(form).OfType<System.Windows.Forms.Button>().Single(button => button.Text == "Load").PerformClick();
                User.Controls(form).OfType<DateTimePicker>().Single().Value = new DateTime(2004, 8, 13, 0, 0, 0);
                User.Controls(form).OfType<System.Windows.Forms.Button>().Single(button => button.Text == "Load").PerformClick();
            });
            Assert.Contains("No image could be downloaded for this time! Pick another time, or try again later.", seen);

            // Files are named n0r_ followed by the time as yyyyMMddHHmm: 2004-08-13 00:00 gives
            // n0r_200408130000, with a .png image and a .wld world file side by side.
            string image = Path.Combine(arcMap.AppData, "RadarTools", "Images", "n0r_200408130000");
            Assert.True(File.Exists(image + ".wld"));
            RasterLayerClass layer = Assert.IsType<RasterLayerClass>(Assert.Single(arcMap.Host.Application.Map.Layers));
            // GetFullPath makes the layer's path absolute before the comparison.
            Assert.Equal(image + ".png", Path.GetFullPath(layer.FilePath));
        }

        [Fact]
        public void GetSelectedRadarListsTheSelectedStations()
        {
            // With no stations layer on the map, the button shows this message instead of the
            // dialog.
            Assert.Contains("Cannot find a valid radar layer", Click("Get Selected Radar"));
            Click("Add Radar Layer");
            // Selects two stations by their SITE values, as a user selecting on the map would.
            Click("select \"WSR-88D Stations\" SITE KTLH KAMX");

            string[] sites = null;
            string time = null;
            Click("Get Selected Radar", form =>
            {
                // The list and the label are read while the dialog is open, and then its only
                // button closes it.
                sites = User.Controls(form).OfType<ListBox>().Single().Items.Cast<string>().ToArray();
                time = User.Controls(form).OfType<Label>().Single().Text;
                User.Controls(form).OfType<System.Windows.Forms.Button>().Single().PerformClick();
            });
            // Each line is the site code, two spaces, then latitude and longitude with up to four
            // decimals.
            Assert.Equal(new[] { "KTLH  30.3975, -84.3289", "KAMX  25.6111, -80.4128" }, sites);
            // The label holds the time in the form yyyy-MM-dd HH:mm.
            Assert.Equal("2004-08-13 00:00", time);
        }
    }
}
