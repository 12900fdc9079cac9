/*
 * Input to the converter: the taxonomy JSON files to convert and the folder that receives the CSV
 * output.
 */
using System.Collections.Generic;
using System.IO;

namespace Taxonomie2CSVWrapper_BL
{
    public class Tax2CSVParameter
    {
        public List<FileInfo> Files2Convert { get; set; }
        public DirectoryInfo TargetDirectory { get; set; }
        public Tax2CSVParameter()
        {
            
        }
        
    }
}
