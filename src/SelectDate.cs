/*
 * A dialog for picking a date and time in five-minute steps for a reflectivity image. Load
 * downloads the image and its world file for that time into an Images folder and gives the local
 * image path to the calling AddReflectivityImage. It then stores the time in the static
 * lastSelection and closes with OK. lastSelection seeds the picker on the next open and is also
 * read by GetSelectedRadar.
 */
using System;
using System.Net;
using System.Windows.Forms;
using System.IO;

namespace RadarToolsCorrect
{
    public partial class SelectDate : Form
    {
        /// <summary>
        /// Shared by all instances and changed only after a successful download.
        /// </summary>
        public static DateTime lastSelection = new DateTime(2004, 8, 13);
        private AddReflectivityImage caller;
        public SelectDate(AddReflectivityImage caller)
        {
            InitializeComponent();
            this.caller = caller;
            this.dateTimePicker1.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker1.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dateTimePicker1.MinDate = new DateTime(1995, 1, 1);
            this.dateTimePicker1.MaxDate = DateTime.Now;
            this.dateTimePicker1.Value = SelectDate.lastSelection;
            this.previousDate = this.dateTimePicker1.Value;
        }

        DateTime previousDate = DateTime.Now;

        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            if (this.dateTimePicker1.Value.Minute % 5 != 0)
            {
                // Stepping down, or wrapping from minute 0 to 59, moves back 4 more minutes. For
                // example, 10:05 down to 10:04 becomes 10:00, and 10:00 wrapping to 10:59 becomes
                // 10:55. Setting Value raises this handler again, but the new minute is a multiple
                // of 5, so the handler only records it.
                if (this.dateTimePicker1.Value < this.previousDate || (this.previousDate.Minute == 0 && this.dateTimePicker1.Value.Minute == 59 ))
                {
                    this.dateTimePicker1.Value = this.dateTimePicker1.Value.AddMinutes(-4);
                }
                else
                {
                    this.dateTimePicker1.Value = this.dateTimePicker1.Value.AddMinutes(4);
                    // For example, 10:56 plus 4 gives 11:00, which is set back to 10:00.
                    if (this.dateTimePicker1.Value.Minute == 0)
                    {
                        //keep the hour from changing when the minutes wrap
                        this.dateTimePicker1.Value = this.dateTimePicker1.Value.AddHours(-1);
                    }
                }
            }
            this.previousDate = this.dateTimePicker1.Value;
        }

        private void SelectDate_Load(object sender, EventArgs e)
        {

        }

        private string DownloadImage(System.DateTime time)
        {
            string radarToolsDir = GlobalSettings.radarToolsDir;
            if (!Directory.Exists(radarToolsDir))
                Directory.CreateDirectory(radarToolsDir);
            string imgDirPath = radarToolsDir + @"\Images";
            if (!Directory.Exists(imgDirPath))
                Directory.CreateDirectory(imgDirPath);
            string baseURL = "http://mesonet.agron.iastate.edu/archive/data/" + time.Year + "/" + time.Month.ToString().PadLeft(2, '0') + "/" + time.Day.ToString().PadLeft(2, '0') + "/GIS/uscomp/n0r_" + time.ToString("yyyyMMddHHmm");
            WebClient client = new WebClient();
            string imgPath = imgDirPath + @"\n0r_" + time.ToString("yyyyMMddHHmm") + ".png";
            string worldFileName = imgDirPath + @"\n0r_" + time.ToString("yyyyMMddHHmm") + ".wld";
            // Both files are downloaded again unless both are cached. For example, 2004-08-13
            // 14:05 maps to n0r_200408131405.png and n0r_200408131405.wld.
            if (!File.Exists(imgPath) || !File.Exists(worldFileName))
            {
                client.DownloadFile(baseURL + ".png", imgPath);
                client.DownloadFile(baseURL + ".wld", worldFileName);
            }
            return imgPath;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
                this.caller.ReflectivityImagePath = this.DownloadImage(this.dateTimePicker1.Value);
            }
            catch (WebException)
            {
                MessageBox.Show("No image could be downloaded for this time! Pick another time, or try again later.");
                return;
            }
            this.DialogResult = DialogResult.OK;
            SelectDate.lastSelection = this.dateTimePicker1.Value;
            this.Close();
        }
    }
}
