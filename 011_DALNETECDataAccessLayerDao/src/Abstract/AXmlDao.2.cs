/*
 * Writes an object as XML to a file in a given directory, creating the directory first if it is
 * absent, and returns the same object.
 */
using log4net;
using System.Xml.Serialization;
using System.IO;
using DALNETEC_DataAccessLayer.Exceptions;

namespace DALNETEC_DataAccessLayer.Dao.Abstract
{
    public abstract class AXmlDao<T> : AClassBasedDao<T>
    {
        protected T Serialize(T pObject, string pDirName, string pFileName)
        {
           
            // A null object comes straight back, so no directory or file is created.
            if (pObject==null ){
                return pObject;
            }

            // The serializer is built from the runtime type, so a derived object is written with
            // its own members.
            XmlSerializer xmlSerializer = new XmlSerializer(pObject.GetType());
            if (!Directory.Exists(pDirName))
            {
                Directory.CreateDirectory(pDirName);
            }

            // The false flag overwrites any existing file rather than appending to it.
            using (StreamWriter textWriter = new StreamWriter(pDirName + "/" + pFileName, false))
            {
                xmlSerializer.Serialize(textWriter, pObject);
            }
            return pObject;
        }
    }
}
