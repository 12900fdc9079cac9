/*
 * Holds per-series display settings for an analysis result as a list view model with one entry per
 * ordinate name. Each entry has a visibility flag and a color selection that is created on first
 * use. Entries report every visibility assignment and every color change back to their owning
 * list, which raises ConfigChanged with null arguments so a listener can rebuild its view. The
 * list's command shows all entries. An entry's command hides all others by first hiding every
 * entry and then showing itself, so listeners get one notification per entry plus one more.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.Helper.Colors.ColorSelection;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace GUI_Common_Journal.JournalModels.General.Analysis.Result.DataPointConfig
{
    public class DataPointsConfigVM : ListVM<DataPointConfigVM>
    {
        public class ConfigChangedEventArgs { }
        public event ConfigChangedEvent ConfigChanged;
        public delegate void ConfigChangedEvent(Object pSender, ConfigChangedEventArgs pArgs);
        /// <summary>
        /// Forwards only when subscribers are attached; every caller in this file passes null args,
        /// so handlers must not rely on pArgs.
        /// </summary>
        public virtual void OnConfigChanged(Object pSender, ConfigChangedEventArgs pArgs)
        {
            if (ConfigChanged != null)
            {
                ConfigChanged(pSender, pArgs);
            }
        }

        /// <summary>
        /// Builds one entry per non-null name in list order and skips nulls; duplicate names become
        /// separate entries. Each entry's constructor makes it visible, which already calls
        /// OnConfigChanged before any outside subscriber can attach.
        /// </summary>
        public DataPointsConfigVM(List<string> pOrdinates)
        {
            if (pOrdinates != null)
            {
                foreach (string ordinate in pOrdinates)
                {
                    if (ordinate != null)
                    {
                        Add(new DataPointConfigVM(ordinate, this));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first entry whose Name equals pOrdinate exactly, or null when none matches;
        /// with duplicate names the later entries are never found.
        /// </summary>
        public DataPointConfigVM GetByName(string pOrdinate)
        {
            if (Items != null)
            {
                foreach (var dp in Items)
                {
                    if (dp != null && dp.Name == pOrdinate)
                    {
                        return dp;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Assigns every entry, so each one notifies the owner even if its visibility did not
        /// change: n entries produce n ConfigChanged events.
        /// </summary>
        public void SetVisibilityToAll(bool pIsVisible)
        {
            if (Items != null)
            {
                foreach (DataPointConfigVM ds in Items)
                {
                    if (ds != null)
                    {
                        ds.DataPointVisible = pIsVisible;
                    }
                }
            }
        }

        private RelayCommand mShowAllCommand;
        public RelayCommand ShowAllCommand
        {
            get
            {
                if (mShowAllCommand == null)
                {
                    mShowAllCommand = new RelayCommand(ShowAllCommandExecute, ShowAllCommandCanExecute);
                }
                return mShowAllCommand;
            }
            set
            {
                mShowAllCommand = value;
                ThrowPropertyChangedEvent("ShowAllCommand");
            }
        }

        private void ShowAllCommandExecute(object pObj)
        {
            SetVisibilityToAll(true);
        }

        private bool ShowAllCommandCanExecute(object pObj)
        {
            return true;
        }
    }

    /// <summary>
    /// Config / Properties for a single datapoint.
    /// </summary>
    public class DataPointConfigVM : ABaseVM
    {
        private string mName;
        public DataPointsConfigVM Owner { get; set; }
        public string Name { get => mName; set { mName = value; ThrowPropertyChangedEvent("Name"); } }

        private Visibility mVisibility;

        private RelayCommand mHideOtherCommand;
        public RelayCommand HideOtherCommand
        {
            get
            {
                if (mHideOtherCommand == null)
                {
                    mHideOtherCommand = new RelayCommand(HideOtherCommandExecute, HideOtherCommandCanExecute);
                }
                return mHideOtherCommand;
            }
        }

        /// <summary>
        /// Hides all entries first and then shows this one; in the reverse order this entry would
        /// end up hidden too. Without an owner only this entry is made visible.
        /// </summary>
        private void HideOtherCommandExecute(object pObj)
        {
            if (Owner != null)
            {
                Owner.SetVisibilityToAll(false);
            }
            DataPointVisible = true;
        }

        /// <summary>
        /// Disabled without an owner, since there are no other entries to hide.
        /// </summary>
        private bool HideOtherCommandCanExecute(object pObj)
        {
            return Owner != null;
        }


        private bool mDataPointVisible;

        /// <summary>
        /// Read from Visibility rather than mDataPointVisible, so only Visible counts as true and
        /// Hidden reads as false. Setting true maps to Visible and false to Collapsed.
        /// </summary>
        public bool DataPointVisible
        {
            get
            {
                if (Visibility == Visibility.Visible)
                {
                    return true;
                }
                return false;
            }
            set
            {
                mDataPointVisible = value;
                Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                ThrowPropertyChangedEvent("DataPointVisible");
            }
        }

        private ColorSelectionVM mColorSelection;
        /// <summary>
        /// The starting color is seeded from the entry's position in the owner plus one, so the
        /// third entry passes 3. The change handler is attached only here, so a selection assigned
        /// through the setter does not notify the owner.
        /// </summary>
        public ColorSelectionVM ColorSelection
        {
            get
            {
                if (mColorSelection == null)
                {
                    mColorSelection = new ColorSelectionVM();
                    if (Owner != null && Owner.Items != null)
                    {
                        int preSelected = Owner.Items.IndexOf(this) + 1;
                        mColorSelection.SelectRandomColor(preSelected);
                    }
                    mColorSelection.SelectedItemChanged += new ListVM<SolidColorBrush>.SelectedItemChangedEvent(SelectedColorChangedHandler);
                }
                return mColorSelection;
            }
            set
            {
                mColorSelection = value;
                ThrowPropertyChangedEvent("ColorSelection");
            }
        }

        private void SelectedColorChangedHandler(object pSender, ListVM<SolidColorBrush>.SelectedItemChangedEventArgs pArgs)
        {
            if (Owner != null)
            {
                Owner.OnConfigChanged(this, null);
            }
        }

        /// <summary>
        /// Every assignment raises PropertyChanged and notifies the owner, with no check for an
        /// unchanged value.
        /// </summary>
        public Visibility Visibility { get => mVisibility; set { mVisibility = value; ThrowPropertyChangedEvent("Visibility"); NotifyConfigChanged(); } }

        private void NotifyConfigChanged()
        {
            if (Owner == null)
            {
                return;
            }
            Owner.OnConfigChanged(this, null);
        }

        /// <summary>
        /// Owner is set before DataPointVisible so that the initial visibility is already reported
        /// to the owner.
        /// </summary>
        public DataPointConfigVM(string pName, DataPointsConfigVM pOwner)
        {
            Owner = pOwner;
            Name = pName;
            DataPointVisible = true;
        }

        /// <summary>
        /// Reading ColorSelection creates the selection on first use, which seeds its color from
        /// this entry's position.
        /// </summary>
        public SolidColorBrush GetSelectedColor()
        {
            if (ColorSelection != null)
            {
                return ColorSelection.SelectedItem;
            }
            return new SolidColorBrush(Colors.Transparent);
        }
    }
}
