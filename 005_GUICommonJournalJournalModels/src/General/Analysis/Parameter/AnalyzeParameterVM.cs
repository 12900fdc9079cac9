/*
 * Keeps the analysis type and interval picked in the UI for an AnalyzeParameter, and writes them
 * back into that model when asked. SetValues only stores the model reference and does not fill the
 * two selections from it. ToDataTransferObject copies the current selections into the model and
 * returns that same instance. If no model was set, it creates one first.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.EnumSelection;
using Common_Journal.JournalModels.General.Analysis;
using Common_Journal.JournalModels.General.Analysis.AnalysisParameter;
using Common_Journal.JournalModels.General.Analysis.Types;

namespace GUI_Common_Journal.JournalModels.General.Analysis.Parameter
{
    public class AnalyzeParameterVM : ABaseVM, IConvertableViewModel<AnalyzeParameter>
    {
        private EnumSelectionVM<AnalysisType> mTypeSelection;
        private EnumSelectionVM<AnalysisInterval> mIntervalSelection;

        public AJournalAnalyzerVM Owner { get; set; }

        public AnalyzeParameterVM(AJournalAnalyzerVM pOwner)
        {
            Owner = pOwner;
        }

        public EnumSelectionVM<AnalysisType> TypeSelection
        {
            get
            {
                // Created on first read without a change notification, so this getter never
                // returns null, even after the setter was given null.
                if (mTypeSelection == null)
                {
                    mTypeSelection = new EnumSelectionVM<AnalysisType>();
                }
                return mTypeSelection;
            }
            set
            {
                mTypeSelection = value;
                ThrowPropertyChangedEvent("TypeSelection");
            }
        }



        public EnumSelectionVM<AnalysisInterval> IntervalSelection
        {
            get
            {
                if (mIntervalSelection == null)
                {
                    mIntervalSelection = new EnumSelectionVM<AnalysisInterval>();
                }
                return mIntervalSelection;
            }
            set
            {
                mIntervalSelection = value;
                ThrowPropertyChangedEvent("IntervalSelection");
            }
        }

        public AnalyzeParameter Model { get; set; }

        public void SetValues(AnalyzeParameter pModel)
        {
            Model = pModel;
        }

        public AnalyzeParameter ToDataTransferObject()
        {
            // Without a prior SetValues a new AnalyzeParameter is made and kept, so later calls
            // update and return that same object.
            if (Model == null)
            {
                Model = new AnalyzeParameter();
            }

            if(IntervalSelection != null)
            {
                Model.AnalysisInterval = IntervalSelection.GetEnum();
            }

            if(TypeSelection != null)
            {
                Model.AnalysisType = TypeSelection.GetEnum();
            }

            return Model;
        }
    }
}
