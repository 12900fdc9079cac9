namespace TSE_GUICommon.General.EnumSelection
{
    /// <summary>
    /// Klasse für die GUI-Darstellung in der ListView
    /// </summary>
    public class EnumValueVM : ABaseVM
    {
        /// <summary>
        /// Langer Infotext
        /// </summary>
        public string OriginalValue
        {
            get;
            set;
        }
        /// <summary>
        /// Wird in der ListBox angezeigt
        /// </summary>
        public string LocalizedValue
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }


        /// <summary>
        /// Plain holder. All three strings start null and are set by whoever creates it.
        /// </summary>
        public EnumValueVM()
        {

        }
    }
}
