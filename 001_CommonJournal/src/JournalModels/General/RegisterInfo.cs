/*
 * Holds the settings that describe one register as plain settable properties. These cover the
 * register's identifiers, its VAT setting, the setup company's name and number, the parameter
 * version, licence and feature flags, and a sequence value. Two properties take their types
 * through the NextRalvefenJournalUpload extern alias. That lets this assembly refer to types in an
 * assembly that uses the same Common_Journal namespace names. No property is computed and none
 * checks another, so the instance holds whatever the filler assigned.
 */
extern alias NextRalvefenJournalUpload;

using Common_Journal.General.Credentials.General;
using Common_Journal.General.Enumerals;
using Common_Journal.Journal.General;
using Common_Journal.JournalModels;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;
using Common_Journal.JournalModels.Register.RegisterModel;
using RKSV_Library_Helper.JournalModels;
using System;


namespace Common_Journal.JournalModels.General
{
    public class RegisterInfo
    {

        public RegisterInfo()
        {

        }

        //1. Kassenident.nummer
        public string CashBoxId { get; set; }

        public string RegistrationUuid { get; set; }
        public string RegistrationTypeUuid { get; set; }

        public AIDEADescriptionModel JournalModelDescription { get; set; }

        public string KassIdnr { get; set; }
        //Standard2 = Mehrwertsteuersätze 1=20%,2=10%,3=13%,4=17%,5=0%,6=Sonstiger										
        public VatSettingJson VatSetting { get; set; }

        //4. Name und Anschrift des Aufstellungsunternehmens des Kassensystems
        public string AufstellendUnternehmerName { get; set; }

        //5. DVR - Nr.des Aufstellungsunternehmens Kassensystems
        public string AufstellendUnternehmerDvrNr { get; set; }

        //6. Verwendung sonstige Steuersätze 0 = nein, 1 = ja									
        public string Consultants { get; set; }

        /// <summary>
        /// The alias qualifier makes this Client resolve only in the assembly referenced under
        /// NextRalvefenJournalUpload. It resolves there even if the Common_Journal.Journal.General
        /// namespace imported above declares a type with the same name.
        /// </summary>
        public NextRalvefenJournalUpload::Common_Journal.Journal.General.Client ClientConf { get; set; }

        public string EmployeeId { get; set; }

        //7. Parameterversion bei dauerhafter Speicherung der Parameter in der Kasse									
        public long? Parameterversion { get; set; }

        //weitere Infos
        public long LinienEndTimeStampUtc { get; set; }

        public TerminalTypePayload Payload { get; set; }

        public string RegistrationIdent { get; set; }

        public string OrganisationUnitUuid { get; set; }

        public bool RksvEnabled { get; set; }

        public bool RegisterHasLicence { get; set; }

        public long? SqnRegister { get; set; }

        public string Version { get; set; }

        public string RegisterType { get; set; }

        /// <summary>
        /// Alias-qualified like ClientConf, so IPOSStore is taken from the aliased assembly.
        /// </summary>
        public NextRalvefenJournalUpload::Common_Journal.Journal.Register.IPOSStore TempPOSStore { get; set; }

        public bool Validate()
        {
            return true;

        }
    }
}
