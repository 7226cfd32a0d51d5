namespace NGSolutionGlobals
{
    /// <summary>
    /// The state of a package that is not part of its file.
    /// </summary>
    public class SMSGlobalData
    {
        private bool is_saved = false;

        public bool IsSaved
        {
            get { return this.is_saved; }
            set { this.is_saved = value; }
        }
    }
}
