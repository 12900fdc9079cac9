/*
 * Fills a string list with three fixed serial values, kept in insertion order, and selects the
 * first one so a new instance always has a selection.
 */
using TSE_GUICommon.General;
using TSE_GUICommon.General.List;

namespace MD_TSE_GUI.VM.TSE.TestHelper.StateCreator.Parameter.SerialSelection {
    /// <summary>
    /// for all serial's
    /// </summary>
    public class SerialSelectionVM : ListVM<string> {

        public SerialSelectionVM() {
            Init();
        }

        private void Init() {
            Add("ECR12012345678");
            Add("ECR22012345678");
            Add("12345678901234");

            SelectFirstItem();
        }
    }

}
