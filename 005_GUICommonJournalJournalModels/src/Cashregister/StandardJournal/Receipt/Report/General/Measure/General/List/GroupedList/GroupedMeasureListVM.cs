using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.List;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.General.List.GroupedList.Group;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.General.List.GroupedList {
    /// <summary>
    /// The measures of a report, each wrapped in the view model whose constructor takes the
    /// measure's type (or its nearest base type), and grouped by the abstract family of that view
    /// model (tax, turnover, drawer, ...). Groups appear in the order of their first measure.
    /// </summary>
    public class GroupedMeasureListVM : ListVM<MeasureGroupVM> {
        private static Dictionary<Type, ConstructorInfo> sConstructors;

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
            if (pMeasure == null) {
                return null;
            }
            for (Type type = pMeasure.GetType(); type != null && type != typeof(object); type = type.BaseType) {
                if (Constructors.TryGetValue(type, out ConstructorInfo ctor)) {
                    return (AMeasureVM)ctor.Invoke(new object[] { pMeasure, pOwner });
                }
            }
            return null;
        }

        private static Dictionary<Type, ConstructorInfo> Constructors {
            get {
                if (sConstructors == null) {
                    var ctors = new Dictionary<Type, ConstructorInfo>();
                    foreach (Type vmType in typeof(AMeasureVM).Assembly.GetTypes()
                                 .Where(t => !t.IsAbstract && typeof(AMeasureVM).IsAssignableFrom(t))) {
                        foreach (ConstructorInfo ctor in vmType.GetConstructors()) {
                            ParameterInfo[] para = ctor.GetParameters();
                            if (para.Length == 2 && typeof(AMeasure).IsAssignableFrom(para[0].ParameterType)
                                && para[1].ParameterType == typeof(AReportWithMeasuresVM)
                                && !ctors.ContainsKey(para[0].ParameterType)) {
                                ctors.Add(para[0].ParameterType, ctor);
                            }
                        }
                    }
                    sConstructors = ctors;
                }
                return sConstructors;
            }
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
