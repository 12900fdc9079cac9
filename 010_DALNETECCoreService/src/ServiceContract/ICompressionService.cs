namespace DALNETEC_Core.Service.ServiceContract
{
    interface ICompressionService
    {
        /// <summary>
        ///     Compresses a folder and returns the compressed file's pathname.
        /// </summary>
        /// <param name="pFolderName">The folder to compress. The output folder will be put next to it.</param>
        /// <param name="pOutPathname">The output pathname.</param>
        /// <param name="pPassword">The (optional) password used to compress with.</param>
        /// <returns>
        ///     DALNETEC: Filename in the pattern: "MeinOrdner.zip".
        ///     DALNETEC3: Foldername in the pattern: "MeinOrdner.ecr3"
        /// </returns>
        string CompressFolder(string pFolderName, string pOutPathname, string pPassword = "");

        /// <summary>
        ///     Uncompressing a stream to the disc was formerly known as "Dearchivieren".
        /// </summary>
        void Uncompress(string pFilename, string pOutputFolder, string pPassword = "");
    }
}
