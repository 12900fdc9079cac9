/*
 * Records the outcome of one integration action: what was done, a description, the target path,
 * the date, a success flag, the files touched and the data point involved.
 */
using System;
using System.Xml.Serialization;
using MiriRex.Enum;

namespace MiriRex.DTO.Dataloader.Integration
{
    [Serializable]
    public class IntegrationResult
    {
        /// <summary>
        /// The action is held as an int behind the enum property, and the casts pass any integer
        /// through unchanged.
        /// </summary>
        private int mIntegrationActionAsInt;

        public IntegrationAction IntegrationAction
        {
            get { return (IntegrationAction) mIntegrationActionAsInt; }
            set { mIntegrationActionAsInt = (int) value; }
        }

        public string Description { get; set; }

        public string IntegrationPath { get; set; }

        public DateTime IntegrationDate { get; set; }

        public bool Success { get; set; }

        /// <summary>
        /// Not written by XML serialization, so a deserialized result has no touched-file list.
        /// </summary>
        [XmlIgnore]
        public TouchedFileList TouchedFileList { get; set; }

        public IntegrationDataPoint IntegrationDataPoint { get; set; }

        /// <summary>
        /// The data point is not part of this text.
        /// </summary>
        public override string ToString()
        {
            return ""
                   + "Action: " + IntegrationAction + "\n"
                   + "Description: " + Description + "\n"
                   + "IntegrationPath: " + IntegrationPath + "\n"
                   + "Date: " + IntegrationDate + "\n"
                   + "Success: " + Success + "\n"
                   + "Touched files: " + TouchedFileList + "\n"
                ;
        }
    }
}
