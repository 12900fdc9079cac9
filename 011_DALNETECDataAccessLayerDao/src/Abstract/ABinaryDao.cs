/*
 * Writes one object of type T to a binary file and reads it back with a single BinaryFormatter
 * that is created on first use and then reused. Serialize creates the target directory if it is
 * missing, overwrites the file at directory + "/" + name, and returns the object it was given.
 * Deserialize takes a full path and throws when the file does not exist. Failures are logged and
 * rethrown to the caller.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace DALNETEC_DataAccessLayer.Dao.Abstract
{
  public class ABinaryDao<T>:AFileSystemDao<T>
  {
    private BinaryFormatter mSerializer;

    /// <summary>
    /// Getter for the lazily created Serializer.
    /// </summary>
    private BinaryFormatter Serializer
    {
      get { return mSerializer ?? (mSerializer = new BinaryFormatter ()); }
    }

    protected T Serialize(T pObject, string pDir, string pFilename)
    {
      var lDir = pDir;
      var lFulLFile = lDir + "/" + pFilename;
      Log.Info ("Serializing to " + lFulLFile);

      try
      {
        if (!Directory.Exists (lDir))
        {
          Directory.CreateDirectory (lDir);
        }

        var lFs = new FileStream (lFulLFile, FileMode.Create);
        try
        {
          Serializer.Serialize (lFs, pObject);
        }
        catch (SerializationException e)
        {
          Log.Error ("Failed to serialize. Reason: " + e.Message);
          // A serialization error is logged here, logged again by the outer handler, and then
          // reaches the caller unchanged.
          throw;
        }
        finally
        {
          Log.Info ("Serialization successfull");
          lFs.Close ();
        }
      }
      catch (Exception e)
      {
        Log.Error ("Serialization failed.", e);
        throw;
      }

      return pObject;
    }

    protected T Deserialize(String pFullFilename)
    {
      if (!File.Exists (pFullFilename))
      {
        var e = new Exception ("File to deserialize not found: " + pFullFilename);
        Log.Error (e);
        throw e;
      }

      var lFs = new FileStream (pFullFilename, FileMode.Open);
      try
      {
        // The cast throws InvalidCastException when the file holds an object of some type other
        // than T.
        return (T) Serializer.Deserialize (lFs);
      }
      catch (SerializationException e)
      {
        Log.Error (e);
        throw;
      }
      finally
      {
        lFs.Close ();
      }
    }
  }
}
