using DALNETEC_CommandLine.Para.IntegrationParameter;
using DALNETEC_CommandLine.Para.LoadParameter;
using DALNETEC_CommandLine.Para.PostprocessingParameter;
using System.IO;

namespace DALNETEC_CommandLine.Para
{
    /// <summary>
    /// DALNETECCmd.CheckParameter replaces WorkingDirectory with a dated subfolder before any step uses
    /// it.
    /// </summary>
    public class ProgrammParameter
    {

        public LoadParameter.LoadParameter LoadParameter { get; set; }

        public IntegrationParameter.IntegrationParameter IntegrationParameter { get; set; }

        /// <summary>
        /// This directory is used by every process-step for storaging temporary data
        /// If this directory is not specified, the default windows users temp directory wiil be used.
        /// </summary>
        public DirectoryInfo WorkingDirectory { get; set; }

        public PostprocessingParameter.PostprocessingParameter PostprocessingParameter { get; set; }


        public override string ToString()
        {
            string ret = "";
            
            ret += "Working directory: ";
            if(this.WorkingDirectory != null)
                ret += this.WorkingDirectory.FullName + "\n";
            else
                ret += "not specified\n";

            ret += "Loading parameter:\n";
            // The null-conditional call leaves just the separator when a section is not set.
            ret += this.LoadParameter?.ToString() + "\n---\n";

            ret += "Integration parameter:\n";
            ret += this.IntegrationParameter?.ToString() + "\n---\n";

            ret += "Postprocessing Parameter:\n";
            ret += this.PostprocessingParameter?.ToString() + "\n---\n";

            return ret;
        }
    }
}
