/*
 * Saves cash register configurations as XML templates in a directory named Templates, resolved
 * against the process's current directory, and reads them back. StoreAsCustomTemplate names each
 * file after the configuration's creation time in ticks. GetAll deserializes every .xml file found
 * there, and ExportTemplate copies one file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Common_Journal.General.Enumerals;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration;
using MiriRex.Helper;
using DALNETEC_Core.Exceptions;
using DALNETEC_Core.Service.ServiceContract;

namespace DALNETEC_Core.Service
{
    public class TemplateService : AService , ITemplateService
    {

        public string TemplateDirectory = "Templates";
      
        public TemplateService() : base("TemplateService")
        {
        }

        #region Implementation of ITemplateService

        public void StoreAsCustomTemplate(CashregisterConfiguration pConfig)
        {
            string saveDir = TemplateDirectory;
            if (! Directory.Exists(saveDir))
            {
                Directory.CreateDirectory(saveDir);
            }
            // The creation date is set on the caller's object before serializing, so both the
            // saved XML and the caller carry the new time; its Ticks value becomes the file name.
            pConfig.CreationDate = DateTime.Now;
            string filename = pConfig.CreationDate.Ticks.ToString();
            // FileMode.Create replaces an existing file with the same name.
            var sw = new FileStream(saveDir + '/' + filename + ".xml", FileMode.Create);
            var xser = new XmlSerializer(typeof(CashregisterConfiguration));
            try
            {
                xser.Serialize(sw, pConfig);
            }
            catch (System.Runtime.Serialization.SerializationException ex)
            {
                Log.Warn("Failed to serialize. Reason: " + ex.Message);
                throw;
            }
            finally
            {
                // The stream is closed in finally, whether serializing succeeds or throws.
                sw.Close();
            }
        }

        public List<CashregisterConfiguration> GetAll()
        {
            var result = new List<CashregisterConfiguration>();
            if (!Directory.Exists(TemplateDirectory))
            {
                return result;
            }
            var xser = new XmlSerializer(typeof(CashregisterConfiguration));
            // If one file fails to open or deserialize, the whole call ends with that exception; a
            // missing directory gives an empty list instead.
            foreach (var file in Directory.GetFiles(TemplateDirectory, "*.xml"))
            {
                using (var sr = new FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    result.Add((CashregisterConfiguration)xser.Deserialize(sr));
                }
            }
            return result;
        }

        public void ExportTemplate(string pTemplateFilename, string pTargetfilename)
        {
            // File.Copy is called without the overwrite flag, so an existing target file makes it
            // throw.
            File.Copy(pTemplateFilename, pTargetfilename);
        }

        #endregion
    }
}
