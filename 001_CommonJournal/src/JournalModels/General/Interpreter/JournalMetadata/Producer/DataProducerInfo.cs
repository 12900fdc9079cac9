/*
 * Models the devices and software that produced journal data. ADataProducerInfo holds
 * manufacturer, version, serial and description, and identifies a producer by serial, version and
 * manufacturer together. DataProducerList keeps producers in insertion order, so its "last"
 * lookups scan from the end to find the most recently added register or TSE. Its completeness
 * filter and version comparison pick the newest fully described register. RegisterInfoList adds
 * only registers not already present under that same identity.
 */
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer
{
    public class RegisterInfoList : List<RegisterInfo>
    {
        /// <summary>
        /// Called on a RegisterInfoList, this matches by serial, version and manufacturer instead
        /// of reference equality. Null items are skipped, and a null argument yields false.
        /// </summary>
        public bool Contains(RegisterInfo pOther)
        {
            foreach (RegisterInfo register in this)
            {
                if ((register != null) &&
                    (register.EqualsOther(pOther)))
                {
                    return true;
                }
            }

            return false;
        }

        public void AddIfNotExists(RegisterInfo pOther)
        {
            if (!Contains(pOther))
            {
                Add(pOther);
            }
        }
    }

    public abstract class ADataProducerInfo
    {
        protected ADataProducerInfo(string pManufacturer,
                                    string pVersion)
        {
            Manufacturer = pManufacturer;
            SoftwareVersion = pVersion;
        }

        public string Manufacturer { get; set; }

        public string SoftwareVersion { get; set; }

        public string Serial { get; set; }

        public string Description { get; set; }

        public override string ToString()
        {
            string erg = "";
            erg += Manufacturer;

            erg += "\nVersion: " + SoftwareVersion;
            erg += "\nSerial: " + Serial;
            erg += "\nDescription: " + Description;

            return erg;
        }

        /// <summary>
        /// Description is not part of identity, so producers with the same serial, version and
        /// manufacturer count as the same even when their descriptions differ. String == compares
        /// by value, so two null serials match.
        /// </summary>
        public bool EqualsOther(ADataProducerInfo pEntryDataProducer)
        {
            if (pEntryDataProducer == null)
            { return false; }

            if ((Serial == pEntryDataProducer.Serial) &&
                (SoftwareVersion == pEntryDataProducer.SoftwareVersion) &&
                (Manufacturer == pEntryDataProducer.Manufacturer))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A producer is complete when its serial and manufacturer are present and its software
        /// version parses to a non-zero version.
        /// </summary>
        public bool IsComplete()
        {
            return (!String.IsNullOrEmpty(Serial) &&
                    !String.IsNullOrEmpty(Manufacturer) &&
                    SoftwareVersionComplete());
        }

        private bool SoftwareVersionComplete()
        {
            try
            {
                Helper_Versioning.DataTypes.SoftwareVersionNumber version =
                    new Helper_Versioning.DataTypes.SoftwareVersionNumber(SoftwareVersion);

                // A zero version such as 0.0.0 counts as not filled in.
                if (version.IsZeroVersion()) return false;

                RegisterInfo registerInfo = this as RegisterInfo;
                if (registerInfo != null)
                {
                    // Registers of this one model also need a minor version of at least 10: 1.9.5
                    // fails, while 1.10.0 passes.
                    if ((registerInfo.CashregisterModel == "ECR120") &&
                         (version.Minor < 10))
                    {
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception while parsing SoftwareVersion makes the producer incomplete
                // instead of propagating.
                return false;
            }
            return true;
        }
    }

    public class DataProducerList : List<ADataProducerInfo>
    {
        public bool ContainsDataProducer(ADataProducerInfo pEntryDataProducer)
        {
            foreach (ADataProducerInfo item in this)
            {
                if ((item != null) &&
                    (item.EqualsOther(pEntryDataProducer)))
                {
                    return true;
                }
            }

            return false;
        }

        public RegisterInfo GetLastCashregisterInfo()
        {
            // Walks backwards so the most recently added register wins; null items fail the type
            // test and are skipped.
            for (int i = Count - 1; i >= 0; i--)
            {
                ADataProducerInfo item = this[i];
                if (item is RegisterInfo)
                {
                    return item as RegisterInfo;
                }
            }
            return null;
        }

        public List<RegisterInfo> GetAllCashregisterInfo()
        {
            List<RegisterInfo> erg = new List<RegisterInfo>();

            foreach (ADataProducerInfo item in this)
            {
                if (item is RegisterInfo)
                {
                    RegisterInfo registerInfo = item as RegisterInfo;
                    // Only registers that pass IsComplete are collected, in list order, and an
                    // empty list is returned when none qualify.
                    if (registerInfo.IsComplete())
                    {
                        erg.Add(registerInfo);
                    }
                }
            }

            return erg;
        }

        public RegisterInfo GetNewestCompleteCashregisterInfo()
        {
            List<RegisterInfo> allCashregisterInfos = GetAllCashregisterInfo();
            if (allCashregisterInfos == null) return null;

            RegisterInfo erg = null;
            foreach (RegisterInfo registerInfo in allCashregisterInfos)
            {
                if (registerInfo != null)
                {
                    if (erg == null)
                    {
                        erg = registerInfo;
                    }
                    else
                    {
                        // Here versions are parsed from SoftwareName, not SoftwareVersion. A
                        // candidate replaces the current best only when it is strictly newer, so
                        // among equal versions the earliest one in the list is kept.
                        Helper_Versioning.DataTypes.SoftwareVersionNumber newVersion =
                            new Helper_Versioning.DataTypes.SoftwareVersionNumber(registerInfo.SoftwareName);
                        Helper_Versioning.DataTypes.SoftwareVersionNumber ergVersion =
                            new Helper_Versioning.DataTypes.SoftwareVersionNumber(erg.SoftwareName);

                        if (ergVersion.SmallerThan(newVersion.Major, newVersion.Minor, newVersion.FixLevel))
                        {
                            erg = registerInfo;
                        }
                    }
                }
            }

            return erg;
        }

        public TSEInfo GetLastTSEInfo()
        {
            for (int i = Count - 1; i >= 0; i--)
            {
                ADataProducerInfo item = this[i];
                if (item is TSEInfo)
                {
                    return item as TSEInfo;
                }
            }
            return null;
        }

        public string GetLastCashregisterSerial()
        {
            RegisterInfo lastCashregisterInfo = GetLastCashregisterInfo();
            if (lastCashregisterInfo != null)
            {
                return lastCashregisterInfo.Serial;
            }
            // Returns an empty string, not null, when the list holds no register.
            return "";
        }


        public override string ToString()
        {
            string erg = "";

            foreach (ADataProducerInfo item in this)
            {
                if (item != null)
                {
                    // Each producer's multi-line text is followed by a newline, and null entries
                    // are left out.
                    erg += item + "\n";
                }
            }

            return erg;
        }
    }
}
