/*
 * Wraps every value of enum type T in a list view model: the parameterless constructor adds the
 * values via Init in the order Enum.GetValues returns them, then calls SelectFirstItem. The value
 * constructor chains to it and then calls SelectItem with the given value. HideValue removes a
 * value and calls SelectFirstItem again when that value was the current selection.
 */
using TSE_GUICommon.General.List;

namespace TSE_GUICommon.General.EnumSelection
{
    public class EnumSelectionVM<T> : ListVM<T>
    {


        #region Constructor

        public EnumSelectionVM()
        {
            this.IsEnabled = true;

            // Init has to run before SelectFirstItem, otherwise the list would still be empty when
            // the first item is chosen.
            Init();
            SelectFirstItem();
        }

        public EnumSelectionVM(T pSelectedValue) : this()
        {
            // This runs after the chained constructor, so the first item is selected briefly
            // before pSelectedValue replaces it.
            SelectItem(pSelectedValue, false);
        }
        #endregion


        #region Private Helper-Function

        /// <summary>
        /// Initialisiert die verschiedenen Typen
        /// </summary>
        void Init()
        {
            // Für jeden Wert Enum-Liste erzeugen
            foreach (T selection in System.Enum.GetValues(typeof(T)))
            {
                Add(selection);

            }

        }
        #endregion


        #region Public-Functions


        public T GetEnum()
        {
            return SelectedItem;
        }

        public void HideValue(T pEnumValue)
        {
            // Falls der versteckt wird, der auch ausgewählt ist
            if (SelectedItem.ToString() == pEnumValue.ToString())
            {
                Remove(pEnumValue);

                // The hidden value was the selection, so a new selection is taken from the values
                // that remain.
                SelectFirstItem();
            }
            else
            {
                Remove(pEnumValue);
            }
        }

        #endregion
    }
}
