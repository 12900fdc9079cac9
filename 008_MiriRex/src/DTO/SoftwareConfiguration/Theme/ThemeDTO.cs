using System;

namespace MiriRex.DTO.SoftwareConfiguration.Theme {
    [Serializable]
    public class ThemeDTO {
        /// <summary>
        /// z.B. /DarkBrownTheme.xaml
        /// </summary>
        public Uri ResourceDictionaryUri { get; set; }

        /// <summary>
        /// Bild welches Vorschau für Theme zeigt
        /// (<value>DALNETEC.SoftwareConfiguration.Themes.Icons.DarkBrown.png</value>)
        /// </summary>
        public Uri PreviewImage { get; set; }

        public string Name { get; set; }
    }
}
