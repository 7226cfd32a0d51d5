using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace NGSolutionGlobals
{
    /// <summary>
    /// One version of a scanner plug-in. PluginName is the same for every version of one plug-in.
    /// </summary>
    public class ScannerPlugInVersion
    {
        #region Private Variables
        private String plugin_name;
        private String full_name;
        private String firmware;
        private System.Version version;
        private String picture_file;
        private bool is_available;
        private List<String> models = new List<String>();
        private BitmapSource picture;
        #endregion

        public ScannerPlugInVersion(String plugin_name, String full_name, String firmware, System.Version version, String picture_file, bool is_available)
        {
            this.plugin_name = plugin_name;
            this.full_name = full_name;
            this.firmware = firmware;
            this.version = version;
            this.picture_file = picture_file;
            this.is_available = is_available;
        }

        #region Properties
        public String PluginName
        {
            get { return this.plugin_name; }
        }

        public String FullName
        {
            get { return this.full_name; }
        }

        public String Firmware
        {
            get { return this.firmware; }
        }

        public System.Version Version
        {
            get { return this.version; }
        }

        public List<String> Models
        {
            get { return this.models; }
        }

        /// <summary>
        /// False for a plug-in that a package file names but the catalogue lacks.
        /// </summary>
        public bool IsAvailable
        {
            get { return this.is_available; }
        }

        /// <summary>
        /// Made from the picture file on first read; null when the version has no picture file.
        /// </summary>
        public BitmapSource Picture
        {
            get
            {
                if (this.picture == null && !String.IsNullOrEmpty(this.picture_file))
                {
                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.UriSource = new Uri(this.picture_file, UriKind.Absolute);
                    image.EndInit();
                    this.picture = image;
                }
                return this.picture;
            }
        }
        #endregion
    }
}
