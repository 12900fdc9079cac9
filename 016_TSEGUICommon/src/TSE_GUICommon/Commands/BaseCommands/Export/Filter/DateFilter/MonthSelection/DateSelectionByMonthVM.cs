/*
 * Lets the user pick a month range from a MonthList through two MonthListVMs built from the same
 * model: FromMonth in reversed order and ToMonth in model order, each preselecting its first item.
 * Any selection change reruns Validate, which sets ValidationMessage when the To month lies before
 * the From month. The Get…AsDateTime methods turn the selections into bounds, falling back to
 * open-ended values.
 */
using CytaNex.Commands.BaseCommands.Export.Filter.Date;
using System;
using System.Collections.Generic;
using System.Linq;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.BaseCommands.Export.Filter.DateFilter.MonthSelection
{
    public class DateSelectionByMonthVM:ABaseVM
    {
        //ctor
        public DateSelectionByMonthVM(MonthList pSelectableMonth)
        {
            InitByAvailableMonth(pSelectableMonth);
        }
        private void InitByAvailableMonth(MonthList pSelectableMonth)
        {
            if (pSelectableMonth != null)
            {
                // Each MonthListVM wraps the DTOs in its own MonthVM objects, so the two lists
                // share DTOs but not selection.
                ToMonth = new MonthListVM(pSelectableMonth);
                FromMonth = new MonthListVM(pSelectableMonth);
                // The list is reversed before SelectFirstItem, so FromMonth starts on the model's
                // last month and ToMonth on its first.
                FromMonth.Reverse(); 
            }
            // With a null MonthList both lists stay null, nothing is subscribed and ValidSelection
            // stays false.
            if (FromMonth != null)
            {
                FromMonth.SelectFirstItem();
                FromMonth.SelectedItemChanged += ValidateHandler;
            }
            if (ToMonth != null)
            {
                ToMonth.SelectFirstItem();
                ToMonth.SelectedItemChanged += ValidateHandler;
            }
        }
       
        private void ValidateHandler(object pSender, TSE_GUICommon.General.List.ListVM<MonthVM>.SelectedItemChangedEventArgs pArgs)
        {
            Validate();
        }
        //Properties
        //Validation und validSelection

        private string mValidationMessage;
        public string ValidationMessage
        {
            get { return mValidationMessage; }
            set { mValidationMessage = value; ThrowPropertyChangedEvent("ValidationMessage"); }
        }
        /// <summary>
        /// Reading this property reruns Validate, which also resets ValidationMessage and raises
        /// its change event.
        /// </summary>
        public bool ValidSelection { get { return Validate(); } }
        private bool Validate()
        {
            ValidationMessage = "";
            if (FromMonth == null || ToMonth == null) return false;
            if (!FromMonth.AnyItemSelected || !ToMonth.AnyItemSelected) return false;
            DateTime from = FromMonth.SelectedItem.Model.ToDateTime(false);
            DateTime to = ToMonth.SelectedItem.Model.ToDateTime(false);
            // Equal months pass; only a To strictly before From is rejected.
            if(to < from ){ValidationMessage = "Kein gültiger Zeitraum"; return false; }
            return true;
        }

        //fromMonth
        private MonthListVM mFromMonth;
        public MonthListVM FromMonth
        {
            get { return mFromMonth; }
            set { mFromMonth = value;  ThrowPropertyChangedEvent("FromMonth"); }
        }

        //toMonth
        private MonthListVM mToMonth;
        public MonthListVM ToMonth
        {
            get { return mToMonth; }
            set { mToMonth = value; ThrowPropertyChangedEvent("ToMonth"); }
        }

        //methods
        public DateTime GetFromAsDateTime()
        {
            if (FromMonth != null && FromMonth.SelectedItem != null && FromMonth.SelectedItem.Model != null)
            {
                return FromMonth.SelectedItem.Model.ToDateTime(false);
            }
            // MinValue here and MaxValue in GetToAsDateTime act as open bounds when nothing is
            // selected, so the range then covers everything on that side.
            return DateTime.MinValue;
        }
        public DateTime GetToAsDateTime()
        {
            if (ToMonth != null && ToMonth.SelectedItem != null && ToMonth.SelectedItem.Model != null)
            {
                return ToMonth.SelectedItem.Model.ToDateTime(false);
            }
            return DateTime.MaxValue;
        }
    }
}
