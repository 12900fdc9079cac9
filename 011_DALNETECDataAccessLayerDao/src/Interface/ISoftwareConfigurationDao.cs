/*
 * Adds a parameterless Get for SoftwareConfigurationDTO on top of full CRUD.
 */
using MiriRex.DTO.SoftwareConfiguration;

namespace DALNETEC_DataAccessLayer.Dao.Interface
{
    public interface ISoftwareConfigurationDao : IFullCRUDDao<SoftwareConfigurationDTO>
    {
        SoftwareConfigurationDTO Get();
    }
}
