using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GUI_Common_Journal.Common {
    /// <summary>
    /// Builds the view model for a model object: the concrete TVM of this assembly whose
    /// constructor takes (model type, TOwner). The model's own type is looked up first, then its
    /// base types, so the most specific view model wins and a base-type view model is the fallback.
    /// </summary>
    public static class ViewModelByModelType<TVM, TOwner> where TVM : class {
        private static Dictionary<Type, ConstructorInfo> sConstructors;

        /// <summary>
        /// Null for a null model or a model type no view model takes.
        /// </summary>
        public static TVM Build(object pModel, TOwner pOwner) {
            ConstructorInfo ctor = ViewModelConstructors.Find(pModel, sConstructors ?? (sConstructors = ViewModelConstructors.Collect(typeof(TVM), typeof(TOwner))));
            return (TVM)ctor?.Invoke(new[] { pModel, pOwner });
        }
    }

    /// <summary>
    /// The same for view models whose constructor takes the model alone.
    /// </summary>
    public static class ViewModelByModelType<TVM> where TVM : class {
        private static Dictionary<Type, ConstructorInfo> sConstructors;

        public static TVM Build(object pModel) {
            ConstructorInfo ctor = ViewModelConstructors.Find(pModel, sConstructors ?? (sConstructors = ViewModelConstructors.Collect(typeof(TVM), null)));
            return (TVM)ctor?.Invoke(new[] { pModel });
        }
    }

    internal static class ViewModelConstructors {
        /// <summary>
        /// Model type -> constructor (model, owner) or (model) of the concrete pVM types.
        /// </summary>
        public static Dictionary<Type, ConstructorInfo> Collect(Type pVM, Type pOwner) {
            var ctors = new Dictionary<Type, ConstructorInfo>();
            foreach (Type vmType in pVM.Assembly.GetTypes().Where(t => !t.IsAbstract && pVM.IsAssignableFrom(t))) {
                foreach (ConstructorInfo ctor in vmType.GetConstructors()) {
                    ParameterInfo[] para = ctor.GetParameters();
                    bool fits = pOwner == null ? para.Length == 1 : para.Length == 2 && para[1].ParameterType == pOwner;
                    if (fits && !ctors.ContainsKey(para[0].ParameterType)) {
                        ctors.Add(para[0].ParameterType, ctor);
                    }
                }
            }
            return ctors;
        }

        public static ConstructorInfo Find(object pModel, Dictionary<Type, ConstructorInfo> pConstructors) {
            for (Type type = pModel?.GetType(); type != null && type != typeof(object); type = type.BaseType) {
                if (pConstructors.TryGetValue(type, out ConstructorInfo ctor)) {
                    return ctor;
                }
            }
            return null;
        }
    }
}
