/*
 * Holds the interpretation parameters for a view and turns the selected months into the model's
 * date filter on export. ToDataTransferObject creates a default parameter object when none is set.
 * When a month selection exists, it overwrites DateFilter with the selection's time range; without
 * one, the current DateFilter is kept. The model is returned, not copied, so the export also
 * changes the stored parameters.
 */
using System;
using Common_Journal.ExceptionHandling;
using Common_Journal.JournalModels.General;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.General.Export.Parameter;
using GUI_Common_Journal.JournalModels.General.Interpreter.Index;
using GUI_Common_Journal.JournalModels.General.Interpreter.JournalMetadata;

namespace GUI_Common_Journal.JournalModels.General.Interpreter.InterpretationParameter
{
    using InterpretationParameter = Common_Journal.JournalModels.General.InterpretationParameter;

    public class InterpretationParameterVM : ABaseVM, IConvertableViewModel<InterpretationParameter>
    {
        private DateSelectionByMonthVM mAvailableMonths;

        private JournalIndexVM Index { get; set; }


        public InterpretationParameterVM(InterpretationParameter pModel, JournalIndexVM pIndex)
        {
            Index = pIndex;
            SetValues(pModel);
        }

        public DateSelectionByMonthVM AvailableMonths
        {
            get => mAvailableMonths;
            set { mAvailableMonths = value; ThrowPropertyChangedEvent(nameof(AvailableMonths)); }

        }

        #region IConvertableViewModel

        public InterpretationParameter Model { get; set; }

        public void SetValues(InterpretationParameter pModel)
        {
            Model = pModel;
        }

        public InterpretationParameter ToDataTransferObject()
        {
            if(Model == null)
            { 
                Model = new InterpretationParameter();
            }

            // AvailableMonths starts out null, because neither the constructor nor SetValues
            // assigns it. The filter is therefore taken only after a selection has been assigned
            // through the property.
            if (AvailableMonths != null)
            {
                Model.DateFilter = AvailableMonths.GetAsTimeRange();
            }

            return Model;
        }

        #endregion

    }
}
