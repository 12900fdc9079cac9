/*
 * Base for process data. It holds the raw PlainContent bytes and requires subclasses to implement
 * Add. The copy constructor builds a new ByteList from the source's content, while the ByteList
 * constructor stores nothing, so PlainContent stays null there.
 */
using System;
using CytaNex.Helper.ByteList;

namespace CytaNex.LogMessages.ApplicationData.Transaction
{
    public abstract class AProcessData
    {
        public abstract void Add(AProcessData pData);

        protected AProcessData(AProcessData pOther)
        {
            if (pOther == null)
            {
                return;
            }

            PlainContent = new ByteList(pOther.PlainContent);
        }

        protected AProcessData(ByteList pPlainContent)
        {
        }

        public ByteList PlainContent { get; set; }

        public override String ToString()
        {
            return "";
        }

        

    }
}
