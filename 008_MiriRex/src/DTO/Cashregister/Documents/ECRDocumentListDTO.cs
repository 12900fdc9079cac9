/*
 * A named list type for documentation entries that adds no members of its own.
 */
using System.Collections.Generic;

namespace MiriRex.DTO.Cashregister.Documents
{
    public class ECRDocumentListDTO : List<ECRDocumentDTO>
    {
    }
}
