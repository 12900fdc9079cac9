/*
 * A bindable list of AnalysisResultVM items that adds nothing beyond what ListVM provides.
 */
using System.Collections.Generic;

using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.General.Analysis.Result.List
{
    public class AnalysisResultListVM : ListVM<AnalysisResultVM>
    {
        public AnalysisResultListVM() : base()
        { }
    }
}
