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
            if (pModel == null) {
                return null;
            }
            for (Type type = pModel.GetType(); type != null && type != typeof(object); type = type.BaseType) {
                if (Constructors.TryGetValue(type, out ConstructorInfo ctor)) {
                    return (TVM)ctor.Invoke(new[] { pModel, pOwner });
                }
            }
            return null;
        }

        private static Dictionary<Type, ConstructorInfo> Constructors {
            get {
                if (sConstructors == null) {
                    var ctors = new Dictionary<Type, ConstructorInfo>();
                    foreach (Type vmType in typeof(TVM).Assembly.GetTypes().Where(t => !t.IsAbstract && typeof(TVM).IsAssignableFrom(t))) {
                        foreach (ConstructorInfo ctor in vmType.GetConstructors()) {
                            ParameterInfo[] para = ctor.GetParameters();
                            if (para.Length == 2 && para[1].ParameterType == typeof(TOwner) && !ctors.ContainsKey(para[0].ParameterType)) {
                                ctors.Add(para[0].ParameterType, ctor);
                            }
                        }
                    }
                    sConstructors = ctors;
                }
                return sConstructors;
            }
        }
    }
}
