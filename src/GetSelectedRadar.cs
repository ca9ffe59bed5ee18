/*
 * When clicked, finds the layer named "WSR-88D Stations" in the focus map and reads the SITE, LAT
 * and LON attributes of each selected feature into a dictionary keyed by site ID. It then opens a
 * BrowseRadar dialog with those sites and SelectDate.lastSelection. The dictionary is cleared at
 * the start of each click, so each dialog sees only the current selection. A missing layer, or one
 * that is not a feature layer, ends the click with a message box before any rows are read.
 */
using System.Collections.Generic;
using ESRI.ArcGIS;

namespace RadarToolsCorrect
{
    public class GetSelectedRadar:GeneralButton{
        #region Variables
        //a dictionary to hold the selected sites, with site id as key and a LatLon(a customized class) as value
        private Dictionary<string, LatLon> selectedSites = new Dictionary<string, LatLon>();
        #endregion
        public GetSelectedRadar() { 
        }

        protected override void OnClick()
        {
            //delete previous selected sites
            this.selectedSites.Clear();
            //get the radar layer
            ESRI.ArcGIS.Carto.ILayer l = this.GetRadarLayer();
            if (l == null)
            {
                System.Windows.Forms.MessageBox.Show("Cannot find a valid radar layer");
                return;
            }
            ESRI.ArcGIS.Carto.IFeatureLayer radarLayer = l as ESRI.ArcGIS.Carto.IFeatureLayer;
            if (radarLayer == null)
            {
                System.Windows.Forms.MessageBox.Show("Only feature layers are supported!");
                return;
            }
            
            //get the indices of key fields
            int siteFieldIndex = radarLayer.FeatureClass.FindField("SITE");
            int latIndex = radarLayer.FeatureClass.FindField("LAT");
            int lonIndex = radarLayer.FeatureClass.FindField("LON");
            ESRI.ArcGIS.Carto.IFeatureSelection featureSelection = radarLayer as ESRI.ArcGIS.Carto.IFeatureSelection;
            if (featureSelection == null)
            {
                System.Diagnostics.Debug.WriteLine("Cast to feature selection failed");
                return;
            }
            System.Diagnostics.Debug.Assert(featureSelection != null, "featureSelection != null");
            ESRI.ArcGIS.Geodatabase.ICursor cursor;
            // A null filter returns every row of the selection set. With nothing selected, the
            // first row is null and the dialog opens with an empty dictionary.
            featureSelection.SelectionSet.Search(null, false, out cursor);
            //retrieve all the selected sites and their corresponding lat and long
            ESRI.ArcGIS.Geodatabase.IRow r = cursor.NextRow();
            while(r !=null){
                string siteID = r.get_Value(siteFieldIndex).ToString();
                // float.Parse throws on a non-numeric value, and LatLon throws on an out-of-range
                // one. Longitude is passed first to match the LatLon constructor.
                float longitude = float.Parse(r.get_Value(lonIndex).ToString());
                float latitude = float.Parse(r.get_Value(latIndex).ToString());
                // Add throws if two selected rows share a site ID.
                selectedSites.Add(siteID, new LatLon(longitude, latitude));
                r = cursor.NextRow();
            }
            BrowseRadar br = new BrowseRadar(this.selectedSites, SelectDate.lastSelection);
            br.ShowDialog();
          
        }

        //return a layer of the focus map that has name "WSR-88D Stations"
        private ESRI.ArcGIS.Carto.ILayer GetRadarLayer() {
            ESRI.ArcGIS.Carto.IActiveView av = ArcMap.Document.ActiveView;
            ESRI.ArcGIS.Carto.IMap m = av.FocusMap;
            ESRI.ArcGIS.esriSystem.UID typeId = new ESRI.ArcGIS.esriSystem.UIDClass();
            typeId.Value =  "{40A9E885-5533-11D0-98BE-00805F7CED21}";
            // Only layers of the type given by this UID are enumerated, and the true flag makes
            // the search recurse into group layers.
            ESRI.ArcGIS.Carto.IEnumLayer layers = m.get_Layers(typeId, true);
            layers.Reset();
            ESRI.ArcGIS.Carto.ILayer l = layers.Next();
            while (l != null) {
                // An exact, case-sensitive name match, where the first match wins.
                if (l.Name == "WSR-88D Stations") {
                    return l;
                }
                l = layers.Next();
            }
            return null;
        }

    }
}
