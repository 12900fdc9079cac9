/*
 * ICommand that forwards Execute and CanExecute to delegates given at construction, and rejects a
 * null execute delegate with ArgumentNullException.
 */
using System;
using System.Windows.Input;

namespace GUI_Common_Journal.Common {

    public class RelayCommand : ICommand {
        private readonly Action<object> mExecute;
        private readonly Predicate<object> mCanExecute;

        public RelayCommand(Action<object> pExecute) : this(pExecute, null) { }

        public RelayCommand(Action<object> pExecute, Predicate<object> pCanExecute) {
            if (pExecute == null) {
                throw new ArgumentNullException(nameof(pExecute));
            }
            mExecute = pExecute;
            mCanExecute = pCanExecute;
        }

        [System.Diagnostics.DebuggerStepThrough]
        public bool CanExecute(object pArameter) {
            // Without a predicate, the command can always execute.
            return mCanExecute == null || mCanExecute(pArameter);
        }

        public event EventHandler CanExecuteChanged {
            // Change notices go through WPF's CommandManager.RequerySuggested, so CanExecute is
            // asked again whenever WPF suggests a requery, not on an explicit raise.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object pParameter) {
            mExecute?.Invoke(pParameter);
        }
    }
} // End namespace
