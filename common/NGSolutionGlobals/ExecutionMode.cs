using System;
using System.Collections.Generic;

namespace NGSolutionGlobals
{
    /// <summary>
    /// How a package runs on the scanner host; the activation step offers the fixed list Modes.
    /// </summary>
    public class ExecutionMode
    {
        public static readonly List<ExecutionMode> Modes = new List<ExecutionMode>()
        {
            new ExecutionMode("Silent"),
            new ExecutionMode("Interactive"),
            new ExecutionMode("Silent with reboot")
        };

        private String caption;

        private ExecutionMode(String caption)
        {
            this.caption = caption;
        }

        public String Caption
        {
            get { return this.caption; }
        }
    }
}
