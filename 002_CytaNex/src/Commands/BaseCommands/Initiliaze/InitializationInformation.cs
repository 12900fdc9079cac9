/*
 * Plain record of a TSE's description, manufacturer and version, which it can render as a
 * semicolon-separated key/value string.
 */
using System;

namespace CytaNex.Commands.BaseCommands.Initiliaze
{
    public class InitializationInformation
    {
        /// <summary>
        /// The argument must not be null.
        /// </summary>
        public InitializationInformation(InitializationInformation tseStateInitInfo)
        {
            Description = tseStateInitInfo.Description;
            Manufacturer = tseStateInitInfo.Manufacturer;
            Version = tseStateInitInfo.Version;
        }

        public InitializationInformation()
        {

        }

        public string Description
        {
            get;
            set;
        }

        public string Manufacturer
        {
            get;
            set;
        }

        public string Version
        {
            get;
            set;
        }

        /// <summary>
        /// Description "D", Manufacturer "M" and Version "1.0" give
        /// "description:,D;manufacturer:,M;version:,1.0;". Null values become empty text.
        /// </summary>
        public string ToCSVString()
        {
            return  "description:," + Description + ";" +
                    "manufacturer:," + Manufacturer + ";" +
                    "version:," + Version + ";";
        }

        public override string ToString()
        {
            return ToCSVString();
        }

    }
}
