using System;
using System.IO;
using System.Xml;

namespace NGApplicationManager
{
    /// <summary>
    /// The program's settings: appconfig.xml beside the program, read on first use.
    /// </summary>
    public class ApplicationResources
    {
        public const String SETTINGS_FILE = "appconfig.xml";

        private XmlDocument settings = null;

        /// <summary>
        /// The text of the settings node at xpath, or null when there is no such node.
        /// </summary>
        public String GetSettingNode(String xpath)
        {
            if (this.settings == null)
            {
                this.settings = new XmlDocument();
                this.settings.Load(Path.Combine(AppContext.BaseDirectory, SETTINGS_FILE));
            }

            XmlNode node = this.settings.SelectSingleNode(xpath);
            return (node == null ? null : node.InnerText);
        }

        /// <summary>
        /// The full path of a file that the settings node at xpath names relative to the program.
        /// </summary>
        public String GetSettingPath(String xpath)
        {
            return Path.Combine(AppContext.BaseDirectory, this.GetSettingNode(xpath));
        }
    }
}
