/*
 * Contract for listing external programming tools, optionally filtered by a flag, and looking one
 * up by model.
 */
using Common_Journal.General.Enumerals;
using MiriRex.DTO.Cashregister.ExternalTools;

namespace DALNETEC_DataAccessLayer.Dao.Interface
{
  public interface IExternalProgrammingToolsDao
  {
    ExternalProgrammingToolListDTO GetAll (bool pWithDataOnly = false);

    ExternalProgrammingToolDTO GetByModel (ECRModel pModel);
  }
}
