using System;

namespace MiriRex.DTO.Configuration.Logo
{
    /// <summary>
    /// Logo setup of a register. Equality compares name, ID, the current flag and the header logo,
    /// but not the footer logo.
    /// </summary>
    public class ECRLogoConfigurationDTO : IEquatable<ECRLogoConfigurationDTO>
    {
        public ECRLogoConfigurationDTO()
        {
        }

        /// <summary>
        /// Copy constructor. The header logo gets a new object, but its byte array is shared with
        /// the source. FooterLogo is copied when set. A null source gives empty defaults.
        /// </summary>
        public ECRLogoConfigurationDTO(ECRLogoConfigurationDTO pLogoConfiguration)
        {
            if (pLogoConfiguration == null)
                return;

            ConfigurationName = pLogoConfiguration.ConfigurationName;
            IsCurrentConfiguration = pLogoConfiguration.IsCurrentConfiguration;
            ID = pLogoConfiguration.ID;
            HeaderLogo = new ECRLogoDTO(pLogoConfiguration.HeaderLogo);
            FooterLogo = pLogoConfiguration.FooterLogo == null ? null : new ECRLogoDTO(pLogoConfiguration.FooterLogo);
        }

        /// <summary>
        /// Whether it is the actual currently active logo configuration on the ECR
        /// </summary>
        public bool IsCurrentConfiguration { get; set; }

        /// <summary>
        /// The ID of the logo in the ECR / Device
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// The name of the logo configuration. It's to identify the current selected logo configuration of the ECR
        /// </summary>
        public string ConfigurationName { get; set; }

        /// <summary>
        /// The logo image, positioned at the header of the receipt
        /// </summary>
        public ECRLogoDTO HeaderLogo { get; set; }

        /// <summary>
        /// The logo image, positioned at the footer of the receipt
        /// </summary>
        public ECRLogoDTO FooterLogo { get; set; }

        /// <summary>
        /// Objects of other types are not equal.
        /// </summary>
        public override bool Equals(object pObj)
        {
            return Equals(pObj as ECRLogoConfigurationDTO);
        }

        /// <summary>
        /// A null argument is not equal.
        /// </summary>
        public bool Equals(ECRLogoConfigurationDTO pOther)
        {
            if (ReferenceEquals(pOther, null))
            {
                return false;
            }

            if(ConfigurationName != pOther.ConfigurationName)
            {
                return false;
            }

            if(ID != pOther.ID)
            {
                return false;
            }

            if(IsCurrentConfiguration != pOther.IsCurrentConfiguration)
            {
                return false;
            }

            if(HeaderLogo == null ? pOther.HeaderLogo != null : HeaderLogo.Equals(pOther.HeaderLogo) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Falls back to "no name" when the name is null or empty.
        /// </summary>
        public override string ToString()
        {
            if(!String.IsNullOrEmpty(ConfigurationName))
            {
                return ConfigurationName;
            }
            return "no name";
        }
    }
}
