namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Head
{
    /// <summary>
    /// Id and name start as placeholders.
    /// </summary>
    public class User
    {
        public User()
        {
            //actual data may be overwritten later on
            id = "not set";
            name = "not set";
        }

        public string id { get; set; }
        public string name { get; set; }
    }
}
