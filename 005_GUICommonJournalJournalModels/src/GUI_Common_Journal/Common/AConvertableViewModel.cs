/*
 * Base for view models that wrap a model of type T and can convert back to it. The constructor
 * installs the given model and replaces a null one with a fresh new T(), so Model is non-null
 * right after construction.
 */
using log4net;

namespace GUI_Common_Journal.Common {
    public abstract class AConvertableViewModel<T> : ABaseVM, IConvertableViewModel<T> where T : new() {
        public abstract T ToDataTransferObject();
        public abstract void SetValues(T pModel);
        private T mModel;
        protected AConvertableViewModel(T pModel) {
            SetModel(pModel);
        }

        public T Model {
            get {
                return this.mModel;
            }
            set {
                this.mModel = value;
                this.ThrowPropertyChangedEvent();
            }
        }

        private void SetModel(T pModel) {
            if (pModel == null) {
                pModel = new T();
            }
            Model = pModel;
        }

    } // End class
} // End namespace
