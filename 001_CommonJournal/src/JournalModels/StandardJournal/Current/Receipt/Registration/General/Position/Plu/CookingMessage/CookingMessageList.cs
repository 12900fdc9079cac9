/*
 * A list of cooking messages with an order-sensitive comparison. Two lists match when they have
 * the same count and, at every index, both entries are null or both carry the same ID. The Message
 * text is never compared. PluPosition.Equals relies on it.
 */
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu.CookingMessage
{
    [Serializable]
    public class CookingMessageList : List<CookingMessage>
    {
        /// <summary>
        /// An overload, not an override of object.Equals, so it runs only when called with a
        /// List&lt;CookingMessage&gt; argument; a null argument returns false.
        /// </summary>
        public bool Equals(List<CookingMessage> pOther)
        {
            CookingMessageList other = this;
            List<CookingMessage> compare = pOther;

            if (compare == null)
            {
                return false;
            }

            if (other.Count != compare.Count)
            {
                return false;
            }

            for (int i = 0; i < other.Count; i++)
            {
                CookingMessage objectWithMessage = other[i];
                CookingMessage compareObject = compare[i];

                if ((compareObject != null) || (objectWithMessage != null))
                {
                    //If one is not null by now, return false:
                    if (compareObject == null)
                    {
                        return false;
                    }

                    if (objectWithMessage == null)
                    {
                        return false;
                    }

                    if (compareObject.ID != objectWithMessage.ID)
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
