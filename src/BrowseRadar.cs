/*
 * Shows a dialog, closed by its OK button, with the time as yyyy-MM-dd HH:mm and one line per
 * site: its key, then latitude and longitude with up to four decimals.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RadarToolsCorrect
{
    public partial class BrowseRadar : Form
    {
        public BrowseRadar(Dictionary<string, LatLon> sites, DateTime time)
        {
            InitializeComponent();
            this.label1.Text = time.ToString("yyyy-MM-dd HH:mm");
            foreach (KeyValuePair<string, LatLon> site in sites)
            {
                this.listBox1.Items.Add(site.Key + "  " + site.Value.Latitude.ToString("0.####") + ", " + site.Value.Longitude.ToString("0.####"));
            }
        }
    }
}
