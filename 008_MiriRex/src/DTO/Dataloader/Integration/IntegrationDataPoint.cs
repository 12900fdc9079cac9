/*
 * One numbered integration point with its files and root directory.
 */
using Common_Journal.General;

namespace MiriRex.DTO.Dataloader.Integration
{
    public class IntegrationDataPoint
    {
        public int Number { get; set; }

        public FileInfoList Files { get; set; }

        public string RootDir { get; set; }

        /// <summary>
        /// The text is "#" plus the number, with the file list appended only when it is set;
        /// RootDir is left out.
        /// </summary>
        public override string ToString()
        {
            string wString = "#" + Number + " ";
            if (Files != null)
            {
                wString +=
                    "Files: " + Files;
            }

            return wString;
        }
    }
}
