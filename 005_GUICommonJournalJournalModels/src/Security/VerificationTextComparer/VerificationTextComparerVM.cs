using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using CytaNex.Helper.ByteList;
using CytaNex.Helper.ByteList.ByteDif;
using CytaNex.IF;
using TSE_GUICommon.LogMessages;
using CytaNex.LogMessages;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Security.VerificationTextComparer
{
    /// <summary>
    /// A class for comparing verification texts.
    /// </summary>
    public class VerificationTextComparerVM:ABaseVM
    {
        #region members

        /// <summary>
        /// Gets or sets the log messages.
        /// </summary>
        /// <value>The log messages.</value>
        public LogMessagesVM LogMessages { get; set; }
        /// <summary>
        /// See <see cref="ConvertText2LogMessage"/>.
        /// </summary>
        private RelayCommand mConvertText2LogMessage;

        /// <summary>
        /// See <see cref="VerificationText"/>.
        /// </summary>
        private string mVerificationText;
        /// <summary>
        /// See <see cref="GeneratedLogMessage"/>.
        /// </summary>
        private LogMessageVM mGeneratedLogMessage;
        /// <summary>
        /// See <see cref="OriginalLogMessage"/>.
        /// </summary>
        private LogMessageVM mOriginalLogMessage;
        /// <summary>
        /// See <see cref="OriginalLogMessageText"/>.
        /// </summary>
        private string mOriginalLogMessageText;
        /// <summary>
        /// See <see cref="ConvertOriginalLogMessage2LogMessageCommand"/>.
        /// </summary>
        private RelayCommand mConvertOriginalLogMessage2LogMessageCommand;
        /// <summary>
        /// See <see cref="ValidationColor"/>.
        /// </summary>
        private SolidColorBrush mValidationColor;
        /// <summary>
        /// See <see cref="ComparisonResultPercent"/>.
        /// </summary>
        private int mComparisonResultPercent;

        #endregion
        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VerificationTextComparerVM"/> class.
        /// </summary>
        public VerificationTextComparerVM(LogMessagesVM pMessages)
        {
            // Null is accepted here. In that case, the automatic lookup of the original message is
            // skipped.
            LogMessages = pMessages;
            // Yellow means not yet compared. Red and green are set only after a comparison.
            ValidationColor = new SolidColorBrush(Colors.Yellow);
        }

        /// <summary>
        /// Gets or sets the original log message text.
        /// </summary>
        public string OriginalLogMessageText
        {
            get { return mOriginalLogMessageText; }
            set
            {
                if (value != null)
                {
                    // Spaces are removed so that pasted text with separators can be parsed.
                    value = value.Replace(" ", "");
                }
                mOriginalLogMessageText = value;
                // Editing the text re-runs the comparison only when a generated message already
                // exists.
                if (GeneratedLogMessage != null)
                {
                    CreateDifference();
                }
                ThrowPropertyChangedEvent("OriginalLogMessageText");
            }
        }
        #endregion
        #region properties

        /// <summary>
        /// Gets or sets the verification text.
        /// </summary>
        /// <value>The verification text.</value>
        public string VerificationText
        {
            get { return mVerificationText; }
            set
            {
                mVerificationText = value;
                ThrowPropertyChangedEvent("VerificationText");
            }
        }
        /// <summary>
        /// Gets the log message.
        /// </summary>
        /// <value>The log message.</value>
        public LogMessageVM GeneratedLogMessage
        {
            get { return mGeneratedLogMessage; }
            set
            {
                mGeneratedLogMessage = value;
                ThrowPropertyChangedEvent("GeneratedLogMessage");
            }
        }
        /// <summary>
        /// Gets or sets the original log message.
        /// </summary>
        public LogMessageVM OriginalLogMessage
        {
            get { return mOriginalLogMessage; }
            set
            {
                mOriginalLogMessage = value;
                ThrowPropertyChangedEvent("OriginalLogMessage");
            }
        }

        /// <summary>
        /// Gets the convert text2 log message.
        /// </summary>
        /// <value>The convert text2 log message.</value>
        public RelayCommand ConvertText2LogMessage
        {
            get
            {
                if (mConvertText2LogMessage == null)
                {
                    mConvertText2LogMessage = new RelayCommand(ConvertText2LogMessageExecute, ConvertText2LogMessageCanExecute);
                }
                return mConvertText2LogMessage;
            }
        }

        /// <summary>
        /// Convert text2 log message executor.
        /// </summary>
        /// <param name="pObj">The p object.</param>
        private void ConvertText2LogMessageExecute(object pObj)
        {
            try
            {
                // Conversion errors are caught below and shown in a message box, so a bad paste
                // does not end the command with an exception.
                LogMessage lm = VerificationTextConverter.Convert(VerificationText);
                GeneratedLogMessage = new LogMessageVM(lm);
                // The stored original is looked up only when no original text was entered, so
                // entered text takes precedence.
                if (string.IsNullOrEmpty(OriginalLogMessageText))
                {
                    TryFetchOriginalLogMessage();
                }
                // The value highlights are applied before the difference colors, so differing
                // bytes end up colored as differences.
                HighlightImportantBytes();
                CreateDifference();
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// Highlights the important bytes.
        /// </summary>
        private void HighlightImportantBytes()
        {
            // These byte values are colored pink wherever they occur in either message.
            var bytesOfInterest = new ByteList
            {
                (128),//0x80
                (129),//0x81
                (130),//0x82
                (131),//0x83
                (132),//0x84
                (133),//0x85
                (134),//0x86
                (135),//0x87
            };
            // These byte values are colored yellow instead.
            var bytesOfInterestWillBeIgnored = new ByteList
            {
                (2),//0x02, Start of text
                (6),
                (4),
            };
            if ((GeneratedLogMessage != null) && (GeneratedLogMessage.AsByteList != null))
            {
                GeneratedLogMessage.AsByteList.SetColorByValues(bytesOfInterest, Colors.DeepPink);
                GeneratedLogMessage.AsByteList.SetColorByValues(bytesOfInterestWillBeIgnored, Colors.Yellow);
            }
            if ((OriginalLogMessage != null) && (OriginalLogMessage.AsByteList != null))
            {
                OriginalLogMessage.AsByteList.SetColorByValues(bytesOfInterest, Colors.DeepPink);
                OriginalLogMessage.AsByteList.SetColorByValues(bytesOfInterestWillBeIgnored, Colors.Yellow);
            }
        }

        /// <summary>
        /// Searches the log messages and fetch a log message with the same signature counter.
        /// </summary>
        private void TryFetchOriginalLogMessage()
        {
            if (this.LogMessages == null)
            {
                return;
            }
            // This assumes GeneratedLogMessage is already set, since the signature counter is read
            // from it.
            OriginalLogMessage = LogMessages.GetBySignatureCounter(this.GeneratedLogMessage.Model.ProtocolData.SignatureCounter);
            CreateDifference();
            HighlightImportantBytes();
        }

        /// <summary>
        /// Creates the difference between the generated and original logMessage.
        /// </summary>
        private void CreateDifference()
        {
            if (OriginalLogMessage == null || GeneratedLogMessage == null)
            {
                return;
            }
            if (OriginalLogMessage.Model == null || GeneratedLogMessage.Model == null)
            {
                return;
            }
            if (OriginalLogMessage.Model.PlainBytes == null || GeneratedLogMessage.Model.PlainBytes == null)
            {
                return;
            }
            // The comparison is done on the plain bytes of both models. The original's length is
            // the base for the percentage.
            byte[] original = OriginalLogMessage.Model.PlainBytes.ToArray();
            byte[] generated = GeneratedLogMessage.Model.PlainBytes.ToArray();
            List<int> difList = ByteArrayDifference.CreateDif(original, generated);
            if (difList != null)
            {
                if (difList.Count > 0)
                {
                    // Any difference marks the result red and colors the differing indexes in both
                    // messages.
                    ValidationColor = new SolidColorBrush(Colors.Red);
                    if ((GeneratedLogMessage != null) && (GeneratedLogMessage.AsByteList != null))
                    {
                        GeneratedLogMessage.AsByteList.SetColorByIndexes(difList, Colors.OrangeRed);
                    }
                    if ((OriginalLogMessage != null) && (OriginalLogMessage.AsByteList != null))
                    {
                        OriginalLogMessage.AsByteList.SetColorByIndexes(difList, Colors.DarkGreen);
                    }
                    // The percentage is the share of bytes that match, truncated to an integer.
                    // For example, 3 differences in 60 bytes gives 100 - 5 = 95.
                    ComparisonResultPercent = (int)(100 - ((double)difList.Count / (double)original.Length * 100.0));
                }
                else
                {
                    ValidationColor = new SolidColorBrush(Colors.Green);
                    ComparisonResultPercent = 100;
                }
            }
            else
            {
                // A null difference list is shown as yellow, the same as not compared, and the
                // previous percentage is left unchanged.
                ValidationColor = new SolidColorBrush(Colors.Yellow);
            }
        }

        /// <summary>
        /// Gets or sets the comparison result.
        /// </summary>
        public int ComparisonResultPercent
        {
            get { return mComparisonResultPercent; }
            set
            {
                mComparisonResultPercent = value;
                ThrowPropertyChangedEvent("ComparisonResultPercent");
            }
        }

        /// <summary>
        /// Gets or sets the color of the validation.
        /// </summary>
        /// <value>The color of the validation.</value>
        public SolidColorBrush ValidationColor
        {
            get { return mValidationColor; }
            set
            {
                mValidationColor = value;
                ThrowPropertyChangedEvent("ValidationColor");
            }
        }

        /// <summary>
        /// Convert text2 log message can executor.
        /// </summary>
        /// <param name="pObj">The p object.</param>
        /// <returns><c>true</c> if this instance can convert text2 log message, <c>false</c>
        /// otherwise.</returns>
        private bool ConvertText2LogMessageCanExecute(object pObj)
        {
            // The command stays disabled until some verification text has been entered.
            return !string.IsNullOrEmpty(VerificationText);
        }

        /// <summary>
        /// Gets the convert original log message2 log message command.
        /// </summary>
        /// <value>The convert original log message2 log message command.</value>
        public RelayCommand ConvertOriginalLogMessage2LogMessageCommand
        {
            get
            {
                if (mConvertOriginalLogMessage2LogMessageCommand == null)
                {
                    mConvertOriginalLogMessage2LogMessageCommand = new RelayCommand(ConvertOriginalLogMessage2LogMessageCommandExecute, ConvertOriginalLogMessage2LogMessageCommandCanExecute);
                }
                return mConvertOriginalLogMessage2LogMessageCommand;
            }
        }

        /// <summary>
        /// Convert original log message2 log message command executor.
        /// </summary>
        /// <param name="pObj">The p object.</param>
        private void ConvertOriginalLogMessage2LogMessageCommandExecute(object pObj)
        {
            // This builds the original message directly from the entered text, replacing any
            // message fetched by signature counter.
            LogMessage lm = new LogMessage(OriginalLogMessageText);
            OriginalLogMessage = new LogMessageVM(lm);
            HighlightImportantBytes();
            CreateDifference();
        }

        /// <summary>
        /// Convert original log message2 log message command can execute.
        /// </summary>
        /// <param name="pObj">The p object.</param>
        /// <returns><c>true</c> if this instance convert original log
        /// message2 log message command can execute, <c>false</c> otherwise.</returns>
        private bool ConvertOriginalLogMessage2LogMessageCommandCanExecute(object pObj)
        {
            return !string.IsNullOrEmpty(OriginalLogMessageText);
        }
        #endregion
    }
}
