/*
 * Plain selectable view-model item with a caption, plus the ISelectable contract it shares with
 * the convertable variant. A change to IsSelected fires PropertyChanged and then
 * IsSelectedChanged, and the event args carry this item in their Item field. SelectItemCommand is
 * created on first read, toggles the flag and can always execute.
 */
namespace GUI_Common_Journal.Common.Selection {

    public class ASelectableItem : ABaseVM, ISelectable {

        public delegate void IsSelectedChangedEvent(object pSender, IsSelectedChangedEventArgs pArgs);
        public class IsSelectedChangedEventArgs {
            public ASelectableItem Item ;
            public object ItemAsObject { get; set; }
        }

        public bool IsSelected {
            get {
                return this.mIsSelected;
            }
            set {
                // An unchanged value returns before any event is raised, so setting true twice
                // sends only one notice.
                if(this.mIsSelected == value) {
                    return;
                }
                this.mIsSelected = value;
                this.ThrowPropertyChangedEvent();
                OnIsSelectedChanged(new IsSelectedChangedEventArgs { Item = this });
            }
        }

        public RelayCommand SelectItemCommand {
            get {
                if (this.mSelectItemCommand == null) {
                    this.mSelectItemCommand = new RelayCommand(SelectItemCommandExecute,
                                                               SelectItemCommandCanExecute);
                }
                return this.mSelectItemCommand;
            }
            set {
                this.mSelectItemCommand = value;
                this.ThrowPropertyChangedEvent();
            }
        }

        private void SelectItemCommandExecute(object pObj) {
            IsSelected = !IsSelected;
        }

        /// <summary>
        /// Always returns true, so the toggle command is never disabled.
        /// </summary>
        private static bool SelectItemCommandCanExecute(object pObj) {
            return true;
        }

        public event IsSelectedChangedEvent IsSelectedChanged;
        private void OnIsSelectedChanged(IsSelectedChangedEventArgs pPargs) {
            IsSelectedChangedEvent handler = IsSelectedChanged;
            handler?.Invoke(this, pPargs);
        }

        private bool mIsSelected;
        private RelayCommand mSelectItemCommand;
        private string mCaption;

        public string Caption {
            get {
                return this.mCaption;
            }
            set {
                mCaption = value;
                // Bindings are told that FunctionCaption changed, so a binding to Caption gets no
                // notice from this setter.
                ThrowPropertyChangedEvent("FunctionCaption");
            }
        }
    }

    /// <summary>
    /// Implemented by both ASelectableItem and ASelectableConvertableViewModelItem, so either one
    /// can be handled through IsSelected and SelectItemCommand alone.
    /// </summary>
    public interface ISelectable {
        bool IsSelected { get; set; }
        RelayCommand SelectItemCommand { get; set; }
    }
}
