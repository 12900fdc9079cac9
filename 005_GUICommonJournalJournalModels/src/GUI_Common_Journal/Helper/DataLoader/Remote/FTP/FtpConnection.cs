using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace GUI_Common_Journal.Helper.DataLoader.Remote.FTP
{
    /// <summary>
    /// Holds the host, user and password that FTPConnectorVM passes into a new FtpConnection.
    /// </summary>
    public class FTPCredentials
    {
        public string Host { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
    }

    public class FtpConnection
    {
        public FtpConnection(string pAdress, string pUser, string pPassword)
        {
            Adress = pAdress;
            User = pUser;
            Password = pPassword;
        }

        public string Adress { get; set; }
        public string User { get; set; }
        public string Password { get; set; }


        public delegate void ReceivedFileListCompleteEventhandler();

        public event ReceivedFileListCompleteEventhandler ReceivedFileListComplete;

        public void CheckConnection()
        {

        }

        protected bool DirectoryExists(string pDir)
        {
            // True only when the folder listing returns at least one line; server errors are not
            // caught here and reach the caller as exceptions from GetResponse.
            var tmpFileList = GetFileList(pDir);
            return tmpFileList != null && tmpFileList.Count > 0;
        }

        protected List<string> ListDirectories(string pRootDir)
        {
            var tmpRequest = CreateWebrequest(pRootDir);
            tmpRequest.Method = WebRequestMethods.Ftp.UploadFile;
            // ListDirectoryDetails returns one text line per entry, with details whose layout
            // depends on the server; the lines are collected unparsed.
            tmpRequest.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
            var tmpResponse = (FtpWebResponse)tmpRequest.GetResponse();

            List<string> tmpFiles = new List<string>();

            var tmpResponseStream = tmpResponse.GetResponseStream();
            if (tmpResponseStream == null)
            {
                // A missing response stream yields an empty list.
                return tmpFiles;
            }

            StreamReader tmpReader = new StreamReader(tmpResponseStream);

            while (!tmpReader.EndOfStream)
            {
                tmpFiles.Add(tmpReader.ReadLine());
            }
            tmpReader.Close();
            tmpResponse.Close();

            return tmpFiles;
        }

        private WebRequest CreateWebrequest(string pFolder, string pFileName = null)
        {

            Uri tmpUri;

            // With a file name the URI points to that file inside the folder, otherwise to the
            // folder itself.
            if (pFileName != null)
            {
                tmpUri = new Uri("ftp://" + Adress + "/" + pFolder + "/" + pFileName);
            }
            else
            {
                tmpUri = new Uri("ftp://" + Adress + "/" + pFolder);
            }


            var tmpFtpWebRequest = (FtpWebRequest)WebRequest.Create(tmpUri);
            // Both timeouts are in milliseconds, so 10 seconds each; KeepAlive leaves the control
            // connection open after the request.
            tmpFtpWebRequest.Timeout = 10000;
            tmpFtpWebRequest.ReadWriteTimeout = 10000;
            tmpFtpWebRequest.KeepAlive = true;
            tmpFtpWebRequest.Credentials = new NetworkCredential(User, Password);
            return tmpFtpWebRequest;
        }
        
        public void UploadFile(string pRemoteFolder, FileInfo pFileInfo)
        {
            var tmpRequest = CreateWebrequest(pRemoteFolder, pFileInfo.Name);
            tmpRequest.Method = WebRequestMethods.Ftp.UploadFile;
            Stream tmpRequestStream = tmpRequest.GetRequestStream();
            FileStream tmpFileStream = File.OpenRead(pFileInfo.FullName);
            // Copies in 64-byte chunks until Read returns 0, and the remote file takes the local
            // file's name. For example, a 130-byte file is read as 64, 64, 2 and then 0, and the
            // last pass writes zero bytes.
            byte[] tmpbuffer = new byte[64];
            int tmpBytesRead;
            do
            {
                tmpBytesRead = tmpFileStream.Read(tmpbuffer, 0, 64);
                tmpRequestStream.Write(tmpbuffer, 0, tmpBytesRead);

            } while (tmpBytesRead != 0);
            tmpFileStream.Close();
            tmpRequestStream.Close();
        }

        public void UploadFile(FileInfo pFileInfo)
        {
            UploadFile("", pFileInfo);
        }

        public List<string> GetFileList(string pRemoteFolder)
        {
            // Builds its own request rather than using CreateWebrequest, so the 10-second timeouts
            // are not applied and the FtpWebRequest defaults hold.
            var tmpRequest = (FtpWebRequest)WebRequest.Create("ftp://" + Adress + "/" + pRemoteFolder);
            // ListDirectory returns entry names only, one per line.
            tmpRequest.Method = WebRequestMethods.Ftp.ListDirectory;
            tmpRequest.Credentials = new NetworkCredential(User, Password);

            WebResponse tmpWeb = tmpRequest.GetResponse();

            List<string> tmpListe = new List<string>();

            StreamReader tmpReader = new StreamReader(tmpWeb.GetResponseStream());
            while (!tmpReader.EndOfStream)
            {
                tmpListe.Add(tmpReader.ReadLine());
            }

            tmpReader.Close();
            tmpWeb.Close();

            return tmpListe;
        }

        public List<string> GetFileList()
        {
            return GetFileList("");
        }

        public void DownloadFile(string pRemoteFolder, FileInfo pFile, string pDestinationFolder, FileInfo pDestinationFile)
        {
            WebClient tmpRequestClient = new WebClient
            {
                Credentials = new NetworkCredential(User, Password)
            };
            // Loads the whole remote file into memory before writing it. File.Create overwrites an
            // existing local file of the same name, and of both FileInfo arguments only Name is
            // used.
            byte[] tmpFileData = tmpRequestClient.DownloadData(new Uri("ftp://" + Adress + "/" + pRemoteFolder + "/" + pFile.Name));
            FileStream tmpFileStream = File.Create(pDestinationFolder + "\\" + pDestinationFile.Name);
            tmpFileStream.Write(tmpFileData, 0, tmpFileData.Length);
            tmpFileStream.Close();
        }
        
        public void DownloadFile(FileInfo pFile, string pDestinationFolder, FileInfo pDestinationFile)
        {
            DownloadFile("", pFile, pDestinationFolder, pDestinationFile);
        }

        public void DeleteFile(string pRemoteFolder, FileInfo pFileInfo)
        {
            var tmpRequest = (FtpWebRequest)WebRequest.Create(new Uri("ftp://" + Adress + "/" + pRemoteFolder + "/" + pFileInfo.Name));
            tmpRequest.UseBinary = true;
            tmpRequest.Credentials = new NetworkCredential(User, Password);
            // Deletion and folder creation use active mode, no proxy and no keep-alive. The
            // response is requested only to run the command, and a failure comes back as an
            // exception from GetResponse.
            tmpRequest.Method = WebRequestMethods.Ftp.DeleteFile;
            tmpRequest.Proxy = null;
            tmpRequest.KeepAlive = false;
            tmpRequest.UsePassive = false;
            tmpRequest.GetResponse();
            
        }

        public void DeleteFile(FileInfo pFileInfo)
        {
            DeleteFile("", pFileInfo);
        }

        public void CreateFolder(string pRemoteFolder, string pFolder)
        {
			var tmpRequest = (FtpWebRequest)WebRequest.Create(new Uri("ftp://" + Adress + "/" + pRemoteFolder + "/" + pFolder));
			tmpRequest.UseBinary = true;
			tmpRequest.Credentials = new NetworkCredential(User, Password);
			// Same request settings as DeleteFile, with MakeDirectory instead.
			tmpRequest.Method = WebRequestMethods.Ftp.MakeDirectory;
			tmpRequest.Proxy = null;
			tmpRequest.KeepAlive = false;
			tmpRequest.UsePassive = false;
			tmpRequest.GetResponse();
        }

        public void CreateFolder(string pFolder)
        {
            CreateFolder("", pFolder);
        }
    }
}
