using System;
using System.IO;
using System.Windows;
using Microsoft.Win32;

using NGSolutionGlobals;

namespace NGDialogs
{
    public static class NGCommonDialogs
    {
        /// <summary>
        /// A save file dialog starting in location (a folder, or the folder of a file; none when
        /// null) with name. Returns the chosen path, or null when cancelled. For a flash drive it
        /// does not ask about overwriting: the caller does.
        /// </summary>
        public static String SaveStagingConfiguration(GlobalEnumerations.StagingStorageType storage_type, String name, String location, String ext, String filter, Window owner)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.FileName = name;
            dialog.DefaultExt = ext;
            dialog.Filter = filter;
            dialog.OverwritePrompt = (storage_type == GlobalEnumerations.StagingStorageType.File);
            if (location != null)
            {
                dialog.InitialDirectory = (Directory.Exists(location) ? location : Path.GetDirectoryName(location));
            }

            if (dialog.ShowDialog(owner) == true)
            {
                return dialog.FileName;
            }
            return null;
        }
    }
}
