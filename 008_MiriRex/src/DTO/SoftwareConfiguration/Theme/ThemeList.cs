/*
 * A named list type for the available ThemeDTO entries.
 */
using System.Collections.Generic;

namespace MiriRex.DTO.SoftwareConfiguration.Theme
{
    public class ThemeList:List<ThemeDTO>
    {
    }
}
