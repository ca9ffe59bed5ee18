/*
 * Downloads the toolkit's zip archive into the radar tools directory and unpacks it beside the
 * archive, unless the expected jar already exists under the install directory. OnClick calls
 * DownloadAndInstallWct, which runs DownloadWct then ExtractWct and then sets the extension's
 * installed flag. Network and I/O failures become message boxes. Defining DEBUG here keeps this
 * file's Debug.WriteLine calls compiled.
 */
#define DEBUG

using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Windows.Forms;
using System.Net;
using System.Diagnostics;

namespace RadarToolsCorrect
{
    public class InstallWct2 : GeneralButton
    {
        public InstallWct2() { }

        protected override void OnClick()
        {
            try
            {
                this.DownloadAndInstallWct();
            }
            catch (WebException webException)
            {
                MessageBox.Show("Network Error! You could try again later!");
                Debug.WriteLine(webException);
            }
            catch (IOException ioException)
            {
                MessageBox.Show("Error occured when installing Weather Climate Toolkit. Report this issue to authors.");
                Debug.WriteLine(ioException);
            }
        }

        protected string DownloadAndInstallWct()
        {
            string radarToolsDir = GlobalSettings.radarToolsDir;
            // Created first so that DownloadFile has a folder to write the archive into.
            if (!Directory.Exists(radarToolsDir))
                Directory.CreateDirectory(radarToolsDir);

            string wctPath = radarToolsDir + @"\wct-3.7.3-win32.zip";
            string extractedPath = GlobalSettings.wctInstallDir + @"\dist\wct-3.7.3.jar";
            // The presence of this one jar decides whether the whole download and extraction run
            // again.
            if (!File.Exists(extractedPath))
            {
                MessageBox.Show("Install Weather Climate Toolkit takes several minutes. Please wait PATIENTLY!\r\nClick OK to continue.");
                DownloadWct(wctPath);
                ExtractWct(wctPath);
                // Reached only if both steps returned without throwing.
                mainExt.isWctInstalled = true;
            }
            else
            {
                MessageBox.Show("Weather Climate Toolkit already installed.");
            }
            return extractedPath;
        }
        
        private void DownloadWct(string wctPath)
        {
            WebClient client = new WebClient();
            String sURL = "http://www1.ncdc.noaa.gov/pub/data/wct/dist/wct-3.7.3-win32.zip";
            try
            {
                client.DownloadFile(sURL, wctPath);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                // Rethrows the same exception so OnClick can report it.
                throw;
            }
        }

        private void ExtractWct(string wctPath)
        {
            //extract the wctMap
            string preworkDirectory = Directory.GetCurrentDirectory();
            string targetDirectory = Path.GetDirectoryName(Path.GetFullPath(wctPath));
            // The current directory points at the archive's folder during extraction and is
            // restored in finally, even if reading throws.
            Directory.SetCurrentDirectory(targetDirectory);
            try
            {
                using (ZipInputStream s = new ZipInputStream(File.OpenRead(wctPath)))
                {

                    ZipEntry theEntry;
                    while ((theEntry = s.GetNextEntry()) != null)
                    {
                        Console.WriteLine(theEntry.Name);

                        // Each entry name is resolved against the target folder. Entries whose
                        // full path lands outside it, such as names with leading ..\ segments, are
                        // skipped.
                        string entryPath = Path.GetFullPath(Path.Combine(targetDirectory, theEntry.Name));
                        if (!IsInsideFolder(entryPath, targetDirectory))
                            continue;

                        string directoryName = Path.GetDirectoryName(theEntry.Name);
                        string fileName = Path.GetFileName(theEntry.Name);

                        if (directoryName.Length > 0)
                            Directory.CreateDirectory(Path.GetDirectoryName(entryPath));

                        // Directory entries have an empty file name and produce no file.
                        if (fileName != String.Empty)
                        {
                            using (FileStream streamWriter = File.Create(entryPath))
                            {
                                int size = 2048;
                                byte[] data = new byte[2048];
                                while (true)
                                {
                                    // Read returns 0 at the end of the current entry, which ends
                                    // the copy; data moves in chunks of up to 2048 bytes.
                                    size = s.Read(data, 0, data.Length);
                                    if (size > 0)
                                    {
                                        streamWriter.Write(data, 0, size);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                Directory.SetCurrentDirectory(preworkDirectory);
            }
        }

        private static bool IsInsideFolder(string path, string folder)
        {
            // The trailing separator stops a sibling folder from matching by prefix. With folder
            // C:\tools, the path C:\toolsX\a does not start with C:\tools\, so it is rejected. The
            // comparison ignores case.
            string root = folder.EndsWith(Path.DirectorySeparatorChar.ToString())
                ? folder
                : folder + Path.DirectorySeparatorChar;
            return path.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
