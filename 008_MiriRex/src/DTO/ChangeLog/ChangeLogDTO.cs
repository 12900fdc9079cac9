/*
 * Carries a change log as a list of text lines.
 */
using System.Collections.Generic;

namespace MiriRex.DTO.ChangeLog
{
    public class ChangeLogDTO
    {
        public List<string> Lines { get; set; }
    }
}
