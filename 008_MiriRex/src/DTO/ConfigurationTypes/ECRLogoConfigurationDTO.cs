/*
 * Holds a named pair of header and footer logos and marks whether it is the register's current
 * logo configuration. The copy constructor makes new ECRLogoDTO instances rather than sharing the
 * source's. Equals compares name, ID, current flag and the header logo. ToString falls back to a
 * fixed text when the name is null or empty.
 */
using System;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class ECRLogoConfigurationDTO : IEquatable<ECRLogoConfigurationDTO>
    {
        public ECRLogoConfigurationDTO()
        {
        }

        /// <summary>
        /// A null source leaves all members at defaults. FooterLogo is copied when set.
        /// </summary>
        public ECRLogoConfigurationDTO(ECRLogoConfigurationDTO pLogoConfiguration)
        {
            if (pLogoConfiguration == null)
            {
                return;
            }

            ConfigurationName = pLogoConfiguration.ConfigurationName;
            IsCurrentConfiguration = pLogoConfiguration.IsCurrentConfiguration;
            ID = pLogoConfiguration.ID;
            // HeaderLogo is always rebuilt through the ECRLogoDTO copy constructor, even when the
            // source header is null, unlike FooterLogo below.
            HeaderLogo = new ECRLogoDTO(pLogoConfiguration.HeaderLogo);
            FooterLogo = pLogoConfiguration.FooterLogo == null ? null : new ECRLogoDTO(pLogoConfiguration.FooterLogo);
        }

        /// <summary>
        /// Is this configuration the current configuration for the cash register?
        /// </summary>
        public bool IsCurrentConfiguration { get; set; }

        public long ID { get; set; }
        /// <summary>
        /// User entered configuration name.
        /// </summary>
        public string ConfigurationName { get; set; }
        public ECRLogoDTO HeaderLogo { get; set; }
        public ECRLogoDTO FooterLogo { get; set; }

        #region IEquatable<ECRLogoConfigurationDTO> Members

        public override bool Equals(object pObj)
        {
            return Equals(pObj as ECRLogoConfigurationDTO);
        }

        /// <summary>
        /// FooterLogo takes no part, so configurations that differ only in the footer logo are
        /// equal.
        /// </summary>
        public bool Equals(ECRLogoConfigurationDTO pOther)
        {
            if (pOther == null)
            {
                return false;
            }

            if (ConfigurationName != pOther.ConfigurationName)
            {
                return false;
            }

            if (ID != pOther.ID)
            {
                return false;
            }

            if (IsCurrentConfiguration != pOther.IsCurrentConfiguration)
            {
                return false;
            }

            // Two null header logos count as equal.
            if (!object.Equals(HeaderLogo, pOther.HeaderLogo))
            {
                return false;
            }

            return true;
        }

        #endregion

        public override string ToString()
        {
            if (!string.IsNullOrEmpty(ConfigurationName)) { return ConfigurationName; }
            return "no name";
        }
    }
}
