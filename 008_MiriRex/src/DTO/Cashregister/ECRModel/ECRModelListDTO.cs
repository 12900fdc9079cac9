/*
 * Named list type for ECRModelDTO items, with no members beyond those of List<T>.
 */
using System.Collections.Generic;

namespace MiriRex.DTO.Cashregister.ECRModel
{
    public class ECRModelListDTO : List<ECRModelDTO>
    {
    }
}
