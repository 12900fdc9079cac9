/*
 * Journal metadata producer that passes all constructor values to AJournalDataProducer and
 * describes itself by its Time and Serial.
 */
using System;

namespace Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer
{
    public class RegisterInfo : AJournalDataProducer
    {
        public RegisterInfo(byte[] pV0, byte[] pSerial, DateTime pStartupTime, DateTime pTime, TimeZoneInfo pTimeZoneInfo) : base(pV0, pSerial, pStartupTime, pTime, pTimeZoneInfo)
        {
            
        }

        public override string ToString()
        {
            return "Registry Info at " + Time + " for TSE Serial " + Serial;
        }
    }
}
