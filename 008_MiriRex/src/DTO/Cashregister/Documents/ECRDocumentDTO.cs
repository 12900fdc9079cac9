/*
 * One documentation entry: its kind, a relative file path and a display text. The path or the text
 * may be left null.
 */
namespace MiriRex.DTO.Cashregister.Documents
{
    public class ECRDocumentDTO
    {
        public ECRDocumentType ECRDocumentType
        {
            get;
            set;
        }

        public string Path
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }
    }
}
