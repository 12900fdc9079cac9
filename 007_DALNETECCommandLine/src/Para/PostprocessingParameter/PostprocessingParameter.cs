/*
 * Options for the steps that run after integration.
 */
using System.IO;

namespace DALNETEC_CommandLine.Para.PostprocessingParameter
{
    public class PostprocessingParameter
    {

        public DirectoryInfo CopyToPath { get; set; }


        /// <summary>
        /// Read by DoPostProcessing to decide whether the journal export runs.
        /// </summary>
        public bool Export_DSFinVK { get; set; }
    }

}
