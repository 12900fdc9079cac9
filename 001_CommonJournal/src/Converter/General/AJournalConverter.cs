/*
 * Base for converters that turn one journal data model into another, identified by source and
 * target metadata. A subclass implements Convert and can first run the converters registered with
 * AddPreConverter through RunPreConverterChain, where each step's output becomes the next step's
 * input. Status events from pre-converters and from the security conversion are re-raised with
 * this converter as sender. Helpers turn security models into the standard journal security form
 * and copy base data and available security onto a converted result.
 */
using System;
using System.Collections.Generic;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.General.StatusReporting;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata;
using Common_Journal.JournalModels.SecurityData.BSITar;
using Common_Journal.JournalModels.SecurityData.BSITar.Converter;
using Common_Journal.JournalModels.SecurityData.StandardJournalSec;

namespace Common_Journal.Converter.General
{
    public abstract class AJournalConverter : AStatusReportingComponent
    {
        protected AJournalConverter(JournalDataModelMetadata pTargetModelName, JournalDataModelMetadata pSourceModelName)
        {
            TargetModel = pTargetModelName;
            SourceModel = pSourceModelName;
        }

        /// <summary>
        /// Created lazily by AddPreConverter and stays null until one is added, which
        /// RunPreConverterChain treats as an empty chain.
        /// </summary>
        private List<AJournalConverter> PreConverterChain { get; set; }

        public JournalDataModelMetadata TargetModel { get; set; }
        public JournalDataModelMetadata SourceModel { get; set; }

        public abstract ConversionResult Convert(ConversionParameter pPara);


        public override string ToString()
        {
            // Source comes first, so a converter reads as "A -> B" in the metadata's string forms.
            return SourceModel + " -> " + TargetModel;
        }


        protected void AddPreConverter(AJournalConverter pConverter)
        {
            if (PreConverterChain == null)
                PreConverterChain = new JournalConverterList();

            PreConverterChain.Add(pConverter);
        }


        protected AJournalDataModel RunPreConverterChain(ConversionParameter pPara)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException();
            }

            // Starts from the caller's source model; if the chain is empty or every step returns
            // null, that model is returned unchanged.
            var sourceModel = pPara.SourceModel;

            if (PreConverterChain != null)
            {
                foreach (AJournalConverter converter in PreConverterChain)
                {
                    if (converter != null)
                    {
                        // The handler is attached on every run of the chain, so the step's status
                        // reports appear as this converter's.
                        converter.StatusChanged += PreConverterChainStatusChangedHandler;

                        // Each step gets a fresh parameter holding the current model and the
                        // caller's interpretation settings; TargetModel and WriteToFile stay at
                        // their defaults.
                        var para = new ConversionParameter { SourceModel = sourceModel, InterpretationParameter = pPara.InterpretationParameter };
                        ConversionResult result = converter.Convert(para);

                        // A null result keeps the previous model, so that step is passed over
                        // rather than ending the chain; with steps A and B where B returns null,
                        // A's output is returned.
                        if (result != null)
                            sourceModel = result.ConvertedData;
                    }
                }
            }

            return sourceModel;
        }

        /// <summary>
        ///     merge reporting of sub converter with this sender
        /// </summary>
        /// <param name="pSender"></param>
        /// <param name="pArgs"></param>
        private void PreConverterChainStatusChangedHandler(object pSender, StatusChangedEventArgs pArgs)
        {
            OnStatusChanged(this, pArgs, false);
        }

        /// <summary>
        /// Returns false if any of the four metadata values is null. The source must match by
        /// Equals on the whole metadata, while the target is matched only by Name and Version.
        /// </summary>
        public bool IsCompatible(JournalDataModelMetadata pSourceModel, JournalDataModelMetadata pTargetModel)
        {
            if (SourceModel == null)
                return false;

            if (TargetModel == null)
                return false;

            if (pTargetModel == null)
                return false;

            if (pSourceModel == null)
                return false;

            if (SourceModel.Equals(pSourceModel) && TargetModel.Name == pTargetModel.Name &&
                TargetModel.Version.Equals(pTargetModel.Version))
            {
                return true;
            }

            return false;
        }



        /// <summary>
        /// Each entry goes through the single-model overload and its result is added as it is, so
        /// an entry that is not a BsiTar adds a null. A null list gives an empty list.
        /// </summary>
        protected SecurityDataModelList ConvertSecurityToStandardJournal(SecurityDataModelList pSecurity)
        {
            var result = new SecurityDataModelList();

            if (pSecurity != null)
            {
                foreach (ASecurityDataModel model in pSecurity)
                {
                    SecurityStandardJournal securityStandardJournal = ConvertSecurityToStandardJournal(model);
                    result.Add(securityStandardJournal);
                }
            }

            return result;
        }

        protected SecurityStandardJournal ConvertSecurityToStandardJournal(ASecurityDataModel pSecurity)
        {
            // Only BsiTar security data is converted; any other type returns null.
            if (pSecurity is BsiTar)
            {
                var tarSecurity = pSecurity as BsiTar;

                var bsiTarToStdSecurity = new BsiTarToSecurityStandardJournal();
                bsiTarToStdSecurity.StatusChanged += StatusChangedHandler;

                var parameter = new ConversionParameter
                {
                    SourceModel = tarSecurity
                };

                ConversionResult conversionResult = bsiTarToStdSecurity.Convert(parameter);

                if (conversionResult != null)
                {
                    var securityStandardJournal = conversionResult.ConvertedData as SecurityStandardJournal;

                    if (securityStandardJournal != null)
                    {
                        // Taxpayer info and interpreter metadata are copied from the source after
                        // conversion, replacing whatever the converter set.
                        securityStandardJournal.TaxpayerInfo = tarSecurity.TaxpayerInfo;
                        securityStandardJournal.InterpreterMetadata = tarSecurity.InterpreterMetadata;
                    }

                    // Null when the result holds data of another type.
                    return securityStandardJournal;
                }
            }

            return null;
        }

        private void StatusChangedHandler(object pSender, StatusChangedEventArgs pArgs)
        {
            OnStatusChanged(this, pArgs, false);
        }


        /// <summary>
        /// Links the target to the model it came from through BaseData and, when both are cash
        /// register journals, carries over the available security. A null target does nothing; a
        /// null source clears BaseData.
        /// </summary>
        protected void SetAfterConversionData(AJournalDataModel pTargetModel, AJournalDataModel pParaSourceModel)
        {
            if (pTargetModel != null)
            {
                pTargetModel.BaseData = pParaSourceModel;

                if (pTargetModel is ACashregisterJournalModel && pParaSourceModel is ACashregisterJournalModel)
                {
                    var source = pParaSourceModel as ACashregisterJournalModel;
                    var target = pTargetModel as ACashregisterJournalModel;

                    target.AvailableSecurity = source.AvailableSecurity;
                }
            }
        }
    }
}
