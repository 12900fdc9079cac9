using System.Collections.Generic;

namespace MiriRex.DTO.Export
{
    /// <summary>
    /// A list of ExportResults
    /// </summary>
    public class ExportResultList : List<ExportResult> {
        
    }
}
