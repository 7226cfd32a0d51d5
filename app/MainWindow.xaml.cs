/*
 * Hosts one tab per staging package, plus a recent-files menu. On load it opens each command-line
 * argument ending in .stgcfg through the manager singleton. If no tab results, it adds an empty
 * package view, and then it fills the menu. Every tab gets a fresh GUID, stored both in its Tag
 * and in its view. That GUID routes the view's name-changed events to the right header and tells
 * NGHelpProvider which tab is in front. Views can raise RefreshRecentFiles to rebuild the menu
 * from the manager's list.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using NGApplicationManager;
using NGDialogs;
using NGHelp;
using NGSolutionGlobals;
using NGStagingFlashDriveView;

namespace NGStagingFlashDrive
{
    /// <summary>
    /// The main window: one tab a package, and the recent files.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Command-line arguments are held here until MainWindow_Loaded, which opens only those
        /// ending in .stgcfg.
        /// </summary>
        private String[] start_files;

        public MainWindow(String[] args)
        {
            InitializeComponent();
            this.start_files = args;
            // Registers this window with the manager singleton, so code without a reference to it
            // can reach it as MainWindowObject.
            ApplicationManager.GetManager().MainWindowObject = this;
        }

        #region Methods
        /// <summary>
        /// Opens a package file in a new tab; a file that can't be read shows its IO message.
        /// </summary>
        private void OpenPackage(String filename)
        {
            SMSPackage package;
            // The outcome comes back as a code rather than an exception, and package is only
            // usable when the code is Success.
            GlobalEnumerations.IOReturnCodes result = ApplicationManager.GetManager().OpenSFDPackage(filename, out package);
            if (result == GlobalEnumerations.IOReturnCodes.Success)
            {
                this.AddTab(new SFDMasterView(package));
                return;
            }

            MessageDialog dialog = new MessageDialog();
            // Maps each failure code to its message, and any code not listed falls to M024.
            // Passing IOCategory.STAGING makes the text say "staging package file" instead of
            // "file".
            dialog.SetMessageDialogType(result == GlobalEnumerations.IOReturnCodes.InvalidXmlFormat ? GlobalEnumerations.MessageDialogType.M021_InvalidXmlFormat :
                                        result == GlobalEnumerations.IOReturnCodes.IOError ? GlobalEnumerations.MessageDialogType.M022_IOError :
                                        result == GlobalEnumerations.IOReturnCodes.UnAuthorizedAccess ? GlobalEnumerations.MessageDialogType.M023_UnauthorizedAccess :
                                        GlobalEnumerations.MessageDialogType.M024_UnknownError, GlobalEnumerations.IOCategory.STAGING);
            dialog.Owner = this;
            dialog.ShowDialog();
        }

        private void AddTab(SFDMasterView view)
        {
            // The GUID is the only link between a view and its TabItem.
            // view_StagPackageNameChanged and tabPackages_SelectionChanged find tabs by comparing
            // it with the Tag.
            view.TabGUID = Guid.NewGuid();
            view.StagPackageNameChanged += new SFDMasterView.UpdateTabHeaderDelegate(view_StagPackageNameChanged);
            view.RefreshRecentFiles += new SFDMasterView.RefreshRecentFileDelegate(RefreshRecentFiles);

            TabItem tab = new TabItem();
            tab.Content = view;
            tab.Tag = view.TabGUID;
            this.tabPackages.Items.Add(tab);
            // Selecting the new tab raises SelectionChanged, which points
            // NGHelpProvider.CurrentTab at it.
            tab.IsSelected = true;
            // Sets the first header through the same handler that name changes use, so an empty
            // name shows "New package".
            view_StagPackageNameChanged(view.TabGUID, view.Staging_Package.Name);
        }

        /// <summary>
        /// Refills the recent-files menu; each entry opens its file in a new tab.
        /// </summary>
        private void RefreshRecentFiles()
        {
            this.mnuRecentFiles.Items.Clear();
            foreach (String filename in ApplicationManager.GetManager().RecentFiles)
            {
                MenuItem item = new MenuItem();
                // A single underscore in a WPF menu header marks an access key and is not shown.
                // Doubling it keeps "my_pkg.stgcfg" readable, while Tag keeps the raw path for
                // opening.
                item.Header = filename.Replace("_", "__");
                item.Tag = filename;
                item.Click += new RoutedEventHandler(mnuRecentFile_Click);
                this.mnuRecentFiles.Items.Add(item);
            }
            this.mnuRecentFiles.IsEnabled = (this.mnuRecentFiles.Items.Count > 0);
        }
        #endregion

        #region Event Handlers
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Other arguments are skipped silently. The suffix test ignores case, so "A.STGCFG" is
            // opened too.
            foreach (String filename in this.start_files)
            {
                if (filename.EndsWith(".stgcfg", StringComparison.OrdinalIgnoreCase))
                {
                    this.OpenPackage(filename);
                }
            }

            // Covers a start with no arguments or with every open failing, so the window starts
            // with at least one tab.
            if (this.tabPackages.Items.Count == 0)
            {
                this.AddTab(new SFDMasterView());
            }
            this.RefreshRecentFiles();
        }

        private void view_StagPackageNameChanged(Guid GUID, String name)
        {
            foreach (TabItem tab in this.tabPackages.Items)
            {
                if ((Guid)tab.Tag == GUID)
                {
                    tab.Header = (String.IsNullOrEmpty(name) ? "New package" : name);
                }
            }
        }

        private void mnuRecentFile_Click(object sender, RoutedEventArgs e)
        {
            // A successful open adds a new tab even when the same file is already open in another
            // one.
            this.OpenPackage((String)((MenuItem)sender).Tag);
        }

        private void tabPackages_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabItem tab = this.tabPackages.SelectedItem as TabItem;
            // SelectedItem can be null, for example when no tab is selected.
            if (tab != null)
            {
                NGHelpProvider.CurrentTab = (Guid)tab.Tag;
            }
        }
        #endregion
    }
}
