/*
 * Lists cash register journal models and can link one security data model to every non-null
 * journal in the list through each journal's own AddSecurityDataReference.
 */
using System.Collections.Generic;
using Common_Journal.General;

namespace Common_Journal.JournalModels.General.DataModel
{
    public class CashregisterJournalList : List<ACashregisterJournalModel>
    {
        public void AddSecurityModelReference(ASecurityDataModel pModel)
        {
            foreach (var aCashregisterJournalModel in this)
            {
                if (aCashregisterJournalModel != null)
                {
                    aCashregisterJournalModel.AddSecurityDataReference(pModel);
                }
            }
        }
    }
}
