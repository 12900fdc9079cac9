/*
 * Parses a fixed-layout binary info block of at least 512 bytes into a TSEInfoContent, reading
 * each field from a fixed byte offset. Interprete(FileInfo) reads the whole file and passes it to
 * Interprete(ByteList), which checks the length and then fills each property inside its own
 * try/catch, so a field that fails to parse is left unassigned while the others still fill.
 * Version data is assembled by InterpreteVersionInformation from Bytes2SoftwareVersionNumber and
 * InterpreteFormfactor. Flag bytes are expanded to bit arrays and reversed before use, and the
 * stored Unix timestamp goes through UnixTimeStampToDateTime.
 */
using System;
using System.Linq;
using System.IO;
using CytaNex.Helper.ByteList;
using CytaNex.Helper;

namespace BribeLix.FileInterpreter.WormInfo
{
    public static class TSEInfoFileInterpreter
    {
        #region public

        public static Data.TSEInfoContent Interprete(ByteList pFile)
        {
            Data.TSEInfoContent tRet = new Data.TSEInfoContent();
          
            ByteList tPlainContent = new ByteList(pFile);

            //check if 512 bytes available
            if (tPlainContent.Count < 512)
            {
                // Only a lower bound is enforced, so longer input is accepted. 512 bytes covers
                // the furthest fixed field, the description that ends at byte 416.
                throw new Exception("Size of TSE-Info not match");
            }

            // Any exception from the version helpers, including an unknown form factor string, is
            // swallowed here and Version stays unassigned.
            try
            {
                tRet.Version = InterpreteVersionInformation(tPlainContent);
            }
            catch
            {

            }

            try
            {
                tRet.CustomID = tPlainContent.GetRangeAsAscii(0, 4);
            }
            catch
            {

            }

            try
            {
                // This 16-byte region at offset 4 is read again further down. Its first three
                // characters decide FWType.
                tRet.UniqueID = tPlainContent.GetRangeAsAscii(4, 16);
            }
            catch
            {

            }

            try
            {
                tRet.Capacity = tPlainContent.GetRangeAsInt32(20);
            }
            catch
            {

            }

            try
            {
                tRet.CapacityUsed = tPlainContent.GetRangeAsInt32(24);
            }
            catch
            {

            }

            try
            {
                ByteList tSecuritySettings = tPlainContent.GetBytesByOffset(28, 1);

                // The result is null-checked here. The flag bytes at 31 and 32 below rely on the
                // catch instead, because indexing a null result throws there.
                if (tSecuritySettings != null)
                {
                    var tBitArray = ConvertHelper.ByteToBitArray(tSecuritySettings[0]);
                    if (tBitArray != null)
                    {
                        // ByteToBitArray's output is reversed, so TSESecurity receives the bits in
                        // the opposite order from the helper.
                        Array.Reverse(tBitArray);

                        tRet.TSESecurity = new Data.TSESecurity(tBitArray);
                    }
                }
            }
            catch
            {

            }

            try
            {
                byte tVal = tPlainContent.GetByteByOffset(29);

                // A C# cast from byte to enum does not throw for undefined values, so an
                // unexpected byte is stored as an unnamed enum value.
                tRet.InitializationState = (Data.TSEInitializationState)tVal;

            }
            catch
            {

            }

            try
            {
                byte tVal = tPlainContent.GetByteByOffset(30);

                tRet.DataImportInitialized = (Data.DataImportInitialized)tVal;

            }
            catch
            {

            }

            try
            {

                // A null result or an empty bit array throws here and is caught, leaving
                // SpecialFeatures unassigned.
                var tDummy = ConvertHelper.ByteToBitArray(tPlainContent.GetBytesByOffset(31, 1)[0]);
                Array.Reverse(tDummy);

                tRet.SpecialFeatures = new Data.SpecialFeatures(tDummy);

            }
            catch
            {

            }

            try
            {

                tRet.LastHeaderBlockIndex = (tPlainContent.GetRangeAsInt32(102));
            }
            catch
            {
                
            }

            try {

                // The 32 bytes at 256..287 are kept as raw bytes rather than decoded.
                tRet.TSESerial = (tPlainContent.GetBytesByOffset(256,32));
            }
            catch
            {

            }

            try
            {
                tRet.TSEDescription = tPlainContent.GetRangeAsAscii(288, 128) ;
            }
            catch
            {

            }
            try
            {
                var tDummy = ConvertHelper.ByteToBitArray(tPlainContent.GetBytesByOffset(32, 1)[0]);
                Array.Reverse(tDummy);

                // After reversal, index 0 is PUKChanged, 1 is AdminPinChanged and 2 is
                // TimeAdminPinChanged. The bit array needs at least three entries.
                tRet.InitialPasswordState = new Data.InitialPasswordState() { PUKChanged = tDummy[0], AdminPinChanged = tDummy[1], TimeAdminPinChanged = tDummy[2] };
            }
            catch
            {

            }
            try
            {
                var tDummy = (tPlainContent.GetBytesByOffset(64, 8));
                tDummy.Reverse();
                // BitConverter.ToInt64 reads the array in the host's byte order and needs 8 bytes
                // starting at index 0.
                var tUnixTimeStamp = BitConverter.ToInt64(tDummy.ToArray(), 0);

                // The value is taken as seconds since 1970-01-01 UTC.
                tRet.CertificateExpirationDate = UnixTimeStampToDateTime(tUnixTimeStamp);
            }
            catch
            {

            }

            try
            {
                // The 8 bytes at offset 72 are stored as TarExportSize.
                var tCertificateLifeTime = tPlainContent.GetRangeAsInt64(72);
                tRet.TarExportSize = tCertificateLifeTime;
            }
            catch
            {

            }

            try
            {
                tRet.RegisteredClients = tPlainContent.GetRangeAsInt32(56);
            }
            catch
            {

            }
            try
            {
                tRet.MaxRegisteredClients = tPlainContent.GetRangeAsInt32(60);
            }
            catch
            {

            }
   
            try
            {
                tRet.StartedTransactions = tPlainContent.GetRangeAsInt32(40);
            }
            catch
            {

            }
            try
            {
                tRet.MaxStartedTransactions = tPlainContent.GetRangeAsInt32(44);
            }
            catch
            {

            }


            try
            {
                tRet.MaxUpdateDelay = tPlainContent.GetRangeAsInt32(98);
            }
            catch
            {

            }

            try
            {
                tRet.MaxTimeSynchronizationDelay = tPlainContent.GetRangeAsInt32(94);
            }
            catch
            {

            }

            try
            {
                tRet.CreatedSignatures = tPlainContent.GetRangeAsInt32(48);
            }
            catch
            {

            }
            try
            {
                tRet.MaxSignatures = tPlainContent.GetRangeAsInt32(52);
            }
            catch
            {

            }

            try
            {

                // The byte at 106 gives the key length, and the key bytes follow it directly. For
                // example, a length of 65 takes bytes 107..171.
                int tKeyLength = tPlainContent.GetRangeAsInt8(106);
                tRet.PublicKey = tPlainContent.GetRangeAsPlainBytes(107, tKeyLength);
            }
            catch
            {

            }



            try
            {
                // The comparison ignores case, so "DEV" and "dev" both give Developement. Any
                // other prefix leaves FWType unassigned.
                string tDev = tPlainContent.GetRangeAsAscii(4, 3);

                if (!string.IsNullOrEmpty(tDev))
                {
                    string tcompare = tDev.ToLower();

                    if (tcompare == "dev")
                    {
                        tRet.FWType = Data.FWType.Developement;
                    }
                    else if (tcompare == "rls")
                    {
                        tRet.FWType = Data.FWType.ProductionReady;
                    }
                    else if (tcompare == "tst")
                    {
                        tRet.FWType = Data.FWType.InternalTest;
                    }

                }
            }
            catch
            {

            }

            return tRet;
        }



        #endregion

        #region privates

        /// <summary>
        /// Returns null for null input. Other failures throw, and Interprete's catch absorbs them.
        /// Hardware, firmware and form factor come from three consecutive 4-byte fields at 80, 84
        /// and 88.
        /// </summary>
        private static Data.SwissbitVersion InterpreteVersionInformation(ByteList pPlainContent)
        {
            Data.SwissbitVersion tRet = new Data.SwissbitVersion();

            if (pPlainContent == null)
            {
                return null;
            }

            // The identifier bytes at 36 serve only as a null check that the region can be read.
            // Their value is not used.
            ByteList tIdentifier = pPlainContent.GetRangeAsPlainBytes(36, 4);

            if (tIdentifier == null)
            {
                throw new Exception("Could not fetch version from TSE-Info");
            }

            ByteList tHardwareVersion = pPlainContent.GetRangeAsPlainBytes(80, 4);
            tRet.Hardware = Bytes2SoftwareVersionNumber(tHardwareVersion);

            ByteList tFirmwareVersion = pPlainContent.GetRangeAsPlainBytes(84, 4);
            tRet.Firmware = Bytes2SoftwareVersionNumber(tFirmwareVersion);

            ByteList tFormFactor = pPlainContent.GetRangeAsPlainBytes(88, 4);
            tRet.FormFactor = InterpreteFormfactor(tFormFactor);


            return tRet;


        }

        private static Data.BribelixFormFactor InterpreteFormfactor(ByteList pPlainBytes)
        {
            if (pPlainBytes == null)
            {
                return Data.BribelixFormFactor.Unknown;
            }

            string tFormFactor = pPlainBytes.ReadAsString(0);

            if (string.IsNullOrEmpty(tFormFactor))
            {
                return Data.BribelixFormFactor.Unknown;
            }

            // Enum.Parse is case-sensitive and throws ArgumentException when the string matches no
            // member. That exception discards the whole version object in the caller.
            return (Data.BribelixFormFactor)Enum.Parse(typeof(Data.BribelixFormFactor), tFormFactor);

        }

        private static Helper_Versioning.DataTypes.SoftwareVersionNumber Bytes2SoftwareVersionNumber(ByteList pVersionBytes)
        {
            if (pVersionBytes == null)
            {
                return null;
            }

            // Exactly four bytes are required. A null input returns null, but any other length
            // throws.
            if (pVersionBytes.Count != 4)
            {
                throw new Exception("Version has unexpected length");
            }

            Helper_Versioning.DataTypes.SoftwareVersionNumber tRet =
                            new Helper_Versioning.DataTypes.SoftwareVersionNumber();

            // The layout is a 2-byte major number, then 1 byte each for minor and fix level.
            tRet.Major = pVersionBytes.GetRangeAsInt(0, 2); //2 bytes
            tRet.Minor = pVersionBytes.GetRangeAsInt(2, 1); //1 byte
            tRet.FixLevel = pVersionBytes.GetRangeAsInt(3, 1);  //1 byte

            return tRet;
        }


        #endregion


        #region converting

        public static DateTime UnixTimeStampToDateTime(double pUnixTimeStamp)
        {
            // Unix timestamp is seconds past epoch
            System.DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
            // The result is converted to the machine's local time zone, so the same input gives
            // different clock times on different hosts. For example, 86400 is 1970-01-02 00:00 UTC
            // before the conversion. Values outside DateTime's range throw, which the caller's
            // catch absorbs.
            dtDateTime = dtDateTime.AddSeconds(pUnixTimeStamp).ToLocalTime();
            return dtDateTime;
        }

        #endregion

        public static Data.TSEInfoContent Interprete(FileInfo pNfoFile)
        {
            // A missing file returns null instead of throwing. A file shorter than 512 bytes still
            // throws from the ByteList overload.
            if (pNfoFile == null || !pNfoFile.Exists)
            {
                return null;
            }

            return TSEInfoFileInterpreter.Interprete(new ByteList(File.ReadAllBytes(pNfoFile.FullName)));
        }
    }
}
