namespace MiriRex.DTO.ConfigurationTypes
{
    using global::System.Collections.Generic;

    using MiriRex.DTO.Configuration;



    /// <summary>
    /// DTO class to save all plu configurations
    /// </summary>
    public class ECRPLUConfigurationDTO
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ECRPLUConfigurationDTO"/> class
        /// </summary>
        public ECRPLUConfigurationDTO()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ECRPLUConfigurationDTO"/> class
        /// </summary>
        /// <param name="pDTO">copy constructor</param>
        public ECRPLUConfigurationDTO(ECRPLUConfigurationDTO pDTO)
        {
            // pDTO must not be null; unlike the logo copy constructor, there is no guard.
            this.IsCurrentConfiguration = pDTO.IsCurrentConfiguration;
            // The list is always created, so the copy never has a null Plus, even when the source
            // does.
            this.Plus = new List<PluDTO>();

            if (pDTO.Plus != null)
            {
                foreach (PluDTO x in pDTO.Plus)
                {
                    // Each PLU is copied with this configuration as its owner, so the copies
                    // belong to the new configuration and not to the source.
                    this.Plus.Add(new PluDTO(x, this));
                }
            }

            this.ConfigurationName = pDTO.ConfigurationName;
            this.ID = pDTO.ID;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is current configuration.
        /// </summary>
        public bool IsCurrentConfiguration
        {
            get;
            set;
        }

        /// <summary>
        /// gets or sets the plu configuration id
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// gets or sets the name of this configuration
        /// </summary>
        public string ConfigurationName { get; set; }

        /// <summary>
        /// gets or sets all plus of this configuration
        /// </summary>
        public List<PluDTO> Plus { get; set; }

        /// <summary>
        /// Return a nice string to display in the ui
        /// </summary>
        /// <returns>nice string to display in the ui</returns>
        public override string ToString()
        {
            // A null Plus list is shown as a count of zero.
            int count = 0;
            if (this.Plus != null)
            {
                count = this.Plus.Count;
            }

            // An empty name is treated the same as null and gets the fallback text, for example
            // "no name. amount 3".
            if (!string.IsNullOrEmpty(this.ConfigurationName))
            {
                return this.ConfigurationName + " amount "  + count;
            }

            return "no name. amount " + count;
        }
    } // class ECRPLUConfigurationDTO
}
