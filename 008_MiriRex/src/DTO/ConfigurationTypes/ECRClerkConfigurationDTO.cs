/*
 * Holds a named clerk configuration with its clerk list and marks whether it is the register's
 * current one. The copy constructor builds a fresh list and wraps each source clerk in a new
 * ClerkDTO. ToString reports the name and the clerk count.
 */
using System;
using System.Collections.Generic;
using MiriRex.DTO.Configuration;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class ECRClerkConfigurationDTO
    {
        public ECRClerkConfigurationDTO()
        {
        }
        public ECRClerkConfigurationDTO(ECRClerkConfigurationDTO pConf)
        {
            if (pConf == null)
            {
                return;
            }

            ConfigurationName = pConf.ConfigurationName;

            // The copy always gets a list, empty when the source has none, so code reading a
            // copied configuration can iterate Clerks without a null check.
            Clerks = new List<ClerkDTO>();
            if (pConf.Clerks != null)
            {
                foreach (var clerk in pConf.Clerks)
                {
                    // Each copied clerk receives this new configuration, not the source, as its
                    // second argument.
                    Clerks.Add(new ClerkDTO(clerk, this));
                }
            }

            DateTime = pConf.DateTime;
            IsCurrentConfiguration = pConf.IsCurrentConfiguration;
            ID = pConf.ID;
        }

        public long ID { get; set; }
        public DateTime? DateTime { get; set; }
        public string ConfigurationName { get; set; }
        public ClerkSystemConfigurationDTO ClerkSystemSettings { get; set; }
        public List<ClerkDTO> Clerks { get; set; }

        /// <summary>Is this configuration the current configuration for the cash register?</summary>
        public bool IsCurrentConfiguration { get; set; }

        public override string ToString()
        {
            var fAmountofClerks = 0;
            if (Clerks != null)
            {
                fAmountofClerks = Clerks.Count;
            }

            if (!string.IsNullOrEmpty(ConfigurationName))
            {
                return ConfigurationName + " amount " + fAmountofClerks;
            }

            return "no name. amount " + fAmountofClerks;
        }
    }
}
