using System;
using System.IO;

namespace NGApplicationManager
{
    public static class Paths
    {
        /// <summary>
        /// The default folder of staging packages, under the user's documents.
        /// </summary>
        public static String StagingPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Staging Packages"); }
        }
    }
}
