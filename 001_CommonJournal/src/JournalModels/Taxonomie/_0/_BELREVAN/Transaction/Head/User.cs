namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.Head
{
    public class User
    {
        /// <summary>
        /// Placeholders keep user id and name non-null after construction.
        /// </summary>
        public User()
        {
            this.id = "not set";
            this.name = "not set";
        }

        /// <summary>
        ///   unique alphanumeric ID
        /// </summary>
        public string id { get; set; }

        /// <summary>
        ///   name of the user
        /// </summary>
        public string name { get; set; }
    }
}
