/*
 * Implements the WPF ICommand interface by forwarding Execute and CanExecute to delegates supplied
 * at construction. The single-argument constructor passes no predicate, which makes the command
 * always executable.
 */
using System;
using System.Windows.Input;

namespace TSE_GUICommon.General
{
    public class RelayCommand : ICommand
    {
        #region Fields

        readonly Action<object> mExecute;
        readonly Predicate<object> mCanExecute;
        #endregion // Fields

        #region Constructors

        public RelayCommand(Action<object> pExecute) : this(pExecute, null)
        {
        }

        public RelayCommand(Action<object> pExecute, Predicate<object> pCanExecute)
        {
            // A null execute delegate is rejected here, so Execute can call it without a check.
            if (pExecute == null)
                throw new ArgumentNullException("pExecute");

            mExecute = pExecute;
            mCanExecute = pCanExecute;
        }
        #endregion // Constructors

        #region ICommand Members

        [System.Diagnostics.DebuggerStepThrough]
        public Boolean CanExecute(Object pParameter)
        {
            return mCanExecute == null ? true : mCanExecute(pParameter);
        }

        public event EventHandler CanExecuteChanged
        {
            // The event is tied to CommandManager.RequerySuggested, so WPF re-evaluates CanExecute
            // on its own input events and this class never raises the event itself.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(Object pParameter)
        {
            mExecute(pParameter);
        }
        #endregion // ICommand Members 
    }
}
