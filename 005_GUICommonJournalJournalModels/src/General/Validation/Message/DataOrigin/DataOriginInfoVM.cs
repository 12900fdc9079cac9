/*
 * Wraps a data-origin model for the view, replacing a null model with an empty one, and reads two
 * details from it: the referenced table row and the original file. ToDataTransferObject hands back
 * the same model instance this view model holds.
 */
namespace GUI_Common_Journal.JournalModels.General.Validation.Message.DataOrigin
{
    using System.IO;
    using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
    using GUI_Common_Journal.Common;

    public class DataOriginInfoVM : ABaseVM, IConvertableViewModel<DataOriginInfo>
    {
        public DataOriginInfoVM(DataOriginInfo pModel)
        {
            this.SetValues(pModel);
        }

        public DataOriginInfo Model { get; set; }

        public void SetValues(DataOriginInfo pModel)
        {
            if (pModel == null)
            {
                pModel = new DataOriginInfo();
            }

            this.Model = pModel;
        }

        public DataOriginInfo ToDataTransferObject()
        {
            return this.Model;
        }

        public override string ToString()
        {
            if (this.Model != null)
            {
                return this.Model.ToString();
            }

            return "No Model";
        }

        /// <summary>
        /// Returns 0 when the origin has no table reference, otherwise that reference's row.
        /// </summary>
        public long GetSelectedRow()
        {
            long result = 0;
            var data = this.Model;
            if (data.TableReference == null)
            {
                return result;
            }

            result = data.TableReference.Row;
            return result;
        }

        /// <summary>
        /// Returns null when either the model or its original file is missing.
        /// </summary>
        public FileInfo GetFile()
        {
            FileInfo fileResult = null;
            if (this.Model != null && this.Model.OriginalFile != null)
            {
                fileResult = this.Model.OriginalFile;
            }

            return fileResult;
        }
    }
}
