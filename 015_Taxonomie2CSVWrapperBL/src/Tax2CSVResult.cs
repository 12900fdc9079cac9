/*
 * Extends the converter's input with the list of files found in the target folder.
 */
using System.Collections.Generic;
using System.IO;

namespace Taxonomie2CSVWrapper_BL
{
    public class Tax2CSVResult : Tax2CSVParameter
    {
        public List<FileInfo> ResultFiles { get; set; }
    }
}
