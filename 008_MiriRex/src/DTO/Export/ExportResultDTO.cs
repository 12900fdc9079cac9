using MiriRex.DTO.Cashregister;

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace MiriRex.DTO.Export
{
    /// <summary>
    /// object for recording details of an export activity
    /// <para>object must be serializable because path of serialization
    ///  is used as recording place for export histories.</para>
    /// </summary>
    [Serializable]
    public class ExportResultDTO
    {
        /// <summary>belong to</summary>
        [XmlIgnore]
        public ElectronicCashRegisterDTO BelongsToRegister { get; set; }

        /// <summary>date of export</summary>
		public DateTime ExportDate { get; set; }

        /// <summary>parameter for export</summary>
        public ExportParamterDTO Parameter { get; set; }

        /// <summary>list of all created files during export</summary>
		[XmlIgnore]
        public List<FileInfo> ExportFiles { get; set; }

        /// <summary>the directory that contains all export files</summary>
        public string ExportDirectory { get; set; }
    }
}
