/*
 * Holds one typed debug value for Insika processing, and ToString prints it as "Type -> Value".
 */
using System;

namespace Common_Journal.JournalModels.General.Security.InsikaSpecific.Debug
{
    [Serializable]
    public class DebugInformationItem
    {
        public InsikaDebugInfoType Type { get; set; }
        public string Value { get; set; }

        public override string ToString()
        {
            return Type.ToString() + " -> " + Value;
        }
    }
}
