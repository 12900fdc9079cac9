/*
 * Reads and writes objects of type T as XML files, using one lazily created XmlSerializer per
 * serializer instance. Deserialize signals failure only by returning default(T), which is null for
 * classes. Serialize creates the target directory when needed and replaces any existing file.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace DALNETEC_Helper_Versioning.DataTypes
{
    public class GenericSerializer<T>
    {
        private XmlSerializer mSerializer;
        private XmlSerializer Serializer{
            get { return mSerializer ?? (mSerializer = new XmlSerializer(typeof(T))); }
        }
        public T Deserialize(FileSystemInfo pFile)
        {
            if (pFile == null)
            {
                throw new ArgumentNullException(nameof(pFile));
            }

            FileStream fs = null;
            T ret = default(T);
            // Any error opening or parsing the file, including a missing file, is swallowed and
            // default(T) is returned.
            try
            {
                fs = new FileStream(pFile.FullName, FileMode.Open, FileAccess.Read);
                ret = (T)Serializer.Deserialize(fs);
            }
            catch (Exception)
            {
                // ignored
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }

            return ret;
        }

        public FileInfo Serialize(FileInfo pFile, T pObjectToSerialize)
        {
			// A FileInfo without a parent directory is rejected before anything is written.
			if (pFile.DirectoryName == null)
                throw new ArgumentNullException();

			if (!Directory.Exists(pFile.DirectoryName))
			{
				Directory.CreateDirectory(pFile.DirectoryName);
			}
			
            // FileMode.Create replaces any existing file with the new content.
            FileStream fs = new FileStream(pFile.FullName, FileMode.Create);

            try
            {
				Serializer.Serialize(fs, pObjectToSerialize);
            }
            catch (Exception)
            {
                fs.Close();
                throw;
            }
            finally
            {
                fs.Close();
            }

            return pFile;
        }
    }
}
