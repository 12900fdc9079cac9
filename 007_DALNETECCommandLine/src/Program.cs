/*
 * Entry point: turns key/value command-line arguments into a ProgrammParameter, runs DALNETECCmd
 * once and maps the result to the process exit code.
 */
using Common_Journal.Storage.GenericStorages.LocalStorage;
using Common_Journal.Storage.General;
using DALNETEC_CommandLine.Para;
using DALNETEC_CommandLine.Para.IntegrationParameter;
using DALNETEC_CommandLine.Para.LoadParameter;
using DALNETEC_Core.Service;
using System;
using System.Collections.Generic;
using System.IO;


namespace DALNETEC_CommandLine
{
    class Program
    {
        /// <summary>
        /// Returns 0 on success and 1 when a step failed. A parameter error is not caught here, so
        /// it propagates out of Main as an exception.
        /// </summary>
        static int Main(string[] args)
        {
            DALNETEC_CommandLine.Para.ProgrammParameter para = ConvertArgsToParameter(args);
            DALNETECCmd prgm = new DALNETECCmd();
            Result.ProgrammResult result = prgm.RunByParameter(para);

            // Shows the timestamped folder that CheckParameter created, not the directory given on
            // the command line.
            Console.WriteLine("Data available at " + para.WorkingDirectory.FullName);
            Console.WriteLine("Result: \n" + result);

            if (result.Success)
                return 0;
            else
                return 1;
        }

        /// <summary>
        /// Converts the given string array to the applications parameter
        /// </summary>
        private static ProgrammParameter ConvertArgsToParameter(string[] args)
        {

            // All three sub-parameter objects are created here, so later code can read their
            // properties without null checks.
            ProgrammParameter parameter = new ProgrammParameter()
            {
                IntegrationParameter = new Para.IntegrationParameter.IntegrationParameter(),
                PostprocessingParameter = new Para.PostprocessingParameter.PostprocessingParameter(),
                LoadParameter = new LoadParameter()
            };

            // Odd argument positions are keys and even positions are values. For example,
            // "directory D:\work dsfinvk yes" gives two pairs. A trailing key with no value is
            // dropped. A repeated key makes Dictionary.Add throw.
            int index = 1;
            //get key value pair
            Dictionary<string, string> pairs = new Dictionary<string, string>();
            string key = "";
            foreach (string arg in args)
            {
                if(index % 2 == 0)
                {
                    pairs.Add(key, arg);
                } else
                {
                    key = arg;
                }
                index++;
            }

            //load pairs difinition into parameter
            foreach (KeyValuePair<string, string> pair in pairs)
            {
                // Keys are compared in lower case, and unknown keys are ignored. For "dsfinvk",
                // only the key's presence matters; its value is never read.
                if (pair.Key.ToLower() == "directory")
                {
                    parameter.WorkingDirectory = new DirectoryInfo(pair.Value);
                } else if (pair.Key.ToLower() == "dsfinvk")
                {
                    parameter.PostprocessingParameter.Export_DSFinVK = true;
                }
            }

            return parameter;
        }
    }
}
