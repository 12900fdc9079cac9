using System;
using System.Linq;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.List;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.General.List.GroupedList.Group;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.General.List.GroupedList {
    /// <summary>
    /// The measures of a report, each wrapped in the view model that takes its type, grouped by
    /// the abstract family of that view model (tax, turnover, drawer, ...). Groups appear in the
    /// order of their first measure.
    /// </summary>
    public class GroupedMeasureListVM : ListVM<MeasureGroupVM> {
        public GroupedMeasureListVM(MeasureList pModel, AReportWithMeasuresVM pOwner) {
            Owner = pOwner;
            MeasureModel = pModel;
            if (pModel == null) {
                return;
            }
            foreach (AMeasure measure in pModel) {
                AMeasureVM vm = BuildMeasure(measure, pOwner);
                if (vm != null) {
                    GetGroup(vm.GetType()).AddMeasure(vm);
                }
            }
        }

        public AReportWithMeasuresVM Owner { get; set; }

        public MeasureList MeasureModel { get; set; }

        /// <summary>
        /// Null for a null measure or one that no view model takes.
        /// </summary>
        public static AMeasureVM BuildMeasure(AMeasure pMeasure, AReportWithMeasuresVM pOwner) {
            return ViewModelByModelType<AMeasureVM, AReportWithMeasuresVM>.Build(pMeasure, pOwner);
        }

        private MeasureGroupVM GetGroup(Type pMeasureVMType) {
            Type family = pMeasureVMType;
            while (family.BaseType != null && family.BaseType != typeof(AMeasureWithCounterVM) && family.BaseType != typeof(AMeasureVM)) {
                family = family.BaseType;
            }
            MeasureGroupVM group = Items.FirstOrDefault(g => g.GroupDataType == family);
            if (group == null) {
                group = new MeasureGroupVM { GroupDataType = family, Caption = family.Namespace?.Split('.').Last() };
                group.SetVisible();
                Add(group);
            }
            return group;
        }
    }
}
