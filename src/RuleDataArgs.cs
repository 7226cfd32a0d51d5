using System;
using NGSolutionGlobals;

namespace NGStagingFlashDriveView
{
    /// <summary>
    /// Carries the rule of the rule panel that was selected.
    /// </summary>
    public class RuleDataArgs : EventArgs
    {
        private SMSRule rule;

        public RuleDataArgs(SMSRule rule)
        {
            this.rule = rule;
        }

        public SMSRule Rule
        {
            get { return this.rule; }
        }
    }
}
