/*
 * Reads and writes one object of type T as an XML file with an XmlSerializer that is built for
 * typeof(T) on first use and then reused by this instance. Reading reports every failure as
 * default(T) instead of throwing, so callers must check the result for null. Writing closes the
 * stream and lets any failure propagate.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Helper_Versioning.DataTypes
{
    public class GenericSerializer<T>
    {
        private XmlSerializer mSerializer;

        private XmlSerializer Serializer
        {
            get
            {
                return mSerializer ?? (mSerializer = new XmlSerializer(typeof(T)));
            }
        }

        public T Deserialize(FileSystemInfo pFile)
        {
            if(pFile == null)
            {
                throw new ArgumentNullException("pFile");
            }
            FileStream fileStream = null;
            try
            {
                // Any failure here, such as a missing file or XML that does not fit T, is
                // swallowed and ends in the default(T) return below.
                fileStream = new FileStream(pFile.FullName, FileMode.Open, FileAccess.Read);
                T obj = (T) Serializer.Deserialize(fileStream);
                return obj;
            }
            catch(Exception)
            {
            }
            finally
            {
                if(fileStream != null)
                {
                    fileStream.Close();
                }
            }
            return default(T);
        }

        /// <summary>
        /// Creates the target folder when it is missing. FileMode.Create replaces any existing file
        /// with the new content.
        /// </summary>
        public FileInfo Serialize(FileInfo pFile, T pObjectToSerialize)
        {
            if(pFile.DirectoryName == null)
            {
                throw new ArgumentNullException();
            }
            if(!Directory.Exists(pFile.DirectoryName))
            {
                Directory.CreateDirectory(pFile.DirectoryName);
            }
            FileStream fileStream = new FileStream(pFile.FullName, FileMode.Create);
            try
            {
                Serializer.Serialize(fileStream, pObjectToSerialize);
            }
            catch(Exception)
            {
                fileStream.Close();
                throw;
            }
            finally
            {
                fileStream.Close();
            }
            return pFile;
        }
    }
}
