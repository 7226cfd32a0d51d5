using System;

namespace NGStagingFlashDriveView
{
    /// <summary>
    /// Carries the wizard step that a main link of SFDPanel moved to.
    /// </summary>
    public class RuleCategoryArgs : EventArgs
    {
        private SFDPanel.Positions position;

        public RuleCategoryArgs(SFDPanel.Positions position)
        {
            this.position = position;
        }

        public SFDPanel.Positions Position
        {
            get { return this.position; }
        }
    }
}
