/*
 * A caption text tagged with its caption kind and its target.
 */
using MiriRex.Enum;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class ECRCaptionDTO
    {
        public long ID { get; set; }
        public ECRConfigurationSwitches.CaptionType CaptionType { get; set; }
        public ECRConfigurationSwitches.Caption Type { get; set; }
        public string Caption { get; set; }

        /// <summary>
        /// Formats as Type, then " =&gt; ", the caption text, and CaptionType in parentheses.
        /// </summary>
        public override string ToString()
        {
            return Type + " => " + Caption + "(" + CaptionType + ")";
        }
    }
}
