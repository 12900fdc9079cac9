/*
 * Groups a named set of PLU entries under a database ID and formats its name and count the same
 * way the clerk configuration does. Lookup by PLU number goes through PluList and yields null when
 * the list is null or holds no match.
 */
using log4net;
using MiriRex.Helper;

namespace MiriRex.DTO.Configuration.Plu
{
    public class CashregisterPluConfiguration
    {
        public long ID { get; set; }
        public string ConfigurationName { get; set; }
        public PluList Plus { get; set; }

        public override string ToString()
        {
            int amoutn = 0;
            if (Plus != null)
            {
                amoutn = Plus.Count;
            }

            if (!string.IsNullOrEmpty(ConfigurationName))
            {
                return ConfigurationName + " amount " + amoutn.ToString();
            }

            return "no name. amount " + amoutn.ToString();
        }

        /// <summary>
        /// This matches on PluID, the per-register PLU number, not on the database ID.
        /// </summary>
        public PluDTO GetPluByID(long pluPluID)
        {
            if (Plus != null)
            {
                return Plus.GetByPluID(pluPluID);
            }

            return null;
        }
    }
}
