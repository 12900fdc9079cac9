using System.Collections.Generic;
using MiriRex.DTO.Dataloader.Integration;

namespace DALNETEC_DataAccessLayer.Dao.Interface
{
    /// <summary>
    /// Stores the result of an integration as integrationResult.xml in its integration folder.
    /// </summary>
    public interface IIntegrationResultDao
    {
        IntegrationResult Create(IntegrationResult pObject);
        List<IntegrationResult> Create(List<IntegrationResult> pObjects);
    }
}
