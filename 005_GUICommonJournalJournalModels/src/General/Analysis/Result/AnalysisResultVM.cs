/*
 * Presents an AnalyzeResult as a captioned item whose data points are wrapped on demand in a
 * DataPointListVM. SetValues swaps the model and drops the cached wrapper.
 */
using Common_Journal.JournalModels.General.Analysis.AnalysisResult;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.General.Analysis.Result
{
    /// <summary>
    /// One analysis result: its data points as a table, captioned with type and interval.
    /// </summary>
    public class AnalysisResultVM : ABaseVM, IConvertableViewModel<AnalyzeResult>
    {
        private DataPointListVM<string, string> mDatapoints;

        public AnalysisResultVM(AnalyzeResult pModel)
        {
            SetValues(pModel);
        }

        public AnalyzeResult Model { get; set; }

        /// <summary>
        /// Built on first read and cached; while the model has no data points, the result is null
        /// and nothing is cached.
        /// </summary>
        public DataPointListVM<string, string> Datapoints =>
            mDatapoints ?? (Model?.Datapoints == null ? null : mDatapoints = new DataPointListVM<string, string>(Model.Datapoints));

        public void SetValues(AnalyzeResult pModel)
        {
            Model = pModel;
            // Dropping the cache makes the next Datapoints read wrap the new model's points.
            mDatapoints = null;
            if (pModel?.Parameter != null)
            {
                // Without a parameter, the previous caption stays, e.g. "type / interval" from an
                // earlier model.
                Caption = pModel.Parameter.AnalysisType + " / " + pModel.Parameter.AnalysisInterval;
            }
        }

        public AnalyzeResult ToDataTransferObject()
        {
            return Model;
        }
    }
}
