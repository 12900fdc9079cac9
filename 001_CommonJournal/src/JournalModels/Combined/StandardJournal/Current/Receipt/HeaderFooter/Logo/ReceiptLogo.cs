/*
 * Describes a receipt logo by ID, name, logo type and a print flag, with LogoType starting as
 * None. A logo can be built empty, from a name with a type that defaults to File, or as a copy of
 * another logo; a null copy source leaves the defaults in place.
 */
using System;
using System.CodeDom;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Logo
{
    [Serializable]
    public class ReceiptLogo
    {
        public LogoType LogoType { get; set; } = LogoType.None;
        public Boolean Print { get; set; }



        public long ID { get; set; }
        public string Name { get; set; }

        public ReceiptLogo(ReceiptLogo pOther)
        {
            if (pOther == null)
            {
                return;
            }

            LogoType = pOther.LogoType;
            Print = pOther.Print;
            Name = pOther.Name;
            ID = pOther.ID;
        }

        public ReceiptLogo(string pName, LogoType pType = LogoType.File)
        {
            Name = pName;
            LogoType = pType;
        }

        public ReceiptLogo()
        {
        }

        public override bool Equals(object pObj)
        {
            return Equals((ReceiptLogo) pObj);
        }

        public bool Equals(ReceiptLogo pOther)
        {
            throw new NotImplementedException();
        }
    }
}
