/*
 * Holds an enum constant's raw name, its localized text and a description as plain settable
 * strings.
 */
namespace GUI_Common_Journal.Common.EnumSelection
{
    /// <summary>
    /// Represent a enum and its occuring
    /// </summary>
    public class EnumValueVM : ABaseVM
    {
        #region Properties
        public string OriginalValue { get; set; }
        public string LocalizedValue { get; set; }
        public string Description { get; set; }
        #endregion

        #region Konstruktor
        public EnumValueVM() { }
        #endregion
    }
}
