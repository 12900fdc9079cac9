/*
 * Converts a pasted verification text into a log message and compares it byte by byte with an
 * original log message. ConvertText2LogMessage parses VerificationText through
 * VerificationTextConverter. If no original text was entered, it asks the owner's export to load
 * and looks up the original by signature counter in the DataLoaded handler.
 * ConvertOriginalLogMessage2LogMessageCommand instead builds the original from
 * OriginalLogMessageText. CreateDifference compares the PlainBytes of both messages, colours the
 * differing indexes, and sets ValidationColor and ComparisonResultPercent, while
 * HighlightImportantBytes colours fixed byte values in both messages.
 */
using System;
using CytaNex.Helper.ByteList.ByteDif;
using CytaNex.IF;
using CytaNex.LogMessages;
using CytaNex.LogMessages.General;
using TSE_GUICommon.Export;
using TSE_GUICommon.General;
using TSE_GUICommon.LogMessages;
using TSE_GUICommon.SpecificTSE;

namespace TSE_GUICommon.TextVerification
{
    public class VerificationTextConverterVM : ABaseVM
    {
        RelayCommand mConvertText2LogMessage;
        String mVerificationText;
        LogMessageVM mLogMessage;
        LogMessageVM mOriginalLogMessage;
        String mOriginalLogMessageText;
        RelayCommand mConvertOriginalLogMessage2LogMessageCommand;
        System.Windows.Media.SolidColorBrush mValidationColor;
        int mComparisonResultPercent;

        /// <summary>
        /// Supplies the export used to find the original message; when it is null, no automatic
        /// lookup takes place.
        /// </summary>
        public ATSEVM Owner { get; set; }

        public VerificationTextConverterVM(ATSEVM pOwner)
        {
            Owner = pOwner;

            // Yellow is the neutral starting state. CreateDifference switches the colour to green
            // or red once a comparison succeeds, and back to yellow when the diff returns null.
            ValidationColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Yellow);
        }


        /// <summary>
        /// Original data
        /// </summary>
        public String OriginalLogMessageText
        {
            get { return mOriginalLogMessageText; }
            set
            {
                // Leerzeichen entfernen
                if (value != null)
                    value = value.Replace(" ", "");

                // For example, the input "AB CD" is stored as "ABCD". Setting the text reruns
                // CreateDifference against the current OriginalLogMessage; the text itself is not
                // parsed here.
                mOriginalLogMessageText = value;

                // Falls die LogMessage schon vorhanden ist, dann muss noch der Vergleich gemacht werden
                if (LogMessage != null)
                    CreateDifference();

                ThrowPropertyChangedEvent("OriginalLogMessageText");
            }
        }



        public String VerificationText
        {
            get
            {
                return mVerificationText;
            }
            set
            {
                mVerificationText = value;
                ThrowPropertyChangedEvent("VerificationText");
            }
        }

        public LogMessageVM LogMessage
        {
            get
            {
                return mLogMessage;
            }
            set
            {
                mLogMessage = value;
                ThrowPropertyChangedEvent("LogMessage");
            }
        }

        public LogMessageVM OriginalLogMessage
        {
            get
            {
                return mOriginalLogMessage;
            }
            set
            {
                mOriginalLogMessage = value;
                ThrowPropertyChangedEvent("OriginalLogMessage");
            }

        }

        public RelayCommand ConvertText2LogMessage
        {
            get
            {
                if (mConvertText2LogMessage == null)
                {
                    // The command is created once, on first read, so bindings keep the same
                    // instance. Its CanExecute requires a non-empty VerificationText.
                    mConvertText2LogMessage = new RelayCommand(ConvertText2LogMessageExecute, ConvertText2LogMessageCanExecute);
                }
                return mConvertText2LogMessage;
            }
        }

        void ConvertText2LogMessageExecute(Object pObj)
        {
            try
            {
                // Any exception thrown by this step or by the ones after it is caught below and
                // shown in a message box. If Convert itself throws, the previous LogMessage stays
                // in place.
                LogMessage logMessage = VerificationTextConverter.Convert(VerificationText);

                this.LogMessage = new LogMessageVM(logMessage);

                // Versuchen das (originale) LogMessage zu holen
                if (String.IsNullOrEmpty(OriginalLogMessageText))
                    TryFetchOriginalLogMessage();

                // Highlighting is applied to the new LogMessage now. The export handler highlights
                // again after it assigns the original.
                HighlightImportantBytes();

                // This compares against whatever OriginalLogMessage is already set; when none is
                // set, CreateDifference returns without changing anything.
                CreateDifference();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Markiert bestimmte Bytes in LogMessage und OriginalLogMessage um diese besser zu sehen
        /// </summary>
        private void HighlightImportantBytes()
        {
            // Byte values are matched against these two fixed sets. Each message is coloured
            // separately, and either message may be absent.
            CytaNex.Helper.ByteList.ByteList maroomRed = new CytaNex.Helper.ByteList.ByteList() { 128, 129, 130, 131, 132, 133, 134, 135 };
            CytaNex.Helper.ByteList.ByteList maroomYellow = new CytaNex.Helper.ByteList.ByteList() { 2, 6, 4};

            if (this.LogMessage != null && this.LogMessage.AsByteList != null)
            {
                LogMessage.AsByteList.SetColorByValues(maroomRed, System.Windows.Media.Colors.DeepPink);
                LogMessage.AsByteList.SetColorByValues(maroomYellow, System.Windows.Media.Colors.Yellow);
            }


            if (this.OriginalLogMessage != null && this.OriginalLogMessage.AsByteList != null)
            {
                OriginalLogMessage.AsByteList.SetColorByValues(maroomRed, System.Windows.Media.Colors.DeepPink);
                OriginalLogMessage.AsByteList.SetColorByValues(maroomYellow, System.Windows.Media.Colors.Yellow);
            }
        }

        private void TryFetchOriginalLogMessage()
        {
            // Without an owner or an export there is nothing to load, so the original stays unset
            // and CreateDifference later returns early.
            if (this.Owner == null)
            {
                return;
            }

            if (this.Owner.Export == null)
            {
                return;
            }


            ExportVM export = this.Owner.Export;

            // The handler is attached before LoadAsSync, so it is already in place whenever
            // DataLoaded is raised.
            export.DataLoaded += TarContainerLoadedHandler;
            export.LoadAsSync();
        }


        private void TarContainerLoadedHandler(Object pSender, ExportVM.DataLoadedEventArgs pArgs)
        {
            if (this.Owner == null)
                return;


            if (this.Owner.Export == null)
                return;

            // Versuchen passendes LogMessage zu finden
            if (this.LogMessage == null || this.LogMessage.Model == null || this.LogMessage.Model.ProtocolData == null)
                return;

            // Nach LogMessage suchen mit Signaturzähler
            OriginalLogMessage = this.Owner.Export.GetLogMessageBySignatureCounter(this.LogMessage.Model.ProtocolData.SignatureCounter);

            // OriginalLogMessage may be null here when no message matches the counter;
            // CreateDifference then returns at once.
            CreateDifference();

            HighlightImportantBytes();


        }


        private void CreateDifference()
        {
            // Each guard returns without touching ValidationColor or ComparisonResultPercent, so
            // earlier results stay on screen.
            if (OriginalLogMessage == null)
                return;

            if (LogMessage == null)
                return;

            if (OriginalLogMessage.Model == null)
                return;

            if (LogMessage.Model == null)
                return;

            // Fall beide PlainBytes vorhanden sind, dann darüber gehen
            if (OriginalLogMessage.Model.PlainBytes != null && LogMessage.Model.PlainBytes != null)
            {
                // The comparison runs on arrays copied from the plain bytes. If either message has
                // no PlainBytes, the comparison is skipped entirely.
                byte[] originalArr = OriginalLogMessage.Model.PlainBytes.ToArray();
                byte[] verificationArr = LogMessage.Model.PlainBytes.ToArray();

                // A null result counts as a failed comparison and turns the colour yellow. An
                // empty list means the messages are identical (green, 100). Any other result means
                // they differ (red).
                System.Collections.Generic.List<int> diffIndexes = ByteArrayDifference.CreateDif(originalArr, verificationArr);


                // wenns geklappt hat, dann mit byte-diff ein bisschen besser anzeigen
                if (diffIndexes != null)
                {
                    // wenn mindestens ein Unterschied vorhanden, dann rot, ansonsten grün
                    if (diffIndexes.Count > 0)
                    {
                        ValidationColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);


                        // die Unterschiede markieren
                        if (LogMessage != null && LogMessage.AsByteList != null)
                        {
                            // Differing indexes are shown orange-red in the verification message
                            // and dark green in the original.
                            LogMessage.AsByteList.SetColorByIndexes(diffIndexes, System.Windows.Media.Colors.OrangeRed);
                        }

                        if (OriginalLogMessage != null && OriginalLogMessage.AsByteList != null)
                        {
                            OriginalLogMessage.AsByteList.SetColorByIndexes(diffIndexes, System.Windows.Media.Colors.DarkGreen);
                        }

                        // Prozentsatz berechnen
                        ComparisonResultPercent = (int)(100.0 - (double)diffIndexes.Count / (double)originalArr.Length * 100.0);
                    }
                    else
                    {

                        ValidationColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Green);
                        ComparisonResultPercent = 100;
                    }
                }
                else
                {
                    // ComparisonResultPercent keeps its previous value in this case.
                    ValidationColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Yellow);
                }

            }


        }

       public int ComparisonResultPercent
        {
            get { return mComparisonResultPercent; }
            set
            {
                mComparisonResultPercent = value;

                ThrowPropertyChangedEvent("ComparisonResultPercent");
            }
        }

        public System.Windows.Media.SolidColorBrush ValidationColor
        {
            get { return mValidationColor; }
            set
            {
                mValidationColor = value;

                ThrowPropertyChangedEvent("ValidationColor");
            }
        }


        /// <summary>
        /// WPF re-queries this predicate through the RequerySuggested hook in RelayCommand.
        /// </summary>
        Boolean ConvertText2LogMessageCanExecute(Object pObj)
        {
            return !String.IsNullOrEmpty(VerificationText);
        }


        /// <summary>
        /// Original-LogMessage aus dem Text erzeugen
        /// </summary>
        public RelayCommand ConvertOriginalLogMessage2LogMessageCommand
        {
            get
            {
                if (mConvertOriginalLogMessage2LogMessageCommand == null)
                {
                    // The command is created once and can run only when OriginalLogMessageText is
                    // non-empty.
                    mConvertOriginalLogMessage2LogMessageCommand = new RelayCommand(ConvertOriginalLogMessage2LogMessageCommandExecute, ConvertOriginalLogMessage2LogMessageCommandCanExecute);
                }
                return mConvertOriginalLogMessage2LogMessageCommand;
            }
        }

        void ConvertOriginalLogMessage2LogMessageCommandExecute(Object pObj)
        {
            // erzeugen
            LogMessage lm = new LogMessage(this.OriginalLogMessageText);
            // The original is replaced without running CreateDifference or the highlighting. The
            // comparison follows when ConvertText2LogMessage runs, or when OriginalLogMessageText
            // is set again while a LogMessage exists.
            this.OriginalLogMessage = new LogMessageVM(lm);

        }

        Boolean ConvertOriginalLogMessage2LogMessageCommandCanExecute(Object pObj)
        {
            return !String.IsNullOrEmpty(OriginalLogMessageText);
        }



    }
}
