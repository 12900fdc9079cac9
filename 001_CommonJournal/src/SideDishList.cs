/*
 * Plain list of side dishes with only an empty constructor.
 */
using System.Collections.Generic;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . General . AccountableItems . SideDish . Group . Dish
{
    public class SideDishList : List < SideDish >
    {
        public SideDishList ( )
        {
        }


    }
}
