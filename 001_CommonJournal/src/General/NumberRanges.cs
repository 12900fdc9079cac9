/*
 * A list of number ranges whose text form puts each range on its own line, each ending with "\n".
 */
using System.Collections.Generic;

namespace Common_Journal.General
{
    public class NumberRanges : List<NumberRange>
    {

        public override string ToString()
        {
            string str = "";
            foreach (var range in this)
            {
                str += range + "\n";
            }

            return str;
        }
    }
}
