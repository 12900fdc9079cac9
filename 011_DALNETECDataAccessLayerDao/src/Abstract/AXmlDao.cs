/*
 * Writes one object of type T to an XML file and reads it back through an XmlSerializer for
 * typeof(T), created on first use and reused afterwards. Serialize rejects a null object or an
 * empty directory or file name, creates the directory if needed, and overwrites the file at dir +
 * "/" + name. If writing fails, it closes and deletes the partly written file before rethrowing.
 * DeSerialize builds the same path from directory and file name and throws when the file is
 * absent.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using MiriRex.DTO.Configuration;

namespace DALNETEC_DataAccessLayer.Dao.Abstract
{
  public abstract class AXmlDao<T>:AFileSystemDao<T>
  {
    private XmlSerializer mSerializer;

    /// <summary>
    /// Getter for the lazily created Serializer.
    /// </summary>
    private XmlSerializer Serializer
    {
      // An XmlSerializer for a type it cannot handle throws on construction, so the first
      // Serialize or DeSerialize call fails at this point.
      get { return mSerializer ?? (mSerializer = new XmlSerializer (typeof (T))); }
    }

    protected T Serialize(T pObject, String pDir, String pFilename)
    {
      if (pObject == null)
      {
        throw new ArgumentNullException ("pObject");
      }

      if (String.IsNullOrEmpty (pFilename))
      {
        throw new ArgumentNullException ("pFilename");
      }

      if (String.IsNullOrEmpty (pDir))
      {
        throw new ArgumentNullException ("pDir");
      }

      if (Serializer == null)
      {
        throw new Exception ("Serializer not ready");
      }

      var lDir = pDir;
      if (!Directory.Exists (lDir))
      {
        Directory.CreateDirectory (lDir);
      }

      var lFulLFile = lDir + "/" + pFilename;

      var lXmlWriter = new FileStream (lFulLFile, FileMode.Create);
      try
      {
        Serializer.Serialize (lXmlWriter, pObject);
        return pObject;
      }
      catch (Exception e)
      {
        // The stream is closed before the delete so the file is released and can be removed; the
        // finally block closes it a second time.
        lXmlWriter.Close ();
        if (File.Exists (lFulLFile))
        {
          File.Delete (lFulLFile);
        }
        Log.Warn ("Failed to serialize. Reason: " + e.Message, e);
        throw;
      }
      finally
      {
        lXmlWriter.Close ();
      }
    }

    protected T DeSerialize(String pDir, String pFilename)
    {
      // The path is joined with a forward slash exactly as Serialize does, so a file written there
      // is found with the same directory and file name pair.
      var lFull = pDir + "/" + pFilename;
      if (!File.Exists (lFull))
      {
        throw new Exception ("XMLfile does not exist");
      }

      FileStream lXmlReader = null;

      try
      {
        lXmlReader = new FileStream (pDir + "/" + pFilename, FileMode.Open);
        return (T) Serializer.Deserialize (lXmlReader);
      }
      catch (SerializationException e)
      {
        Log.Warn ("XMLConfiguration could not be read. " + e.Message);
        throw;
      }
      finally
      {
        if (lXmlReader != null)
        {
          lXmlReader.Close ();
        }
      }
    }
  }
}
