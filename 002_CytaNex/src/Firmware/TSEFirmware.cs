/*
 * Pairs a firmware file on disk with its software version number.
 */
using Helper_Versioning.DataTypes;
using System;
using System.IO;

namespace CytaNex.Firmware
{
    public class TSEFirmware
    {
        public SoftwareVersionNumber Version { get; set; }

        public FileInfo File { get; set; }

    }
}
