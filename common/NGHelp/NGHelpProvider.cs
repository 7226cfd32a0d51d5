using System;
using System.Collections.Generic;
using System.Diagnostics;

using NGApplicationManager;

namespace NGHelp
{
    /// <summary>
    /// Remembers the help screen of each tab and opens the help pages shipped with the program.
    /// </summary>
    public static class NGHelpProvider
    {
        private static Guid current_tab = Guid.Empty;
        private static Dictionary<Guid, HelpScreenState> tab_screen_states = new Dictionary<Guid, HelpScreenState>();

        /// <summary>
        /// The TabGUID of the tab in front; the start sets it.
        /// </summary>
        public static Guid CurrentTab
        {
            get { return current_tab; }
            set { current_tab = value; }
        }

        public static void SetTabScreenState(Guid tab, HelpScreenState state)
        {
            tab_screen_states[tab] = state;
        }

        /// <summary>
        /// Opens the feature matrix page, whose path the settings hold, in the default browser.
        /// </summary>
        public static void ShowFeatureMatrix()
        {
            String page = ApplicationManager.GetManager().Resources.GetSettingPath(ApplicationManager.FEATURE_MATRIX_SETTING);
            Process.Start(new ProcessStartInfo(page) { UseShellExecute = true });
        }
    }
}
