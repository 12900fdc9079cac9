/*
 * Maps a producer model to its view model type: RegisterInfo gives a RegisterInfoVM, TSEInfo gives
 * a TSEInfoVM, and null gives null. Any other ADataProducerInfo subtype throws
 * ArgumentOutOfRangeException, so a new producer type needs its own branch here.
 */
using System;

using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;

namespace GUI_Common_Journal.JournalModels.General.Interpreter.JournalMetadata.JournalProducer
{
    public static class JournalProducerVMFactory
    {
        public static AJournalProducerInfoVM Build(ADataProducerInfo pModel)
        {
            if (pModel == null)
            {
                return null;
            }

            if (pModel is Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer.RegisterInfo)
            {
                return new RegisterInfoVM(pModel as Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer.RegisterInfo);
            }

            if (pModel is TSEInfo)
            {
                return new TSEInfoVM(pModel as TSEInfo);
            }

            throw new ArgumentOutOfRangeException();
        }
    }
}
