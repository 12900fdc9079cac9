using System;
using System.Drawing;
using MiriRex.Enum;
using MiriRex.Helper;
using DALNETEC_ECRWrapper.Driver.Abstract;

namespace DALNETEC_ECRWrapper.Driver
{
    /// <summary>
    /// Wrapper for ECR1280 driver.
    /// </summary>
    internal partial class ECR1280 : AECRWrapper
    {

        #region Private Methods

        /// <summary>
        /// Read a bitmap and writes his content to a logo file.
        /// </summary>
        /// <param name="pFilename">Filename of bitmap</param>
        /// <param name="pTargetLengthX">Max Width of bitmap</param>
        /// <param name="pTargetLengthY">Max Height</param>
        /// <param name="pHeader">true = header, false = footer</param>
        private ECRBinaryConfigurationFile WriteLogo(string pFilename, int pTargetLengthX, int pTargetLengthY, bool pHeader = true)
        {
            //Sanity check
            if (string.IsNullOrEmpty(pFilename))
            {
                // A null or empty filename fails here, before any file is opened.
                throw new ArgumentException("filename of header not specified");

            }


            //Set Width and Height
            var width = pTargetLengthX;
            var height = pTargetLengthY;

            //Load Bitmap and check dimensions
            var bmp = new Bitmap(pFilename);
            // The size must match exactly, not just stay within the limit. A 384 * 100 target
            // rejects a 383 * 100 bitmap.
            if (bmp.Width != width)
            {
                throw new ArgumentException("Bitmap has not the specified dimensions (" + width + " * " + height + ")");
            }

            if (bmp.Height != height)
            {
                throw new ArgumentException("Bitmap has not the specified dimensions (" + width + " * " + height + ")");
            }

            // The header logo goes to the HeaderLine1Setting file and the footer logo to the
            // SignatureGraphics file. The second argument is passed as true.
            var logoBinaryFile = new ECRBinaryConfigurationFile(
                    pHeader
                        ? ((ECRBinaryFile) this.GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.HeaderLine1Setting, false)).File.FullName
                        : ((ECRBinaryFile) this.GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.SignatureGraphics, false)).File.FullName
                    , true
                );

            // Bitmap pixels become a byte array, and then each byte has its bit order reversed and
            // its values inverted, in that order, so the result matches the register's bit format.
            var logoBinary = bmp.ConvertBitmapToByteArray();
            logoBinary = logoBinary.ReverseBits();
            logoBinary = logoBinary.InvertByteArray();

            logoBinaryFile.Add(logoBinary);

            // The file is written only after the whole converted logo has been added to it.
            logoBinaryFile.WriteFile();

            //Return new logo file.
            return logoBinaryFile;
        }

        #endregion

    }
}
