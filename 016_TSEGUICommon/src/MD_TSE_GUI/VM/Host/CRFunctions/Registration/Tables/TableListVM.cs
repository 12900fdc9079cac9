/*
 * Selectable list of tables; every Reset replaces its content with tables numbered 1 and 2 and
 * selects table 1.
 */
namespace MD_TSE_GUI.VM.Host.CRFunctions.Registration.Tables
{
    using TSE_GUICommon.General.List;

    public class TableListVM : ListVM<TableVM>
    {
        #region Properties

        public TableAccountingVM Owner { get; set; }

        #endregion

        #region Construction

        public TableListVM()
        {
            // Runs in the parameterless constructor, so every list starts with these two tables,
            // including the owner-less source and target lists.
            Reset();
        }

        public TableListVM(TableAccountingVM pOwner) : this()
        {
            Owner = pOwner;
        }

        private void CreateTables(int pAmount)
        {
            for (int i = 1; i <= pAmount; i++)
            {
                var table = new TableVM(this, i);
                Add(table);
            }
        }

        #endregion

        #region Member Funktions


        public void Reset()
        {
            Items.Clear();
            // Table numbers start at 1; CreateTables(2) yields tables 1 and 2.
            CreateTables(2);
            SelectFirstItem();
        }

        /// <summary>
        /// Linear search by table number; returns the first match, or null when none matches or the
        /// list is empty.
        /// </summary>
        public TableVM GetTableByID(long pNumber)
        {
            if (Items != null)
            {
                foreach (var table in Items)
                {
                    if (table.TableNumber == pNumber)
                    {
                        return table;
                    }
                }
            }
            return null;
        }

        #endregion
    }
}
