/*
 * Holds a cash register's display name and description as two plain strings.
 */
namespace MiriRex.DTO.Cashregister.BaseData
{
    public class CashregisterBaseInformation
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
