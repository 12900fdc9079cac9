/*
 * Holds the inputs for initializing the TSE: a display text, a description, a manufacturer and a
 * software version. A copy takes each value over from its source, and a null source gives a
 * parameter with every value null.
 */
using CytaNex.Commands.General.Para;
using Helper_Versioning.DataTypes;
using System;

namespace CytaNex.Commands.BaseCommands.Initiliaze
{
    /// <summary>
    /// Input for initialisation. The copy shares Version with the source.
    /// </summary>
    public class InitializeParameter : AParameter
    {
        public InitializeParameter(InitializeParameter pOther)
        {
            if (pOther == null)
            {
                return;
            }
            AsString = pOther.AsString;
            Description = pOther.Description;
            Manufacturer = pOther.Manufacturer;
            Version = pOther.Version;
        }

        public InitializeParameter() : base()
        {

        }

        public string AsString
        {
            get;
            set;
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

        public SoftwareVersionNumber Version
        {
            get;
            set;
        }

        /// <summary>
        /// Only AsString is printed, under the label "Description"; the Description, Manufacturer
        /// and Version values do not appear.
        /// </summary>
        public override string ToString()
        {
            return "" +
                   "Description: " + AsString + "\n";
        }
    }
}
