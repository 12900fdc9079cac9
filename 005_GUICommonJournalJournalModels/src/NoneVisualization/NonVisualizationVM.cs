/*
 * Wraps a journal data model without any visual output: the model goes to AJournalDataModelVM, and
 * data-origin selection, debug and note visibility and the post-interpretation action are
 * overridden with empty bodies, so none of them does anything.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.DataModel;
using GUI_Common_Journal.JournalModels.General.Model;
using GUI_Common_Journal.JournalModels.General.Validation.Message.DataOrigin;

namespace GUI_Common_Journal.JournalModels.NoneVisualization
{
  public class NonVisualizationVM : AJournalDataModelVM
  {
    #region Construction

    public NonVisualizationVM(AJournalDataModel pModel) : base(pModel) { }

    #endregion  // Construction    

    #region Methods

    /// <summary>
    /// Both overloads ignore their argument, so a null data origin is accepted.
    /// </summary>
    public override void SelectDataByDataOrigin(DataOriginInfoVM pArgs)
    {
    }

    public override void SelectDataByDataOrigin(DataOriginInfo pDataOrigin)
    {
    }

    protected override void SetDebugInformationVisible(bool pShow)
    {
    }

    protected override void ShowNotesVisible(bool pShow)
    {
    }

    public override void RunAfterInterpretingAction()
    {

    }

    #endregion  // Methods
  }
}
