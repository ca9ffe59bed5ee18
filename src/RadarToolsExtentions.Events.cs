/*
 * Manages the extension's lifecycle. The constructor stores the instance in a static field and
 * assumes the toolkit is installed. OnStartup clears that flag when the radar tools directory or
 * the toolkit install directory is missing, and creates the former. GetExtension returns the
 * stored instance, asking ArcMap to load the extension first if none has been constructed yet.
 * Startup and each state change show the state in a message box.
 */
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS;
using System.IO;
using System.Windows.Forms;

namespace RadarToolsCorrect
{
    public partial class RadarToolsExtentions : Extension
    {
        #region OVERRIDABLE CLASS EVENTS
        private static RadarToolsExtentions s_extension = null;
        private bool _isWctInstalled;

        /// <summary>
        /// Overriding the extension 'OnUpdate' event was unstable, 
        /// and was added in a button override because it was stable there
        /// </summary>
        public bool isEnabled
        {
            get { return this.State == ExtensionState.Enabled; }
        }
        public bool isWctInstalled
        {
            get { return _isWctInstalled; }
            set { _isWctInstalled = value; }
        }
        
        public RadarToolsExtentions()
        {
            s_extension = this;
            isWctInstalled = true;
        }

        public static RadarToolsExtentions GetExtension()
        {
            if (s_extension == null)
            {
                ESRI.ArcGIS.esriSystem.UID id = new ESRI.ArcGIS.esriSystem.UIDClass();
                id.Value = ThisAddIn.IDs.RadarToolsExtentions;
                // The return value is not used: loading the extension runs the constructor, which
                // fills s_extension. If loading does not happen, null is returned.
                ArcMap.Application.FindExtensionByCLSID(id);
            }
            return s_extension;
        }

        protected override void OnStartup()
        {
            if (!Directory.Exists(GlobalSettings.radarToolsDir)) {
                Directory.CreateDirectory(GlobalSettings.radarToolsDir);
                this.isWctInstalled = false;
            }
            if (!Directory.Exists(GlobalSettings.wctInstallDir)) {
                this.isWctInstalled = false;
            }
            MessageBox.Show(this.State.ToString());
        }

        protected override bool OnSetState(ExtensionState state)
        {
            MessageBox.Show(state.ToString());
            return base.OnSetState(state);
        }

        protected override void OnShutdown()
        {
        }
        #endregion
    }
}
