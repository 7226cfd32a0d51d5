namespace NGSolutionGlobals
{
    /// <summary>
    /// What the check for updates dialog is opened for.
    /// </summary>
    public class CheckForUpdatesInfo
    {
        private GlobalEnumerations.CheckForUpdatesType update_type;

        public GlobalEnumerations.CheckForUpdatesType UpdateType
        {
            get { return this.update_type; }
            set { this.update_type = value; }
        }
    }
}
