/*
 * Holds the settings for loading data: the storage medium to read and the TSE connection
 * parameters. CheckLoaderParameter fills both in when they are missing.
 */
using CytaNex.Commands.ComposedCommands.Connect;
using System.Linq;
using Common_Journal.Storage.General;

namespace DALNETEC_CommandLine.Para.LoadParameter
{
    public class LoadParameter
    {
        /// <summary>
        /// Parameter to connect to the TSE
        /// </summary>
        public ConnectCommandParameter TSEConnectParameter { get; set; }

        /// <summary>
        /// The source which contains data to load from
        /// </summary>
        public AStorage Medium { get; set; }

        public bool TSEBrandingCheck { get; set; }

        #region overrides

        /// <summary>
        /// Prints "not specified" for each part that is still null. RunByParameter shows this text
        /// as part of the parameter printout.
        /// </summary>
        public override string ToString()
        {
            string ret = "";
            ret += "Source: ";
            if (Medium != null)
                ret += Medium + "\n";
            else
                ret += "not specified";
            
            ret += "TSE-Parameter: ";
            if (TSEConnectParameter != null)
                ret += TSEConnectParameter + "\n";
            else
                ret += "not specified\n";

            return ret;
        }

        #endregion
    }
}
