/*
 * Plain list of item entries, the sold articles of a transaction.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.Insika.Xml.DataModel.transaction;

namespace Common_Journal.JournalModels.Insika.Xml.DataModel.transaction.Item
{
    public class itemList:List<item>
    {

    }
  
}
