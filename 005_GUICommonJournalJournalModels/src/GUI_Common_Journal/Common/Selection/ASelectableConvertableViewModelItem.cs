/*
 * Selectable form of the convertable view model. It adds an IsSelected flag that raises both
 * PropertyChanged and IsSelectedChanged, a lazily built command that toggles the flag, and a
 * message with its own visibility for items that cannot be selected. Subclasses decide through
 * SelectItemCommandCanExecute whether the toggle command may run.
 */
using System.Windows;
using log4net;

namespace GUI_Common_Journal.Common.Selection
{
    public abstract class ASelectableConvertableViewModelItem<T> :
        AConvertableViewModel<T>, ISelectable where T : new()  {
        public delegate void IsSelectedChangedEvent(object pSender, ASelectableItem.IsSelectedChangedEventArgs pArgs);
        public class IsSelectedChangedEventArgs {
            public ASelectableItem Item ;
        }

        protected ASelectableConvertableViewModelItem(T pModel) : base(pModel) {}

        public bool IsSelected {
            get {
                return this.mIsSelected;
            }
            set {
                // Setting the same value returns early, so neither PropertyChanged nor
                // IsSelectedChanged fires when nothing changes.
                if (this.mIsSelected == value) {
                    return;
                }
                this.mIsSelected = value;
                this.ThrowPropertyChangedEvent();
                // This type is not an ASelectableItem, so the event args carry it in ItemAsObject
                // and leave Item null. Handlers have to read ItemAsObject.
                OnIsSelectedChanged(new ASelectableItem.IsSelectedChangedEventArgs { ItemAsObject = this });
            }
        }

        public Visibility NotSelectableMessageVisibility {
            get {
                return this.mNotSelectableMessageVisibility;
            }
            set {
                this.mNotSelectableMessageVisibility = value;
                ThrowPropertyChangedEvent();
            }
        }

        public string NotSelectableMessage {
            get {
                return this.mNotSelectableMessage;
            }
            set {
                this.mNotSelectableMessage = value;
                ThrowPropertyChangedEvent();

            }
        }

        public RelayCommand SelectItemCommand {
            get {
                // The command is built on first read and binds this instance's toggle to the
                // subclass's can-execute check.
                if (this.mSelectItemCommand == null) {
                    this.mSelectItemCommand = new RelayCommand(SelectItemCommandExecute,
                                                               SelectItemCommandCanExecute);
                }
                return this.mSelectItemCommand;
            } set {
                this.mSelectItemCommand = value;
                this.ThrowPropertyChangedEvent();
            }
        }
        protected abstract bool SelectItemCommandCanExecute(object pObj);

        private void SelectItemCommandExecute(object pObj) {
            // The toggle goes through the IsSelected setter, so each execute raises both change
            // notices.
            IsSelected = !IsSelected;
        }

        public event ASelectableItem.IsSelectedChangedEvent IsSelectedChanged;
        protected void OnIsSelectedChanged(ASelectableItem.IsSelectedChangedEventArgs pPargs) {
            ASelectableItem.IsSelectedChangedEvent handler = this.IsSelectedChanged;
            handler?.Invoke(this, pPargs);
        }

        private bool mIsSelected;

        private Visibility mNotSelectableMessageVisibility;
        private string mNotSelectableMessage;
        private RelayCommand mSelectItemCommand;
        private string mCaption;

        public string Caption {
            get {
                return this.mCaption;
            }
            set {
                mCaption = value;
                // The change is announced under the name FunctionCaption, not Caption.
                ThrowPropertyChangedEvent("FunctionCaption");
            }
        }
    }
} // End namespace
