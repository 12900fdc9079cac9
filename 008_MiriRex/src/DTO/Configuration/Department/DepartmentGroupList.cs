/*
 * A plain list of DepartmentGroup entries with no members of its own.
 */
using System.Collections.Generic;

namespace MiriRex.DTO.Configuration.Department
{
    public class DepartmentGroupList : List<DepartmentGroup>
    {
    }
}
