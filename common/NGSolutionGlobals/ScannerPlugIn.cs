/*
 * Holds every version of one scanner plug-in and picks the latest by version number on each read;
 * the full name, models, picture and availability all pass through to that version, so they follow
 * whatever the list holds at the moment of reading.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace NGSolutionGlobals
{
    /// <summary>
    /// A scanner plug-in with all its versions; what it shows is taken from its latest version.
    /// </summary>
    public class ScannerPlugIn
    {
        /// <summary>
        /// Callers fill this list through Versions; nothing here sorts it.
        /// </summary>
        private List<ScannerPlugInVersion> versions = new List<ScannerPlugInVersion>();

        public List<ScannerPlugInVersion> Versions
        {
            get { return this.versions; }
        }

        /// <summary>
        /// The version with the highest version number.
        /// </summary>
        public ScannerPlugInVersion LatestPlugIn
        {
            get
            {
                ScannerPlugInVersion latest = null;
                foreach (ScannerPlugInVersion version in this.versions)
                {
                    // Version compares numerically, so 1.10 beats 1.9; on equal versions the
                    // earlier entry stays, since the test is strict.
                    if (latest == null || version.Version > latest.Version)
                    {
                        latest = version;
                    }
                }
                // Null when there are no versions.
                return latest;
            }
        }

        public String FullName
        {
            get { return this.LatestPlugIn.FullName; }
        }

        public List<String> Models
        {
            get { return this.LatestPlugIn.Models; }
        }

        public BitmapSource Picture
        {
            get { return this.LatestPlugIn.Picture; }
        }

        public bool IsAvailable
        {
            get { return this.LatestPlugIn.IsAvailable; }
        }
    }
}
