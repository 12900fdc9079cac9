/*
 * Wraps a CommandList model as a selectable list of command view models. Each model command is
 * converted by CommandVMFactory.ToVM and appended in model order, and then the first item is
 * selected. Commands run through the owning ATSEVM: FireSelectedCommand passes the selected view
 * model to Owner.RunCommand and makes the returned value the new selection. It can execute only
 * while an owner is set. ToDataTransferObject returns the same model the list was built from.
 */
using CytaNex.Commands;
using CytaNex.Commands.General;
using TSE_GUICommon.Commands.General;
using TSE_GUICommon.General;
using TSE_GUICommon.General.List;
using TSE_GUICommon.SpecificTSE;


namespace TSE_GUICommon.Commands
{
    public class CommandListVM : ListVM<ACommandVM>,
        IConvertableViewModel<CommandList>
    {
        #region private Members

        private RelayCommand mFireSelectedCommand;

        #endregion // private Members

        #region ctor

        public CommandListVM(CommandList pModel, ATSEVM pOwner)
        {
            this.Owner = pOwner;
            SetValues(pModel);
            this.SelectFirstItem();
        }

        #endregion // ctor

        #region Members / Getter, Setter

        public ATSEVM Owner { get; set; }
        public RelayCommand FireSelectedCommand
        {
            get
            {
                // The relay command is created once, on first read, and reused afterwards.
                if(this.mFireSelectedCommand == null)
                    this.mFireSelectedCommand = new RelayCommand(FireSelectedCommandExecute, FireSelectedCommandCanExecute);
                
                return this.mFireSelectedCommand;
            }
        }

        private void FireSelectedCommandExecute(object pObject)
        {
            if(this.Owner == null)
                return;

            // The returned view model replaces the selection, so RunCommand decides what is
            // selected after a command has run.
            this.SelectedItem = this.Owner.RunCommand(this.SelectedItem);
        }

        private bool FireSelectedCommandCanExecute(object pObject)
        {
            return this.Owner != null;
        }
        #endregion // Members / Getter, Setter

        #region IModel

        public CommandList Model { get; set; }

        /// <summary>
        /// Appends to the items already present without clearing them. A null model adds nothing
        /// but still raises the Model change notification.
        /// </summary>
        public void SetValues(CommandList pModel)
        {
            this.Model = pModel;

            if (this.Model != null)
            {
                foreach (var command in Model)
                {
                    // ToVM throws NotSupportedException for a command type it does not list, which
                    // aborts the whole fill and, from the constructor, the construction.
                    var vm = CommandVMFactory.ToVM(command);
                    base.Add(vm);
                }
            }

            this.ThrowPropertyChangedEvent(nameof(Model));
        }

        public CommandList ToDataTransferObject()
        {
            return this.Model;
        }

        #endregion // IModel

        /// <summary>
        /// Linear scan that returns the first item whose Name equals pName, or null when none
        /// matches.
        /// </summary>
        public ACommandVM GetByName(CommandNames pName)
        {
            foreach (var commandVM in this.Items)
            {
                if (commandVM.Name == pName)
                    return commandVM;
            }

            return null;
        }

        protected void Add(ACommand pItem)
        {
            var vm = CommandVMFactory.ToVM(pItem);
            base.Add(vm);
        }
    }
}
