/*
 * Result listing the serial numbers of the TSEs, each held as a ByteList.
 */
using CytaNex.Commands.General.Result;
using CytaNex.Helper.ByteList;
using System.Collections.Generic;

namespace CytaNex.Commands.BaseCommands.Service.ExportSerials
{
    public class ExportSerialnumbersResult : AResult
    {
        public ExportSerialnumbersResult(ExportSerialnumbersResult pOther) : base(pOther)
        {
            // The copy always gets its own list, empty for a null source, holding the same
            // ByteList objects. The default constructor leaves Serialnumbers null.
            Serialnumbers = new List<ByteList>();
            if (pOther != null && pOther.Serialnumbers != null)
            {
                foreach (ByteList entry in pOther.Serialnumbers)
                {
                    Serialnumbers.Add(entry);
                }
            }
        }

        public ExportSerialnumbersResult() : base()
        {
        }

        public List<ByteList> Serialnumbers
        {
            get; 
            set;
        }

    }
}
