/*
 * Declares ReportCreationService as an implementation of IReportCreationService; its body adds no
 * fields, constructors or methods.
 */
using MiriRex.DTO.SoftwareConfiguration;
using DALNETEC_Core.Service.ServiceContract;
using DALNETEC_DataAccessLayer;
using DALNETEC_DataAccessLayer.DAO;
using DALNETEC_Core.Exceptions;

namespace DALNETEC_Core.Service
{
    public class ReportCreationService : IReportCreationService
    {
    }
}
