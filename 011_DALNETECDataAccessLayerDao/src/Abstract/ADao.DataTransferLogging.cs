/*
 * Gives the partial DAO base a parameterless constructor, a choice between database and file
 * configuration, and two info-level messages reporting how many cash registers' data reached the
 * database.
 */
using System;
using MiriRex.Helper;
using log4net;
using DALNETEC_DataAccessLayer.Exceptions;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration;
using MiriRex.DTO.ConfigurationTypes;
using System.Xml.Serialization;
using Helper_Versioning;
using MiriRex.DTO;

namespace DALNETEC_DataAccessLayer.Dao.Abstract
    {
    public abstract partial class ADao
    {
        
        public ADao()
        {
        }
        
        public enum ConfigurationHandling
        {
            UseDatabase,
            UseFile
        }

        protected void LogSuccessDataTransfer(int pCount)
        {
            Log.InfoFormat("Data of {0} cashregisters successfully transferred into Database", pCount);
        }

        protected void LogSuccessDataTransfer(int pCount, DateTime pST, DateTime pET)
        {
            // Elapsed time is end minus start: a start of 10:00:00.000 and an end of 10:00:01.250
            // log 1250 milliseconds, and an end before the start logs a negative number.
            Log.InfoFormat("Data of {0} cashregisters successfully transferred into Database in {1} Milliseconds.",
                pCount,
                (pET - pST).TotalMilliseconds);
        }
        }
    }
