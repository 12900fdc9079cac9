using System.Windows;
using CytaNex.UserAuth;
using TSE_GUICommon.General;
using TSE_GUICommon.General.List;
using TSE_GUICommon.SpecificTSE;

namespace TSE_GUICommon.UserAuth
{
    /// <summary>
    /// The users of one device (ATSE.GetUsers), loaded from the owner by RefreshCommand or given as
    /// a list. HidePasswords hides the PIN column.
    /// </summary>
    public class TSEUserListVM : ListVM<TSEUser>, IConvertableViewModel<TSEUserList>
    {
        private Visibility mRefreshButtonVisibility;
        private Visibility mPasswordVisibility;
        private RelayCommand mRefreshCommand;

        public TSEUserListVM(ATSEVM pOwner)
        {
            Owner = pOwner;
        }

        public TSEUserListVM(TSEUserList pModel)
        {
            SetValues(pModel);
        }

        public ATSEVM Owner { get; set; }

        public Visibility RefreshButtonVisibility
        {
            get => mRefreshButtonVisibility;
            set { mRefreshButtonVisibility = value; ThrowPropertyChangedEvent(nameof(RefreshButtonVisibility)); }
        }

        public Visibility PasswordVisibility
        {
            get => mPasswordVisibility;
            set { mPasswordVisibility = value; ThrowPropertyChangedEvent(nameof(PasswordVisibility)); }
        }

        public void SetRefreshButtonVisibility(Visibility pVisibility)
        {
            RefreshButtonVisibility = pVisibility;
        }

        public void HidePasswords()
        {
            PasswordVisibility = Visibility.Collapsed;
        }

        public RelayCommand RefreshCommand => mRefreshCommand ?? (mRefreshCommand = new RelayCommand(RefreshCommandExecute));

        /// <summary>
        /// Without an owner device the list stays as it is.
        /// </summary>
        private void RefreshCommandExecute(object pObj)
        {
            if (Owner == null || Owner.Model == null)
            {
                return;
            }
            SetValues(Owner.Model.GetUsers());
        }

        public TSEUserList Model { get; set; }

        /// <summary>
        /// A null list becomes an empty one; the items are replaced, not appended.
        /// </summary>
        public void SetValues(TSEUserList pModel)
        {
            Model = pModel ?? new TSEUserList();
            Clear();
            foreach (TSEUser user in Model)
            {
                Add(user);
            }
        }

        public TSEUserList ToDataTransferObject()
        {
            return Model;
        }
    }
}
