/*
 * Ties a caption kind to its text and caption type, using enum properties directly with no int
 * backing. ToString prints the kind, then the text, then the type in parentheses.
 */
using log4net;
using MiriRex.Helper;
using System;

namespace MiriRex.DTO.Configuration.System
{
    public class ECRCaptionDTO
    {
        public long ID { get; set; }
        public MiriRex.Enum.ECRConfigurationSwitches.CaptionType CaptionType { get; set; }
        public MiriRex.Enum.ECRConfigurationSwitches.Caption Type { get; set; }

        public string Caption { get; set; }

        public override string ToString()
        {
            return Type.ToString() + " => " + Caption + "(" + CaptionType.ToString() + ")";
        }
    }
}
