/*
 * Holds a company's contact and address fields as plain settable strings, and renders the name,
 * company, telephone and e-mail as one labelled line each.
 */
namespace Common_Journal.General
{
    public class CompanyInformation
    {
        public string Name { get; set; }
        public string CompanyName { get; set; }
        public string Telephone { get; set; }
        public string EMail { get; set; }
        public string City { get; set; }
        public string Street { get; set; }
        public string ZipCode { get; set; }

        /// <summary>
        /// City, Street and ZipCode are left out of this text, and each printed line ends with
        /// "\n".
        /// </summary>
        public override string ToString()
        {
            return ("Name: " + Name + "\n") +
                   ("Company: " + CompanyName + "\n") +
                   ("Telephone: " + Telephone + "\n") +
                   ("EMail: " + EMail +"\n")
                   ;
        }
    }
}
