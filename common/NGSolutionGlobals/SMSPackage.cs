using System;
using System.Collections.Generic;

namespace NGSolutionGlobals
{
    /// <summary>
    /// A staging flash drive package: its name, notes, version, logging, execution mode and rules.
    /// </summary>
    public class SMSPackage
    {
        /// <summary>
        /// The most rules one package may hold.
        /// </summary>
        public const int MAXIMUM_RULES = 8;

        #region Private Variables
        private String name = "";
        private String notes = "";
        private String version = "";
        private String filename = "";
        private bool enable_logging = false;
        private ExecutionMode execution_mode = ExecutionMode.Modes[0];
        private List<SMSRule> rules = new List<SMSRule>();
        private SMSGlobalData global_data = new SMSGlobalData();
        #endregion

        #region Constructors
        /// <summary>
        /// A new package holds one rule with firmware download on, as a rule added from the menu.
        /// </summary>
        public SMSPackage()
        {
            SMSRule rule;
            this.AddNewRule(out rule);
            rule.EnableFirmwareDownload = true;
        }
        #endregion

        #region Properties
        public String Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public String Notes
        {
            get { return this.notes; }
            set { this.notes = value; }
        }

        public String Version
        {
            get { return this.version; }
            set { this.version = value; }
        }

        public String Filename
        {
            get { return this.filename; }
            set { this.filename = value; }
        }

        public bool EnableLogging
        {
            get { return this.enable_logging; }
            set { this.enable_logging = value; }
        }

        public ExecutionMode ExecutionMode
        {
            get { return this.execution_mode; }
            set { this.execution_mode = value; }
        }

        public List<SMSRule> Rules
        {
            get { return this.rules; }
        }

        public SMSGlobalData GlobalData
        {
            get { return this.global_data; }
        }

        /// <summary>
        /// True when the package has a name, at least one rule, and every rule has a plug-in that
        /// the catalogue holds.
        /// </summary>
        public bool IsStagingPackageComplete
        {
            get
            {
                if (String.IsNullOrEmpty(this.name) || this.rules.Count == 0)
                {
                    return false;
                }

                foreach (SMSRule rule in this.rules)
                {
                    if (rule.Plugin == null || !rule.Plugin.IsAvailable)
                    {
                        return false;
                    }
                }

                return true;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a new rule and returns true; once the package holds MAXIMUM_RULES rules it adds
        /// nothing and returns false.
        /// </summary>
        public bool AddNewRule(out SMSRule rule)
        {
            if (this.rules.Count >= MAXIMUM_RULES)
            {
                rule = null;
                return false;
            }

            rule = new SMSRule();
            this.rules.Add(rule);
            return true;
        }
        #endregion
    }
}
