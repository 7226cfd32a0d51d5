// Stand-in for the scanner driver (a device). It reports the models of the attached scanners,
// read from the environment variable SFD_ATTACHED_SCANNERS (comma-separated), and nothing else.
using System;
using System.Collections.Generic;

namespace NGScannerDriver
{
    public static class ScannerDriver
    {
        public const String ATTACHED_SCANNERS_VARIABLE = "SFD_ATTACHED_SCANNERS";

        public static List<String> GetAttachedScannerModels()
        {
            List<String> models = new List<String>();
            String attached = Environment.GetEnvironmentVariable(ATTACHED_SCANNERS_VARIABLE);
            if (!String.IsNullOrEmpty(attached))
            {
                foreach (String model in attached.Split(','))
                {
                    if (model.Trim() != "")
                    {
                        models.Add(model.Trim());
                    }
                }
            }
            return models;
        }
    }
}
