/*
 * Base for WPF view models that implements INotifyPropertyChanged and holds shared display state:
 * caption, enabled flag, visibility and opacity. Every setter raises PropertyChanged through
 * ThrowPropertyChangedEvent, even when the value has not changed. Helpers such as SetVisible,
 * SetInvisible, SetEnabled and SetTransparencyLevel all go through those setters, so bindings are
 * notified. A lazily created command toggles the visibility.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using log4net;

namespace TSE_GUICommon.General {
    public abstract class ABaseVM : INotifyPropertyChanged {

        /// <summary>
        /// Starts enabled, visible and fully opaque. No handler can be attached yet, so these sets
        /// notify no one.
        /// </summary>
        protected ABaseVM() {
            IsEnabled = true;
            VMVisibility = Visibility.Visible;
            Opacity = 1;
        }

        public string Caption {
            get {
                return this.mCaption;
            }
            set {
                this.mCaption = value;
                this.ThrowPropertyChangedEvent();
            }
        }

        public bool IsEnabled {
            get {
                return this.mIsEnabled;
            }
            set {
                this.mIsEnabled = value;
                this.ThrowPropertyChangedEvent();
            }
        }

        /// <summary>
        /// Maps each defined level to an opacity; for example, MediumTransparance gives 0.8. Any
        /// other enum value, such as a cast integer, throws ArgumentOutOfRangeException.
        /// </summary>
        private static double TransparencyLevelToOpacity(Transparencylevel pLevel) {
            switch (pLevel) {
                case Transparencylevel.NoTransparance: {
                        return 1;
                    }
                case Transparencylevel.MediumTransparance: {
                        return 0.8;
                    }
                case Transparencylevel.HeightTransparance: {
                        return 0.5;
                    }
                default: {
                        throw new ArgumentOutOfRangeException(nameof(pLevel), pLevel, null);
                    }
            }
        }

        public void SetTransparencyLevel(Transparencylevel pLevel) {
            Opacity = TransparencyLevelToOpacity(pLevel);
        }

        public double Opacity {
            get {
                return this.mOpacity;
            }
            set {
                this.mOpacity = value;
                this.ThrowPropertyChangedEvent();
            }
        }

        public Visibility VMVisibility {
            get {
                return this.mVMVisibility;
            }
            set {
                this.mVMVisibility = value;
                this.ThrowPropertyChangedEvent();
            }
        }

        /// <summary>
        /// Created on first read and then cached. The setter can replace it and notifies bindings.
        /// </summary>
        public RelayCommand SwitchVisibilityCommand {
            get {
                return this.mSwitchVisibilityCommand ?? (
                           this.mSwitchVisibilityCommand = new RelayCommand(SwitchVisibilityCommandExecute,
                                                                            SwitchVisibilityCommandCanExecute));
            } set {
                this.mSwitchVisibilityCommand = value;
                this.ThrowPropertyChangedEvent();
            }
        }
        private RelayCommand mSwitchVisibilityCommand;
        private Visibility mVMVisibility;
        private bool mIsEnabled;
        private double mOpacity;
        private string mCaption;

        //register your commands
        private void SwitchVisibilityCommandExecute(object pObj) {
            // Only Collapsed switches to Visible. Both Visible and Hidden become Collapsed.
            VMVisibility = VMVisibility == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;
        }

        private static bool SwitchVisibilityCommandCanExecute(object pObj) {
            return true;
        }

        /// <summary>
        /// Hidden and Collapsed both count as not visible.
        /// </summary>
        public bool IsVisible() {
            return VMVisibility == Visibility.Visible;
        }

        protected Visibility BoolToVisibility(bool pVisible) {
            return pVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        protected void SetCaption(string pCaption) {
            Caption = pCaption;
        }

        protected void SetVisibilityByBoolean(bool pBool) {
            VMVisibility = BoolToVisibility(pBool);
        }
        /// <summary>
        /// SetVisible(false) collapses the view model, the same result as SetInvisible.
        /// </summary>
        public void SetVisible(bool pValue = true) {
            VMVisibility = BoolToVisibility(pValue);
        }

        public virtual void SetInvisible() {
            VMVisibility = Visibility.Collapsed;
        }

        public void SetDisabled() {
            IsEnabled = false;
        }

        public void SetEnabled(bool pIsEnabled = true) {
            IsEnabled = pIsEnabled;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        //notify a property change
        protected void ThrowPropertyChangedEvent([CallerMemberName] string pPropertyName = null) {
            // CallerMemberName fills in the calling property's name, so setters pass no argument.
            // An exception from a handler is logged instead of rethrown, and because a multicast
            // invocation stops at the handler that throws, later subscribers miss that notice.
            try {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(pPropertyName));
            } catch (Exception e) {
                Log.Error(e);
            }
        }
        /// <summary>
        /// One logger, named after ABaseVM through the static initializer's declaring type, is
        /// shared by all derived view models.
        /// </summary>
        protected static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
