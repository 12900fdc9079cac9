/*
 * Makes sure a tar file ends with an all-zero 512-byte block, the block size tar uses. The tail
 * block is read and tested, and a zero block is appended only when that block holds any non-zero
 * value.
 */
using System;
using CytaNex.Helper.ByteList;
using System.IO;
using System.Text;

namespace Common_Journal.JournalModels.SecurityData.BSITar.Fixes
{
  public static class BsiTarFixes
  {
    public static void FixLastTarBlockMustBeEmpty(FileInfo pTarFile)
    {
      if (!LastBlockIsEmpty(pTarFile))
      {
        AddEmptyBlockToEof(pTarFile);
      }
    }

    /// <summary>
    /// Builds 512 zero bytes, one full tar block, and appends them at the end of the file.
    /// </summary>
    private static void AddEmptyBlockToEof(FileInfo pFirstFile)
    {
      var emptyBlock = new ByteList();
      for (int i = 0; i < 512; i++)
      {
        emptyBlock.Add(0x0);
      }
      AppendToFile(pFirstFile, emptyBlock.ToArray());
    }

    /// <summary>
    /// Appends to an existing file, or creates the file when it does not exist yet.
    /// </summary>
    public static void AppendToFile(FileInfo pFileInfo, Byte[] pData)
    {
      using (var fileToWrite = new FileStream(pFileInfo.FullName, (pFileInfo.Exists ? FileMode.Append : FileMode.OpenOrCreate), FileAccess.Write))
      {
        fileToWrite.Write(pData, 0, pData.Length);
        fileToWrite.Close();
      }
    }

    /// <summary>
    /// Seeks to 512 bytes before the end and decodes that block through a StreamReader. The block
    /// counts as empty when every decoded character is zero.
    /// </summary>
    private static bool LastBlockIsEmpty(FileInfo pTarFile)
    {
      using (var fileStream = new FileStream(pTarFile.FullName, FileMode.Open))
      {
        using (var fileReader = new StreamReader(fileStream, Encoding.Default))
        {
          var block = new char[512];
          var lastPosition = pTarFile.Length-512;
          fileReader.BaseStream.Position = lastPosition;
          fileReader.ReadBlock(block, 0, block.Length);

          return BlockIsEmpty(block);
        }
      }
    }

    /// <summary>
    /// A null buffer counts as empty; otherwise a single non-zero character makes the block
    /// non-empty.
    /// </summary>
    private static bool BlockIsEmpty(char[] pBuffer)
    {
      if (pBuffer != null)
      {
        foreach (var bufferItem in pBuffer)
        {
          if (bufferItem != 0x0)
          {
            return false;
          }
        }
      }
      return true;
    }
  }
}
