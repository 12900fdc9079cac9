/*
 * Holds a receipt logo's type, print flag, ID and name. The copy constructor copies all four and
 * leaves defaults when given null, and the name constructor defaults the type to File.
 */
using System;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Logo
{
  [Serializable]
  public class ReceiptLogo
  {
    public LogoType LogoType { get; set; }
    public bool Print { get; set; }


    public long ID { get; set; }


    public string Name { get; set; }

    public ReceiptLogo(ReceiptLogo pOther)
    {
      if (pOther == null) return;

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
  }
}
