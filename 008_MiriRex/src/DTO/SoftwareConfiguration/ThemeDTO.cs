/*
 * Describes a theme by its name, resource dictionary URI and preview image URI.
 */
using System;

namespace MiriRex.DTO.SoftwareConfiguration
{
     [Serializable]
    public class ThemeDTO
    {
        #region Properties

        public Uri ResourceDictionaryUri { get; set; }

        public Uri PreviewImage { get; set; }

        public string Name { get; set; }

        #endregion
    }
}
