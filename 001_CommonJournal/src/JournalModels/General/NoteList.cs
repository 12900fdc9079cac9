/*
 * Collects text notes grouped by sender and renders them as numbered groups.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.General
{
    public class NoteList : Dictionary<NoteSender, List<string>>
    {
        public override string ToString()
        {
            var retStr = "";
	        // With two senders, the output is "1: A\nnote\n\n2: B\nnote\n". A blank line separates
	        // the groups but does not follow the last one.
	        if (Count == 0) return "no notes";

            var i = 1;
            foreach (var kv in this)
            {
                NoteSender sender = kv.Key;
                var notes = kv.Value;

                retStr += i + ": " + sender + "\n";
                if (notes != null)
                {
                    foreach (var note in notes)
                    {
                        retStr += note + "\n";
                    }
                }

                if (Count != i)
                    retStr += "\n";
                i++;
            }

            return retStr;
        }

        public void AddNote(NoteSender pSender, string pMessage)
        {
            // A key with a null list gets a new list before the note is appended. A new sender
            // gets a one-note list.
            if (ContainsKey(pSender))
            {
                if (this[pSender] == null)
                {
                    this[pSender] = new List<string>();
                }
                this[pSender].Add(pMessage);
            }
            else
            {
                Add(pSender, new List<string>() { pMessage });
            }
        }
    }
}
