/*
 * A list of storage media that can return its first medium, filter itself by storage type, and
 * print its media separated by commas.
 */
using System.Collections.Generic;
using System.Linq;

namespace Common_Journal.Storage.General
{
    public class StorageList : List<AStorage>
    {
        /// <summary>
        /// The first medium, or null for an empty list.
        /// </summary>
        public AStorage GetFirst()
        {
            return this.FirstOrDefault();
        }

        public StorageList GetByType(StorageType pType)
        {
            var ret = new StorageList();
            // Null entries are dropped. StorageType.All keeps every other medium, and any other
            // type keeps only media of exactly that type. The filtered media go into a new list.
            ret.AddRange(this.Where(s => s != null && (pType == StorageType.All || s.StorageType == pType)));
            return ret;
        }

        public override string ToString()
        {
            return string.Join(", ", this);
        }
    }
}
