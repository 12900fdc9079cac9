/*
 * Wraps a MonthList as a selectable list of MonthVM items, each turning a MonthDTO into a display
 * string of year and month name in the current culture. SetValues builds the items from the model,
 * SelectMonth selects by year and month, and Reverse flips the item order in place.
 */
using CytaNex.Commands.BaseCommands.Export.Filter.Date;
using System;
using System.Collections.Generic;
using System.Linq;
using TSE_GUICommon.General;
using TSE_GUICommon.General.List;

namespace TSE_GUICommon.Commands.BaseCommands.Export.Filter.DateFilter.MonthSelection
{
    public class MonthListVM:ListVM<MonthVM>, IConvertableViewModel<MonthList>
    {
        //ctor
        public MonthListVM(MonthList pModel)
        {
            SetValues(pModel);
        }
        /// <summary>
        /// Starts with an empty model and no items.
        /// </summary>
        public MonthListVM()
        {
            Model = new MonthList();
        }
        // ViewConverterInterface
        public MonthList Model { get; set; }
        public void SetValues(MonthList pModel)
        {
            if (pModel == null) { pModel = new MonthList(); }
            Model = pModel;
            // Items are appended without clearing, so a second call adds the months again.
            foreach (var monthDTO in Model)
            {
                Add(new MonthVM(monthDTO));
            }
        }
        public MonthList ToDataTransferObject()
        {
            return Model;
        }

        /// <summary>
        /// Checks every item. With duplicates the last match is selected, and without a match the
        /// selection is unchanged.
        /// </summary>
        public void SelectMonth(int pYear, int pMonth)
        {
            //gewünschten monat in der Liste auswählen
            if (Items != null)
            {
                foreach (MonthVM month in Items)
                {
                    if (month != null)
                    {
                        if (month.Model != null)
                        {
                            if (month.Model.Year == pYear && month.Model.Month == pMonth)
                            {
                                SelectedItem = month;
                            }
                        }
                    }
                }
            }
        }

        public void Reverse()
        {
            if (Items == null || Items.Count < 1) { return; }
            // The reversed order is copied first because Items is cleared before the items are
            // added back.
            List<MonthVM> monthVMs = Enumerable.Reverse<MonthVM>(Items).ToList();
            Items.Clear();
            foreach (MonthVM monthVM in monthVMs) { Items.Add(monthVM); }
        }

    }

    public class MonthVM : ABaseVM, IConvertableViewModel<MonthDTO>
    {
        public MonthVM(MonthDTO pModel)
        {
            SetValues(pModel);
        }


        //Properties
        public String AsString { get; set; }



        //IConvertableViewModel
        public MonthDTO Model { get; set; }
        public void SetValues(MonthDTO pModel)
        {
            Model = pModel;
            if (Model == null) { return; }
            // A zero year or month leaves AsString as it was, which is null on a new instance. For
            // Year 2024 and Month 3 in an English culture, the text is "2024 - March".
            if (Model.Year == 0 || Model.Month == 0) { return; }
            string monthName = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Model.Month);
            AsString = Model.Year.ToString() + " - " + monthName;
        }
        public MonthDTO ToDataTransferObject()
        {
            return Model;
        }

    }

}
