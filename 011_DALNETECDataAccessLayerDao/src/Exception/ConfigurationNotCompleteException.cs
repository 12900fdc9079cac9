/*
 * Signals a missing App.Config entry and names the missing key in its message.
 */
using System;

namespace DALNETEC_DataAccessLayer.Exceptions
{
    public class ConfigurationNotCompleteException : System.Exception
    {
        public ConfigurationNotCompleteException(string pConfigurationKey)
            : base("Value in App.Config is missing: " + pConfigurationKey)
        {
        }
    }
}
