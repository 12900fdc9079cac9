/*
 * Wraps a list of security data models in view models and finds one by its data producer serial,
 * compared as text with a link's TSE serial in hexadecimal form. SetValues builds one view model
 * per model through JournalVMFactory, and GetBySerial builds each item's index synchronously
 * before reading its producer. SelectSecurityByLogMessageLink interprets a window around the
 * link's signature counter in the matching tar view model, selects it and returns its selected log
 * message. HideAll and SetVisibleBySerial switch item visibility.
 */
using CytaNex.Helper.ByteList;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Common_Journal.General;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;
using Common_Journal.JournalModels.InterpretedData;
using CytaNex.IF.LogMessageLink;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.Dispatcher;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.Cashregister.List;
using TSE_GUICommon.LogMessages;

namespace GUI_Common_Journal.JournalModels.Security.List
{
    /// <summary>
    /// Class for an extended collection of <see cref="ASecurityDatamodelVM" />.
    /// </summary>
    public class SecurityDataModelListVM : ListVM<ASecurityDatamodelVM>,IConvertableViewModel<SecurityDataModelList>
    {
        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityDataModelListVM"/> class.
        /// </summary>
        /// <param name="pModel">The p model.</param>
        public SecurityDataModelListVM(SecurityDataModelList pModel)
        {
            // SetValues replaces both Model and Items, so any later call discards the item view
            // models built before it.
            SetValues(pModel);

        }
        #endregion
        #region properties

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        /// <value>
        /// The model.
        /// </value>
        public SecurityDataModelList Model { get; set; }

        /// <summary>
        /// Sets the values.
        /// </summary>
        /// <param name="pModel">The model data.</param>
        public void SetValues(SecurityDataModelList pModel)
        {
            // A null model becomes an empty list, so Model is not null after this call and Items
            // ends up empty.
            if (pModel == null)
            {
                pModel = new SecurityDataModelList();
            }
            Model = pModel;
            Items = new ObservableCollection<ASecurityDatamodelVM>();
            foreach (ASecurityDataModel item in Model)
            {
                // The cast gives null when the factory result is not an ASecurityDatamodelVM, and
                // that null is still added, which is why the loops below check each item for null.
                var datamodelvm = JournalVMFactory.Build(item) as ASecurityDatamodelVM;
                Items.Add(datamodelvm);
            }
        }

        /// <summary>
        /// To the data transfer object.
        /// </summary>
        /// <returns>SecurityDataModelList.</returns>
        public SecurityDataModelList ToDataTransferObject()
        {
            return Model;
        }

        private ASecurityDatamodelVM GetBySerial(string pSerialAsString)
        {
            if (Items != null)
            {
                foreach (var item in Items)
                {
                    if (item != null && item.Model != null)
                    {
                        // The index is built for each item visited, in list order, until a match
                        // is found, so one lookup can index several models.
                        item.Model.CreateIndex_Sync();
                        ADataProducerInfo dataProducer = item.Model.GetDataProducer();
                        // Exact string equality; the first matching item wins, so later items with
                        // the same serial are never returned.
                        if (dataProducer != null && dataProducer.Serial == pSerialAsString)
                        {
                            return item;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Selects the security by log message link.
        /// </summary>
        /// <param name="pLink">The link.</param>
        /// <returns>LogMessageVM.</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        public LogMessageVM SelectSecurityByLogMessageLink(LogMessageLink pLink)
        {
            if (pLink == null)
            {
                // A null link throws, while every other missing input below returns null.
                throw new System.ArgumentNullException();
            }
            LogMessageVM lm = null;
            if (Items == null)
            {
                return lm;
            }
            ByteList tseSerial = pLink.TSESerial;
            if (tseSerial == null)
            {
                return lm;
            }
            var sigCounter = pLink.SignatureCounter;
            string tseSerialAsString = tseSerial.ToHexadecimalString();
            // Only a BSITarVM counts; a match of another type with the same serial gives null
            // here.
            var tarfileAsVM = GetBySerial(tseSerialAsString) as BSITarVM;
            if (tarfileAsVM == null || tarfileAsVM.Model == null)
            {
                return lm;
            }
            // The filter spans ten either side of the counter: a counter of 500 passes 510 and
            // 490.
            var parameter = new InterpretationParameter
            {
                IDFilter = new NumberRange(sigCounter + 10, sigCounter - 10),
            };
            tarfileAsVM.Model.Interpret(parameter);
            // Rebuilds LogMessages from the newly interpreted model, so the selection at the next
            // steps searches the fresh messages.
            tarfileAsVM.RunAfterInterpretingAction();
            SelectedItem = tarfileAsVM;
            var origin = new DataOriginInfo
            {
                IndexReference = (int)sigCounter
            };
            // For a BSITarVM this passes IndexReference to LogMessages.SelectedBySignatureCounter.
            tarfileAsVM.SelectDataByDataOrigin(origin);
            tarfileAsVM.SetVisible(true);
            if (tarfileAsVM.LogMessages != null)
            {
                // Whatever that selection left selected is returned, which may be null.
                lm = tarfileAsVM.LogMessages.SelectedItem;
            }
            return lm;
        }


        /// <summary>
        /// Hides all.
        /// </summary>
        public void HideAll()
        {
            if (Items != null)
            {
                foreach (var item in Items)
                {
                    if (item != null)
                    {
                        // Only visibility changes; SelectedItem is left as it was.
                        item.SetInvisible();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the visible by a given tse serial.
        /// </summary>
        /// <param name="pLinkTSESerial">The linked tse serial.</param>
        public void SetVisibleBySerial(ByteList pLinkTSESerial)
        {
            if (pLinkTSESerial == null)
            {
                return;
            }
            // Serial text here uses the same hexadecimal form as in
            // SelectSecurityByLogMessageLink.
            var tsevm = GetBySerial(pLinkTSESerial.ToHexadecimalString());
            // An unknown serial is ignored and nothing is hidden first.
            if (tsevm != null)
            {
                tsevm.SetVisible(true);
            }
        }

        #endregion
    }
}
