/*
 * Plain list of side dishes with no behaviour of its own.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.SideDish.Group.Dish
{
    public class SideDishList : List<SideDish>
    {
    }
}
