/*
 * Names a scanner family and holds its plug-ins; the property hands out the list itself, so
 * callers fill and edit it in place.
 */
using System;
using System.Collections.Generic;

namespace NGSolutionGlobals
{
    /// <summary>
    /// A family of scanners in the plug-in catalogue.
    /// </summary>
    public class ScannerFamily
    {
        private String name;
        private List<ScannerPlugIn> plugin_list = new List<ScannerPlugIn>();

        public ScannerFamily(String name)
        {
            this.name = name;
        }

        public String Name
        {
            get { return this.name; }
        }

        public List<ScannerPlugIn> ScannerPlugInList
        {
            get { return this.plugin_list; }
        }
    }
}
