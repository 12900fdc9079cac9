/*
 * Static file helpers over System.IO with log4net logging: whole-file, line-list and byte reads,
 * overwrite and append writes, reading or inserting at a 1-based line number, recursive directory
 * copy, an MD5 hex checksum over a byte range, and choosing a free "_N" file name. No state is
 * shared beyond the logger. Each method closes its own reader or writer, except ReadFileAsStream,
 * which returns an open reader the caller must close. Several methods log and rethrow failures,
 * while ReadAsByteArray logs and returns an empty array.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using log4net;

namespace MiriRex.Helper
{
	public static class FileHelper
	{
		private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		public static bool IsFileNewer(FileInfo pBinaryFile, FileInfo pPreInterpretedFile)
		{
			// Strictly later only: equal timestamps give false.
			return (pBinaryFile.LastWriteTime > pPreInterpretedFile.LastWriteTime);
		}

		public static string ReadFileAsString(string pFilename)
		{
			try
			{
				Log.Info( "trying to read file");
				// An empty name throws, but a missing file is not an error and yields "".
				if (string.IsNullOrEmpty(pFilename)) throw new ArgumentNullException("pFilename");
				var lret = "";
				if (File.Exists(pFilename))
				{
					// Encoding.Default is also used by Append, ReadLine and WriteLine, while
					// ReadAsLines and WriteFile use the StreamReader/StreamWriter default
					// encoding.
					var lstr = new StreamReader(pFilename, Encoding.Default);
					lret = lstr.ReadToEnd();
					lstr.Close();
				}

				return lret;
			}
			catch (Exception ex)
			{
				Log.Error( "reading of file failed", ex);
				throw;
			}
		}
		public static List<string> ReadAsLines(string pFilename)
		{
			string line;
			// There is no existence check here, so a missing file throws without being logged.
			var file = new StreamReader(pFilename);
			var lines = new List<string>();
			while ((line = file.ReadLine()) != null)
			{
				lines.Add(line);
			}

			file.Close();
			return lines;
		}

		public static byte[] ReadAsByteArray(string pFileName)
		{
			if (string.IsNullOrEmpty(pFileName))
			{
				throw new ArgumentNullException(pFileName);
			}

			byte[] buff;
			try
			{
				if (!File.Exists(pFileName))
				{
					// A missing file, an empty file and a caught read error (below) all give an
					// empty array, so callers cannot tell them apart.
					return new byte[0];
				}
				var fs = new FileStream(pFileName, FileMode.Open, FileAccess.Read);
				var br = new BinaryReader(fs);

				var numBytes = new FileInfo(pFileName).Length;
				buff = br.ReadBytes((int)numBytes);

				fs.Close();
				fs.Dispose();
				br.Close();
			}
			catch (Exception ex)
			{
				Log.Error( "error reading file as bytearray", ex);
				return new byte[0];
			}

			return buff;
		}
		public static StreamReader ReadFileAsStream(string pFilename)
		{
			try
			{
				Log.Info( "trying to read file as stream");
				return (new StreamReader(pFilename));
			}
			catch (Exception ex)
			{
				Log.Error( "error while reading file", ex);
				throw;
			}
		}
		public static void WriteFile(string pFilename, string pLines)
		{
			try
			{
				Log.Info( "trying to write Lines to file");
				var lstr = new StreamWriter(pFilename);
				lstr.Write(pLines);
				lstr.Close();
			}
			catch (Exception ex)
			{
				Log.Error( "error writing Lines to file", ex);
				throw;
			}
		}
		public static void Append(string pFilename, string pLines)
		{
			try
			{
				Log.Info( "trying to append Lines to file");
				var lstr = new StreamWriter(pFilename, true, Encoding.Default);
				lstr.Write(pLines);
				lstr.Close();
			}
			catch (Exception ex)
			{
				Log.Error( "error appending Lines to file", ex);
				throw;
			}
		}
		public static string ReadLine(string pFilename, int pLine)
		{
			try
			{
				Log.Info("trying to read a specific linenumber from file");
				var lret = "";
				// Counts lines read, and the loop stops once the pLine-th line is in lret. With
				// pLine 3 on a two-line file the counter ends at 2, so "" is returned. pLine 0 or
				// less also returns "".
				float lcounter = 0;
				if (File.Exists(pFilename))
				{
					var lstr = new StreamReader(pFilename, Encoding.Default);
					while (!lstr.EndOfStream && lcounter < pLine)
					{
						lcounter++;
						lret = lstr.ReadLine();
					}

					lstr.Close();
					if (lcounter < pLine) lret = "";
				}

				return lret;
			}
			catch (Exception ex)
			{
				Log.Error("error reading a specific linenumber from file", ex);
				throw;
			}
		}
		public static void WriteLine(string pFilename, int pLine, string pLines, bool pReplace)
		{
			try
			{
				Log.Info("trying to write to a specific linennumber of a file");
				var lret = "";

				// Only "\r\n" separates lines, so a file using bare "\n" is treated as a single
				// line.
				var splitter = new string[] { "\r\n" };

				if (File.Exists(pFilename))
				{
					var lstr = new StreamReader(pFilename, Encoding.Default);
					lret = lstr.ReadToEnd();
					lstr.Close();
				}

				var lsplit = lret.Split(splitter, StringSplitOptions.None);

				// pLine is 1-based. For "a\r\nb" with pLine 2 and "x", insert gives "a\r\nx\r\nb"
				// and replace gives "a\r\nx". A missing file splits into [""], so pLine 1 targets
				// that one empty line.
				if (lsplit.Length >= pLine)
				{
					if (!pReplace)
						lsplit[pLine - 1] = pLines + "\r\n" + lsplit[pLine - 1];
					else
						lsplit[pLine - 1] = pLines;
					lret = "";
					for (var i = 0; i < lsplit.Length - 1; i++)
					{
						lret += lsplit[i] + "\r\n";
					}

					lret += lsplit[lsplit.Length - 1];
				}
				else
				{
					for (var i = 0; i < pLine - lsplit.Length; i++)
					{
						lret += "\r\n";
					}

					lret += pLines;
				}

				// The whole file is rewritten, not patched in place.
				var lstw = new StreamWriter(pFilename, false, Encoding.Default);

				lstw.Write(lret);

				lstw.Close();
			}
			catch (Exception ex)
			{
				Log.Error("error writing to a specific linenumber of a file", ex);
				throw;
			}
		}

		public static void DirectoryCopy(string pSourceDirName, string pDestDirName, bool pCopySubDirs)
		{
			var sourceDir = new DirectoryInfo(pSourceDirName);
			var subDirs = sourceDir.GetDirectories();

			if (!sourceDir.Exists)
			{
				throw new DirectoryNotFoundException("Source directory does not exist or could not be found: " + pSourceDirName);
			}
			if (!Directory.Exists(pDestDirName))
			{
				Directory.CreateDirectory(pDestDirName);
			}

			foreach (var file in sourceDir.GetFiles())
			{
				string lTempPath = Path.Combine(pDestDirName, file.Name);
				// Overwrite is false, so a file already in the destination throws IOException and
				// leaves the copy partly done.
				file.CopyTo(lTempPath, false);
			}

			if (pCopySubDirs)
				foreach (var subDir in subDirs)
				{
					string lTempPath = Path.Combine(pDestDirName, subDir.Name);
					// Recursion passes true, so every level below is copied.
					DirectoryCopy(subDir.FullName, lTempPath, true);
				}
		}

		public static void WriteFile(string pFilename, List<string> pLines)
		{
			var lcontent = "";

			foreach (var lstr in pLines)
			{
				// Joins with "\n" rather than "\r\n", and the last line also gets a terminator.
				lcontent += lstr + "\n";
			}
			WriteFile(pFilename, lcontent);
		}

		public static string GetChecksum(FileInfo pFile, int pEndIndex = 0, int pStartIndex = 0)
		{
			if (pFile == null || !pFile.Exists)
			{
				return "";
			}

			long fileLengthInBytes = pFile.Length;
			int startPosition = 0;
			// Zero means the default. pEndIndex is an exclusive end offset that otherwise defaults
			// to the file length. For a length of 100, end 60 and start 10, 50 bytes from offset
			// 10 are hashed.
			if (pEndIndex != 0)
			{
				fileLengthInBytes = pEndIndex;
			}
			if (pStartIndex != 0)
			{
				startPosition = pStartIndex;
			}
			int streamLengthInBytes = (int)(fileLengthInBytes - startPosition);
			using (FileStream stream = File.OpenRead(pFile.FullName))
			{
				byte[] moduleData = new byte[streamLengthInBytes];
				stream.Seek(startPosition, SeekOrigin.Begin);
				stream.Read(moduleData, 0, streamLengthInBytes);

				// Returns 32 uppercase hex digits, with the dashes from BitConverter stripped.
				return BitConverter.ToString(MD5.Create().ComputeHash(moduleData)).Replace("-", string.Empty);
			}
		}
		public static FileInfo CreateUniqueNameInCurrentDirectory(FileInfo pFile)
		{
			var lDirectory = pFile.Directory;
			if (lDirectory == null)
			{
				throw new ArgumentException();
			}
			var lFilenames = Directory.GetFiles(lDirectory.FullName);
			var lNumberOfConflictingFiles = 1;
			var lTempName = "";
			// The counter rises only when a file has pFile's exact name. The candidate is rebuilt
			// on every pass, so it stays empty only when the directory has no files. If the
			// directory has any files, a suffixed name is returned even when pFile's own name is
			// free.
			foreach (var lFilename in lFilenames)
			{
				lTempName = Path.Combine(lDirectory.FullName, pFile.Name.Replace(pFile.Extension, "") + "_" + lNumberOfConflictingFiles.ToString() + pFile.Extension);
				if (Path.GetFileName(lFilename) == pFile.Name)
				{
					lNumberOfConflictingFiles++;
				}
			}

			if (string.IsNullOrEmpty(lTempName))
			{
				return pFile;
			}
			// Raises N until no file in the directory has the name base_N.ext.
			while (File.Exists(lTempName))
			{
				lNumberOfConflictingFiles++;
				lTempName = Path.Combine(lDirectory.FullName, pFile.Name.Replace(pFile.Extension, "") + "_" + lNumberOfConflictingFiles.ToString() + pFile.Extension);
			}
			return new FileInfo(lTempName);
		}
	}
}
