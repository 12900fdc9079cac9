/*
 * Presents one LogEntry for display. When a model is set through SetValues, which the constructor
 * also calls, SetStyles derives the text color, font style and font size from the entry type. Each
 * derived value raises a change notification. A command copies the entry's message to the
 * clipboard, and ToDataTransferObject hands the model back unchanged.
 */
namespace GUI_Common_Journal.Helper.RepairHelper.Log
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    using Common_Journal.Helper.TSERepair.Log;

    using GUI_Common_Journal.Common;

    public class LogEntryVM : ABaseVM, IConvertableViewModel<LogEntry>
    {
        public LogEntryVM(LogEntry pModel)
        {
            this.SetValues(pModel);
        }

        private SolidColorBrush mColor;

        private FontStyle mFontStyle;

        private double mFontSize;

        private RelayCommand mToClipboardCommand;

        public RelayCommand ToClipboardCommand
        {
             get
             {
                 if (this.mToClipboardCommand == null)
                 {
                     this.mToClipboardCommand = new RelayCommand(this.ToClipboardCommandExecute, this.ToClipboardCommandCanExecute);
                 }

                 return this.mToClipboardCommand;
             }
        }

        private void ToClipboardCommandExecute(object pObj)
        {
            // Same guard as ToClipboardCommandCanExecute, so an entry without a message is not
            // copied even when the command runs without a CanExecute check.
            if (this.Model == null || string.IsNullOrEmpty(this.Model.Message))
            {
                return;
            }

            Clipboard.SetText(this.Model.Message);
        }

        private bool ToClipboardCommandCanExecute(object pObj)
        {
            return this.Model != null && !string.IsNullOrEmpty(this.Model.Message);
        }

        public double FontSize
        {
            get
            {
                return this.mFontSize;
            }

            // Each style setter raises a notification on every assignment, even for an unchanged
            // value, so SetStyles raises them once for the defaults and again for the chosen case.
            set
            {
                this.mFontSize = value;
                this.ThrowPropertyChangedEvent("FontSize");
            }
        }

        public FontStyle FontStyle
        {
            get
            {
                return this.mFontStyle;
            }

            set
            {
                this.mFontStyle = value;
                this.ThrowPropertyChangedEvent("FontStyle");
            }
        }

        public SolidColorBrush Color
        {
            get
            {
                return this.mColor;
            }

            set
            {
                this.mColor = value;
                this.ThrowPropertyChangedEvent("Color");
            }
        }

        /// <summary>
        /// Assigning Model directly does not restyle the entry; SetValues does both.
        /// </summary>
        public LogEntry Model { get; set; }

        public void SetValues(LogEntry pModel)
        {
            this.Model = pModel;
            this.SetStyles();
        }

        public LogEntry ToDataTransferObject()
        {
            // Returns the wrapped instance itself, not a copy.
            return this.Model;
        }

        private void SetStyles()
        {
            // Defaults are set first, so a null model and any entry type not listed below end up
            // white, normal style, size 12.
            this.Color = new SolidColorBrush(Colors.White);
            this.FontStyle = FontStyles.Normal;
            this.FontSize = 12D;

            if (this.Model == null)
            {
                return;
            }

            // Only InfoHeader changes the size, to 20. Info differs from the default only by its
            // italic style, and Error is the only red case and the only listed case in normal
            // style.
            switch (this.Model.EntryType)
            {
                case LogEntryType.Info:
                    this.FontStyle = FontStyles.Italic;
                    this.Color = new SolidColorBrush(Colors.White);
                    this.FontSize = 12D;

                    break;
                case LogEntryType.Positive:
                    this.FontStyle = FontStyles.Italic;
                    this.Color = new SolidColorBrush(Colors.Green);
                    this.FontSize = 12D;

                    break;
                case LogEntryType.Warning:
                    this.FontStyle = FontStyles.Italic;
                    this.Color = new SolidColorBrush(Colors.Yellow);
                    this.FontSize = 12D;

                    break;
                case LogEntryType.Error:
                    this.FontStyle = FontStyles.Normal;
                    this.Color = new SolidColorBrush(Colors.Red);
                    this.FontSize = 12D;

                    break;

                case LogEntryType.InfoHeader:
                    this.FontStyle = FontStyles.Oblique;
                    this.FontSize = 20D;
                    this.Color = new SolidColorBrush(Colors.DeepSkyBlue);

                    break;
            }
        }
    }
}
