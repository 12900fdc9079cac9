using System.Collections.Generic;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.General
{
    /// <summary>
    /// list of the rows of a table 
    /// </summary>
    public class AIDEADescriptionRowList :  List<AIDEADescriptionRow>
    { }
}
