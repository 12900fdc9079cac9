/*
 * Display data for one function classification: a WPF brush for its color, an icon path and a
 * description.
 */
using System.Windows.Media;
using MiriRex.Enum.SoftwareSwitches;

namespace MiriRex.DTO.Configuration.Metadata
{
    public class FunctionMetaDataDTO
    {
        public FunctionClassificationType FunctionClassificationType { get; set;}

        public SolidColorBrush Color { get; set; }

        public string IconPath { get; set; }

        public string Description { get; set; }
    }
}
