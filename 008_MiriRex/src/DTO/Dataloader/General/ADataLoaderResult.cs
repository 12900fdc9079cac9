/*
 * Base for all loader results: flags for whether the data is already managed and whether it is
 * supported, the last access date, the producer of the data and the loaded files. Of these, only
 * the date and the producer take part in XML serialization.
 */
using Common_Journal.Helper.JournalLoader;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;
using System;
using System.Xml.Serialization;

namespace MiriRex.DTO.Dataloader.General
{
    public abstract class ADataloaderResult
    {
        [XmlIgnore]
        public bool DataAlreadyManaged { get; set; }

        [XmlIgnore]
        public bool DataSupported { get; set; }

        /// <summary>
        /// CashregisterDataResultList uses this to pick the newer of two results with the same
        /// serial.
        /// </summary>
        public DateTime LastAccessDate { get; set; }

        public ADataProducerInfo DataProducer { get; set; }

        [XmlIgnore]
        public JournalFiles LoadedFiles { get; set; }

        public override string ToString()
        {
            return ""
                   + "Managed: " + DataAlreadyManaged + "\n"
                   + "Supported: " + DataSupported + "\n"
                   + "Last access: " + LastAccessDate + "\n"
                   + "Origin: " + DataProducer + "\n"
                   + "Files: " + LoadedFiles + "\n";
        }
    }
}
