/*
 * Contract for storing an export result and fetching all results for a cash register.
 */
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Export;

namespace DALNETEC_DataAccessLayer.Dao.Interface
{
  public interface IExportResultDao
  {
    ExportResult Create (ExportResult pObject);
    ExportResultList GetAllByCashregister (CashRegister pRegister);
  }
}
