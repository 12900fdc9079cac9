/*
 * Wraps one report file from the maintenance tool, classifies it as error or passed from its file
 * name, and lets it be moved to another folder.
 */
using System;
using System.IO;
using System.Linq;

namespace Common_Journal.Helper.TSERepair.RepairChain.SwissbitMaintenanceTool
{
    /// <summary>
    /// holds info about report by tse_maintenance-tool
    /// </summary>
    public class Report
    {
        /// <summary>
        /// maybe passed or having an error
        /// </summary>
        public ReportType ReportType { get; set; }

        public FileInfo File { get; set; }

        /// <summary>
        /// constructor. Info about report is obtained from filename
        /// </summary>
        /// <param name="pFilename"></param>
        public Report(string pFilename)
        {
            // This exception is how ReportList skips files that are not reports.
            if (!IsReport(pFilename))
            {
                throw new ArgumentException();
            }

            File = new FileInfo(pFilename);
            ReportType = GetReportTypeByFilename(pFilename);
        }

        private bool IsReport(string pFilename)
        {
            var fi = new FileInfo(pFilename);
            // The extension comparison is exact and case-sensitive, so a file ending in .BIN is
            // not treated as a report.
            if (fi.Extension == ".bin")
            {
                if (fi.Name.Contains("tse_error") || fi.Name.Contains("tse_pass"))
                {
                    return true;
                }
            }
            return false;
        }

        private ReportType GetReportTypeByFilename(string pFilename)
        {
            // Error is tested first, so a name containing both markers counts as Error; this test
            // runs on the whole path passed in, not just the name.
            if (pFilename.Contains("tse_error"))
            {
                return ReportType.Error;
            }

            if (pFilename.Contains("tse_pass"))
            {
                return ReportType.Passed;
            }

            throw new ArgumentException();
        }

        public override string ToString()
        {
            string returnValue = "";
            returnValue += "Type: " + ReportType.ToString();
            return returnValue;
        }

        public void MoveTo(string pTargetPath)
        {
            // The target folder is created on demand; File.Move throws if a file with the same
            // name already exists there.
            string currentTarget = pTargetPath + @"\" + File.Name;
            if (!Directory.Exists(pTargetPath))
            {
                Directory.CreateDirectory(pTargetPath);
            }

            System.IO.File.Move(File.FullName, currentTarget);
            // File is replaced so that later calls see the new location.
            File = new FileInfo(currentTarget);
        }
    }
}
