/*
 * Collects the report files found directly in one folder and can move them all to another folder.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Common_Journal.Helper.TSERepair.RepairChain.SwissbitMaintenanceTool
{
    public class ReportList : List<Report>
    {
        public ReportList()
        {
        }

        public ReportList(string pDir)
        {
            // A missing or empty folder leaves the list empty instead of throwing.
            if (!Directory.Exists(pDir))
            {
                return;
            }

            var files = Directory.GetFiles(pDir);
            if (files.Length < 1)
            {
                return;
            }

            foreach (var file in files)
            {
                Report report = null;
                try
                {
                    // Files that the Report constructor rejects throw and are skipped without
                    // logging.
                    report = new Report(file);
                }
                catch (Exception)
                {
                }

                if (report != null)
                {
                    Add(report);
                }
            }
        }

        public void MoveReportsTo(string pTargetPath)
        {
            // An exception from one move stops the loop, leaving earlier reports moved and later
            // ones in place.
            foreach (var report in this)
            {
                report.MoveTo(pTargetPath);
            }
        }

        public override string ToString()
        {
            string returnValue = "";
            foreach (var report in this)
            {
                // Each line is a report's ToString, such as "Type: Error", followed by a newline.
                returnValue += report + "\n";
            }

            return returnValue;
        }

        public Report GetFirstItem()
        {
            // Returns null for an empty list instead of throwing.
            if (this.Count > 0)
            {
                return this[0];
            }

            return null;
        }
    }
}
