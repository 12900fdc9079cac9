/*
 * Fills a list view model with every value of the enum type T and keeps one selected, so callers
 * read the choice back as T. The value-taking constructor first runs the default one, which fills
 * the list and selects the first item, and then selects the given value. HideValue removes a value
 * and, when it was the selection, selects the first remaining item.
 */
using System;

namespace GUI_Common_Journal.Common.EnumSelection
{
    public class EnumSelectionVM<T> : ListViewModel.ListVM<T>
    {
        #region Konstruktor
        public EnumSelectionVM()
        {
            IsEnabled = true;
            Init();
            SelectFirstItem();
        }

        public EnumSelectionVM(T pSelectedValue) :this()
        {
            SelectItem(pSelectedValue, false);
        }
        #endregion

        #region Private

        private void Init()
        {

            // GetValues returns the constants in ascending order of their underlying values, so
            // that order decides which item SelectFirstItem picks.
            foreach (T item in Enum.GetValues(typeof(T)))
            {
                Add(item);
            }
        }
        #endregion

        /// <summary>
        /// Helper method which gets the selected value as the corresponding enum
        /// </summary>
        /// <returns>Returns the selected value as the corresponding enum</returns>
        public T GetEnum()
        {
            return SelectedItem;
        }

        public void HideValue(T pEnumValue)
        {
            // Values are matched by their names, not by their numeric values.
            if (SelectedItem.ToString() == pEnumValue.ToString())
            {
                Remove(pEnumValue);
                SelectFirstItem();
            }
            else
            {
                Remove(pEnumValue);
            }
        }
        
    }
}
