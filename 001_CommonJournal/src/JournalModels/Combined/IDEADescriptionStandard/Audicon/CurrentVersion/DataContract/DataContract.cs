/*
 * Builds and writes the contract document stored next to the exported tables. The model-based
 * constructor fills fixed flags and takes the version text from the AKO model's metadata. Write
 * serializes the object as XML into data_contract.ako in the given directory.
 */
using System.IO;
using System.Xml.Serialization;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.DataContract
{
    public class DataContract
    {
        /// <summary>
        /// Needed by XmlSerializer, which requires a public parameterless constructor to create
        /// instances.
        /// </summary>
        public DataContract()
        {
        }

        public DataContract(AudiconAKODK pAKOModel)
        {
            DataModelVersion = pAKOModel.JournalDataModelMetadata.Version.ToString();
            PartnerID = "000000";
            MoreThanOneCashRegister = false;
            CheckClosingNumber = true;

            SequenceNumbers = new SequenceNumbers()
            {
                isRunningNumber = true,
                unique = true

            };

            ReceiptNumbers = new ReceiptNumbers()
            {
                isRunningNumber = true

            };
        }

        public string DataModelVersion { get; set; }
        public string PartnerID { get; set; }
        public bool MoreThanOneCashRegister { get; set; }
        public bool CheckClosingNumber { get; set; }
        public SequenceNumbers SequenceNumbers { get; set; }
        public ReceiptNumbers ReceiptNumbers { get; set; }

        public FileInfo Write(string pDir)
        {
            // The file name is joined with a literal backslash, so this forms a Windows path; pDir
            // is used exactly as given.
            var strFileName = pDir + "\\data_contract.ako";
            // An empty default namespace leaves the serialized elements unqualified.
            var objInvocationSerializer = new XmlSerializer(typeof(DataContract), "");
            TextWriter objStreamWriter = new StreamWriter(strFileName);
            objInvocationSerializer.Serialize(objStreamWriter, this);
            objStreamWriter.Close();
            return new FileInfo(strFileName);
        }
    }
}
