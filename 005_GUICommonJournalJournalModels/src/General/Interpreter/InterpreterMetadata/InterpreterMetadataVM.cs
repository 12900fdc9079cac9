/*
 * Turns interpreter metadata into display text. SetValues replaces a null model with a default
 * one, formats its duration, copies the number of interpreted entries and combines both into a
 * one-line summary. Each property setter raises PropertyChanged, so one SetValues call sends three
 * notifications.
 */
using Common_Journal.Helper.Converter;
using Common_Journal.JournalModels.General.Interpreter.InterpreterMetadata;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.General.Interpreter.InterpreterMetadata
{
    using InterpreterMetadataModel = Common_Journal.JournalModels.General.Interpreter.InterpreterMetadata.InterpreterMetadata;

    public class InterpreterMetadataVM : ABaseVM, IConvertableViewModel<InterpreterMetadataModel>
    {
        private string mDurationAsString;
        private int mEntriesInterpreted;
        private string mAsString;
        public InterpreterMetadataVM(InterpreterMetadataModel pModel)
        {
            SetValues(pModel);
        }

        #region IConvertableViewModel

        public InterpreterMetadataModel Model { get; set; }

        public InterpreterMetadataModel ToDataTransferObject()
        {
            return Model;
        }

        public void SetValues(InterpreterMetadataModel pModel)
        {
            if (pModel == null)
            {
                pModel = new InterpreterMetadataModel();
            }

            Model = pModel;

            DurationAsString = ConvertHelper.SpanToString(Model.Duration);
            EntriesInterpreted = Model.EntriesInterpreted;
            // The summary is built after the two properties are set because it reads them. For 42
            // entries the text is "Interpreted 42 entries in " followed by the formatted duration.
            // Setting EntriesInterpreted or DurationAsString directly later does not rebuild this
            // summary.
            AsString =  "Interpreted " + EntriesInterpreted + " entries in " + DurationAsString;
        }

        #endregion

        #region FrontendProperties

        public string AsString
        {
            get => mAsString;
            set { mAsString= value; ThrowPropertyChangedEvent(nameof(AsString)); }
        }

        public int EntriesInterpreted
        {
            get => mEntriesInterpreted;
            set { mEntriesInterpreted = value; ThrowPropertyChangedEvent(nameof(EntriesInterpreted)); }
        }

        public string DurationAsString
        {
            get => mDurationAsString;
            set { mDurationAsString = value; ThrowPropertyChangedEvent(nameof(DurationAsString)); }
        }


        #endregion

    }
}
