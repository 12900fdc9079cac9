using System.Linq;

namespace Common_Journal.General
{
    public class NumberRange
    {
        public string Caption { get; set; }
        public NumberRange(long pNumber1)
        {
            Add(pNumber1);
        }

        public NumberRange(long pNumber1, long pNumber2)
        {
            Add(pNumber1);
            Add(pNumber2);
        }

        public NumberRange(NumberRange pOther)
        {
            if (pOther == null)
            {
                return;
            }

            Add(pOther.From);
            Add(pOther.To);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumberRange"/> class.
        /// </summary>
        public NumberRange() : this(0, 0)
        {
        }

        /// <summary>
        /// Gets or sets from.
        /// </summary>
        /// <value>
        /// From.
        /// </value>
        public long From { get; set; }
        /// <summary>
        /// Gets or sets to.
        /// </summary>
        /// <value>
        /// To.
        /// </value>
        public long To { get; set; }

        /// <summary>
        /// Toes the string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return From + " - " + To;
        }

        /// <summary>
        /// Adds the specified p ID.
        /// </summary>
        /// <param name="pID">The p ID.</param>
        public void Add(long pID)
        {
            if (From == 0)
            {
                From = pID;
            }

            if (To == 0)
            {
                To = pID;
            }

            if (pID < From)
            {
                From = pID;
            }

            if (pID > To)
            {
                To = pID;
            }
        }

        /// <summary>
        /// True, if both from and to are not 0.
        /// </summary>
        /// <returns></returns>
        public bool AnythingSet()
        {
            return To != 0 && From != 0;
        }
    }
}
