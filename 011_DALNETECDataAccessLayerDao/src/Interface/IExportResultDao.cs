using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Export;

namespace DALNETEC_DataAccessLayer.Dao.Interface
{
  public interface IExportResultDao:IFullCRUDDao<ExportResult>
  {
    ExportResultList GetAllByCashregister (CashRegister pRegister);
  }
}
