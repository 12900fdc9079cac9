/*
 * Downloads every file in the remote CPC folder of each configured account into its own local
 * folder under a temporary directory, then returns that directory's root. LoadData first deletes
 * the whole root. For each account it then replaces the FtpConnection property with a connection
 * for that account, lists CPC and downloads each entry. The connection is shared state, and each
 * per-account step overwrites it before use.
 */
using System.Collections.Generic;
using System.IO;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using Helper_Versioning.DataTypes.Helper;

namespace GUI_Common_Journal.Helper.DataLoader.Remote.FTP
{
    public class FTPConnectorVM : ABaseVM
    {
        private FtpConnection FtpConnection { get; set; }
        /// <summary>
        /// Keys are local account labels, and ConnectByUsername looks accounts up by these keys;
        /// LoadData passes only these keys, so a connection is always created.
        /// </summary>
        private Dictionary<string, FTPCredentials> CrediantialsByUser { get; set; }

        public FTPConnectorVM()
        {
            CrediantialsByUser = new Dictionary<string, FTPCredentials>()
            {
                {"user1", new FTPCredentials() {Host = "ftp.example", User = "account-user1", Password = "<FTP_PASSWORD_USER1>"} },
                {"user2", new FTPCredentials() {Host = "ftp.example", User = "account-user2", Password = "<FTP_PASSWORD_USER2>"} },
                {"user3", new FTPCredentials() {Host = "ftp.example", User = "account-user3 ", Password = "<FTP_PASSWORD_USER3>"} },
			};
        }

        public DirectoryInfo LoadData()
        {
            var tmpTempDir = GetTemporaryMainDir();
            if (Directory.Exists(tmpTempDir))
            {
                // Clearing the whole root first means files from accounts that are no longer
                // configured do not remain.
                Directory.Delete(tmpTempDir, true);
            }

            foreach (var keyValuePair in CrediantialsByUser)
            {
                LoadData(keyValuePair.Key);
            }
            return new DirectoryInfo(tmpTempDir);
        }

        private static string GetTemporaryMainDir()
        {
            var tmpTempDir = AppConfigHelper.GetTemporaryDirectoryName();
            tmpTempDir += "\\MDTD_FTP\\";
            return tmpTempDir;
        }

        private DirectoryInfo LoadData(string pUserName)
        {
            ConnectByUsername(pUserName);

            var tmpFiles = FtpConnection.GetFileList("CPC");

			var tmpTempDir = GetTemporaryMainDir() + pUserName + "\\CPC";

            if (Directory.Exists(tmpTempDir))
            {
                Directory.Delete(tmpTempDir, true);
            }
            Directory.CreateDirectory(tmpTempDir);

            foreach (var tmpFile in tmpFiles)
            {
                // Skips the . and .. entries a listing can contain.
                if (tmpFile == "." || tmpFile == "..")
                {
                    continue;
                }

                // Only the Name of this FileInfo is used, both for the remote path and for the
                // local file name.
                FileInfo tmpRemote = new FileInfo(tmpFile);
                FileInfo tmpDestination = new FileInfo(tmpTempDir + "\\" + tmpRemote.Name);
                FtpConnection.DownloadFile("CPC", tmpRemote, tmpTempDir, tmpDestination);
            }

            return new DirectoryInfo(tmpTempDir);
        }

        private void ConnectByUsername(string pUserName)
        {
            FtpConnection = null;
            var tmpUserInfos = this.GetCredentialsByUser(pUserName);
            if (tmpUserInfos != null)
            {
                FtpConnection = new FtpConnection(tmpUserInfos.Host, tmpUserInfos.User, tmpUserInfos.Password);
            }
        }

        private FTPCredentials GetCredentialsByUser(string pUserName)
        {
            if (CrediantialsByUser.ContainsKey(pUserName))
            {
                return CrediantialsByUser[pUserName];
            }

            return null;
        }
    }
}
