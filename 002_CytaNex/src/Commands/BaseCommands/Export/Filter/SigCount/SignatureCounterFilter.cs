/*
 * Keeps only export entries whose file name parses to a signature counter between Start and End,
 * inclusive.
 */
using CytaNex.LogMessages.Helper;
using CytaNex.Helper.TarContainer;

namespace CytaNex.Commands.BaseCommands.Export.Filter.SigCount
{
    public class SignatureCounterFilter : AExportFilter
    {
        public override bool IsFilteredOut(TarContainerFile pCurrent)
        {
            // A null entry, a missing header or an empty name cannot yield a counter, so the entry
            // is dropped.
            if (pCurrent== null) { return true; }
            if (pCurrent.Header == null) { return true; }
            if (string.IsNullOrEmpty(pCurrent.Header.Name)) { return true; }

            string fileName = pCurrent.Header.Name;
            LogMessages.Meta.LogMessageMD messageMD = null;

            try
            {
                // Any exception from parsing is caught and the entry is dropped, so a malformed
                // name never propagates an error to the caller.
                messageMD = LogMessageFilenameHelper.ParseFileName(fileName);
            }
            catch (System.Exception)
            {
                return true; 
            }

            if(messageMD == null)
            {
                return true; 
            }



            //true = filter weg, false behalten
            if(Start <= messageMD.SigCounter && End >= messageMD.SigCounter)
            {
                return false;
            }

            // Counters outside the inclusive range end here. For example, with Start 10 and End
            // 20, counters 10 and 20 are kept and 21 is dropped; with both left at 0, only counter
            // 0 stays.
            return true; 
        }
        public long Start { get; set; }
        public long End { get; set; }
    }
}
