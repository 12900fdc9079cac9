/*
 * A named list type for customer records that adds no members of its own.
 */
using System.Collections.Generic;

namespace MiriRex.DTO.Cashregister.Customer
{
    public class CustomerDataList : List<CustomerData>
    {
    }
}
