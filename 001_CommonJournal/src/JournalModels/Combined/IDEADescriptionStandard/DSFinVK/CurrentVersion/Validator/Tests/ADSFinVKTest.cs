/*
 * Base for DSFinV-K validation tests: the constructor hands the model to the base test and also
 * keeps it as a typed DSFinVK in Model, which is where the derived tests read their tables from.
 */
using System;

using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Validation;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Validator.Tests
{
    public abstract class ADSFinVKTest : AIDEADescriptionModelTest
    {
        protected DSFinVK Model { get; set; }

        protected ADSFinVKTest(string pName, string pDescription, DSFinVK pModel)
            : base(pName, pDescription, pModel)
        {
            Model = pModel;

        }

        /// <summary>
        /// Returns 0 for null or empty text and also when the conversion throws, so a result of 0
        /// can mean a real zero, missing input or unreadable input.
        /// </summary>
        protected decimal TryToGetDecimalFromString(string pRowZSeBarzahlungen)
        {
            decimal toReturn = 0;
            if (string.IsNullOrEmpty(pRowZSeBarzahlungen))
            {
                return toReturn;
            }


            try
            {
                // A comma or a point is read as the decimal separator, regardless of the machine's
                // settings.
                toReturn = Common_Journal.Helper.Converter.ConvertHelper.StringToDecimal3(pRowZSeBarzahlungen);

            }
            catch (Exception)
            {
            }

            return toReturn;
        }
    }
}
