/*
 * Wraps a System.IO.FileInfo for display by copying its size, name, folder and last-write date
 * into strings. The copy happens at construction or when SetValues is called again.
 * ToDataTransferObject hands back the wrapped object unchanged, and ToString joins the name and
 * size.
 */
using System.IO;

namespace GUI_Common_Journal.Common.FileInfo
{
    public class FileInfoVM : ABaseVM, IConvertableViewModel<System.IO.FileInfo>
    {
        #region Konstruktor

        public FileInfoVM(System.IO.FileInfo pModel)
        {
            SetValues(pModel);
        }
        #endregion

        #region Properties
        public string SizeKB { get; set; }
        public string FileName { get; set; }
        public string DirectoryName { get; set; }
        public string DateAsString { get; set; }
        public System.IO.FileInfo Model { get; set; }
        #endregion

        #region Public

        public void SetValues(System.IO.FileInfo pModel)
        {
            if(pModel == null)
            {
                pModel = new System.IO.FileInfo("");
            }
            Model = pModel;
            decimal kilobytes = ((decimal)pModel.Length) / 1024;
            // The "##" format rounds to a whole number: 1536 bytes gives 1.5, shown as "2 kb".
            // Zero bytes prints no digit, only " kb".
            SizeKB = kilobytes.ToString("##") + " kb";
            FileName = pModel.Name;
            DirectoryName = pModel.DirectoryName;
            // The short date pattern follows the current culture.
            DateAsString = Model.LastWriteTime.ToShortDateString();
        }

        public System.IO.FileInfo ToDataTransferObject()
        {
            return Model;
        }

        public override string ToString()
        {
            return FileName + " (" + SizeKB + ")";
        }
        #endregion
    }
}
