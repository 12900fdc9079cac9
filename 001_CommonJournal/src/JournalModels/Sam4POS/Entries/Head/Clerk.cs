/*
 * A clerk read from the "id" and "name" fields. A null object leaves both null, and ToString gives
 * "Name (ID)".
 */
using Newtonsoft.Json.Linq;

namespace Common_Journal.JournalModels.Sam4POS.Entries.Head
{
	public class Clerk
	{
        public Clerk(JObject clerk)
        {
            if (clerk == null)
                return;

            ID = clerk.Value<string>("id");
            Name = clerk.Value<string>("name");
        }

		public string ID { get; set; }

		public string Name { get; set; }



        public override string ToString()
        {
            return Name + " (" + ID + ")";
        }
    }
}
