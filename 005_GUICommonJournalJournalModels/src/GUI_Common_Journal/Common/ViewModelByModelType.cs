using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GUI_Common_Journal.Common {
    /// <summary>
    /// Builds the view model for a model object, among the concrete TVM of this assembly whose
    /// constructor takes (model, TOwner). The model's own type is looked up first, then its base
    /// types; at each step the view model named after that type ("XyzReceipt" -> "XyzReceiptVM")
    /// wins, else one whose constructor takes exactly that type.
    /// </summary>
    public static class ViewModelByModelType<TVM, TOwner> where TVM : class {
        private static ViewModelConstructors sConstructors;

        /// <summary>
        /// Null for a null model or a model type no view model takes.
        /// </summary>
        public static TVM Build(object pModel, TOwner pOwner) {
            ConstructorInfo ctor = (sConstructors ?? (sConstructors = new ViewModelConstructors(typeof(TVM), typeof(TOwner)))).Find(pModel);
            return (TVM)ctor?.Invoke(new[] { pModel, pOwner });
        }
    }

    /// <summary>
    /// The same for view models whose constructor takes the model alone.
    /// </summary>
    public static class ViewModelByModelType<TVM> where TVM : class {
        private static ViewModelConstructors sConstructors;

        public static TVM Build(object pModel) {
            ConstructorInfo ctor = (sConstructors ?? (sConstructors = new ViewModelConstructors(typeof(TVM), null))).Find(pModel);
            return (TVM)ctor?.Invoke(new[] { pModel });
        }
    }

    internal class ViewModelConstructors {
        private readonly Dictionary<string, ConstructorInfo> mByName = new Dictionary<string, ConstructorInfo>();
        private readonly Dictionary<Type, ConstructorInfo> mByType = new Dictionary<Type, ConstructorInfo>();

        /// <summary>
        /// Collects the constructors (model, owner) or (model) of the concrete pVM types. Where
        /// several take the same base model type, the one not named after any model type is the
        /// one for that base type.
        /// </summary>
        public ViewModelConstructors(Type pVM, Type pOwner) {
            foreach (Type vmType in TypesOf(pVM.Assembly).Where(t => !t.IsAbstract && IsA(t, pVM))) {
                foreach (ConstructorInfo ctor in vmType.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                             .Where(c => c.IsPublic || c.IsAssembly || c.IsFamilyOrAssembly)) {
                    ParameterInfo[] para = ctor.GetParameters();
                    if (pOwner == null ? para.Length != 1 : para.Length != 2 || para[1].ParameterType != pOwner) {
                        continue;
                    }
                    string name = vmType.Name.EndsWith("VM") ? vmType.Name.Substring(0, vmType.Name.Length - 2) : vmType.Name;
                    if (!mByName.ContainsKey(name)) {
                        mByName.Add(name, ctor);
                    }
                    Type model = para[0].ParameterType;
                    if (!mByType.TryGetValue(model, out ConstructorInfo known) || IsModelName(model, known) && !IsModelName(model, ctor)) {
                        mByType[model] = ctor;
                    }
                }
            }
        }

        public ConstructorInfo Find(object pModel) {
            for (Type type = pModel?.GetType(); type != null && type != typeof(object); type = type.BaseType) {
                if (mByName.TryGetValue(type.Name, out ConstructorInfo named) && named.GetParameters()[0].ParameterType.IsAssignableFrom(type)) {
                    return named;
                }
                if (mByType.TryGetValue(type, out ConstructorInfo ctor)) {
                    return ctor;
                }
            }
            return null;
        }

        private static bool IsModelName(Type pModel, ConstructorInfo pCtor) {
            return TypesOf(pModel.Assembly).Any(t => t.Name + "VM" == pCtor.DeclaringType.Name);
        }

        private static IEnumerable<Type> TypesOf(Assembly pAssembly) {
            try {
                return pAssembly.GetTypes();
            } catch (ReflectionTypeLoadException e) {
                // Types whose base the host does not have (views without WPF) cannot be loaded.
                return e.Types.Where(t => t != null);
            }
        }

        private static bool IsA(Type pType, Type pBase) {
            try {
                return pBase.IsAssignableFrom(pType);
            } catch (TypeLoadException) {
                return false;
            }
        }
    }
}
