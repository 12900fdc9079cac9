using Common_Journal.General.Enumerals;

namespace Common_Journal.JournalModels.General
{
    public class RegisterInfo
    {
        /// <summary>
        /// rootpfad zur registerkasse, die von der Systemkasse erkannt wurde
        /// </summary>
        public string RootPath { get; set; }

        /// <summary>
        /// Name des Systems
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gibt den Namen des Kasssensystems an
        /// </summary>
        public string CashregisterModel { get; set; }




        /// <summary>
        /// Always comes from BrandAsEnum, so an unset value shows the enum's default member name.
        /// </summary>
        public string Brand
        {
            get
            {
                return BrandAsEnum.ToString();
            }
        }

        /// <summary>
        /// gibt den Hersteller der Registerkasse an
        /// </summary>
        public Manufacturer BrandAsEnum { get; set; }


        /// <summary>
        /// Der produktname der Software
        /// </summary>
        public string SoftwareName { get; set; }

        /// <summary>
        /// die Version der Software/Registerkasse
        /// </summary>
        public string SoftwareVersion { get; set; }

        /// <summary>
        /// Die Systemserial
        /// </summary>
        public string Serial { get; set; }


        /// <summary>
        /// Joins the values with no null checks. Unset strings appear as empty, which can give text
        /// such as " V Serial: ".
        /// </summary>
        public override string ToString()
        {
            string lResult = "";
            lResult += Brand + " " + CashregisterModel + " V" + SoftwareVersion + " Serial: " + Serial;
            lResult += " Name: " + Name;

            return lResult;
        }
    }
}
