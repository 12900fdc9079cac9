/*
 * Splits one command model into four sub-lists: base, additional, composed and dev commands. Each
 * sub-list is built the first time it is read, by asking the model for that group and wrapping the
 * result in a new CommandListVM with this list's owner, so commands fired from any sub-list run
 * through the same ATSEVM. The built sub-list is cached in its field. Assigning a property
 * replaces the cached list and raises a change notification. GetAll hands back this instance,
 * which holds every command of the model.
 */
using CytaNex.Commands;
using TSE_GUICommon.SpecificTSE;

namespace TSE_GUICommon.Commands
{
    public class CommandListPerCommandTypeListVM : CommandListVM
    {
        /// <summary>
        /// All setup happens in the base constructor, which fills the items from the whole model
        /// and selects the first one; none of the four sub-lists is built here.
        /// </summary>
        public CommandListPerCommandTypeListVM(CommandList pModel, ATSEVM pOwner) : base(pModel, pOwner)
        {
        }

        #region Members / Getter, Setter

        private CommandListVM mBaseCommands;
        public CommandListVM BaseCommands
        {
            get
            {
                // While Model is null the getter builds nothing and returns null, so the next read
                // tries again. Once built, the sub-list is not refreshed if the model's groups
                // change later.
                if (this.mBaseCommands == null && this.Model != null)
                {
                    var baseCommands = this.Model.GetBaseCommands();
                    this.mBaseCommands = new CommandListVM(baseCommands, this.Owner);
                }

                return this.mBaseCommands;
            }
            set
            {
                // Assigning null clears the cache, so the next read rebuilds this sub-list from
                // the model.
                this.mBaseCommands = value;
                this.ThrowPropertyChangedEvent(nameof(BaseCommands));
            }
        }
        
        private CommandListVM mAdditionalCommands;
        public CommandListVM AdditionalCommands
        {
            get
            {
                if (this.mAdditionalCommands == null && this.Model != null)
                {
                    var additionalCommands = this.Model.GetAdditionalCommands();
                    this.mAdditionalCommands = new CommandListVM(additionalCommands, this.Owner);
                }

                return this.mAdditionalCommands;
            }
            set
            {
                this.mAdditionalCommands = value;
                this.ThrowPropertyChangedEvent(nameof(AdditionalCommands));
            }
        }

        private CommandListVM mComposedCommands;
        public CommandListVM ComposedCommands
        {
            get
            {
                if (this.mComposedCommands == null && this.Model != null)
                {
                    var composedCommands = this.Model.GetComposedCommands();
                    this.mComposedCommands = new CommandListVM(composedCommands, this.Owner);
                }

                return this.mComposedCommands;
            }
            set
            {
                this.mComposedCommands = value;
                this.ThrowPropertyChangedEvent(nameof(ComposedCommands));
            }
        }

        private CommandListVM mDevCommands;
        public CommandListVM DevCommands
        {
            get
            {
                if (this.mDevCommands == null && this.Model != null)
                {
                    var devCommands = this.Model.GetDevCommands();
                    this.mDevCommands = new CommandListVM(devCommands, this.Owner);
                }

                return this.mDevCommands;
            }
            set
            {
                this.mDevCommands = value;
                this.ThrowPropertyChangedEvent(nameof(DevCommands));
            }
        }

        public CommandListVM GetAll()
        {
            return this;
        }

        #endregion // Members / Getter, Setter
    }
}
