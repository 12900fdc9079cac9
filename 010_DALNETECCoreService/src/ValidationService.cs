/*
 * Checks a logo image file against the size and color depth that a register model expects, and
 * returns the problems found as German messages; an empty list means nothing to report. The model
 * and the header or footer choice pick the required width and height. The file is then loaded as a
 * Bitmap and compared. Models without rules get a single message instead, and asking for a NEWTRON
 * footer is refused by exception.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Common_Journal.General.Enumerals;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Cashregister.KeyboardType;
using MiriRex.DTO.Configuration;
using MiriRex.DTO.Configuration.Logo;
using MiriRex.Helper;
using DALNETEC_Core.Exceptions;
using DALNETEC_Core.Service.ServiceContract;
using DALNETEC_DataAccessLayer;

namespace DALNETEC_Core.Service
{
    public class ValidationService : AService , IValidationService
    {

        #region Con-/Destructor

        public ValidationService()
            : base("ValidationService")
        {
        }

        #endregion

        #region Implementation of ValidationService

        /// <summary>
        /// Validates if the picture conforms to the supported standard.
        /// </summary>
        /// <param name="pLogo">the logo to validate</param>
        /// <param name="pCr">the ECR, the logo is intended for</param>
        /// <param name="pIsHeader">set true, if its a header loge, false if its a footer logo</param>
        /// <returns>a list of strings, each describing an issue with the logo. 
        /// </returns>
        public List<string> ValidateLogo(ECRLogoDTO pLogo, CashRegister pCr, bool pIsHeader)
        {
            var retVal = new List<string>();
            // No logo, or a logo without a file name, counts as nothing to check and yields an
            // empty list.
            if (pLogo == null)
            {
                return new List<string>();
            }

            if (string.IsNullOrEmpty(pLogo.Filename))
            {
                return new List<string>();
            }

            int height;
            int width;
            // pCr and its model are used without a null check, so both must be set. For example, a
            // LINEA1000 footer requires 480x180 and a LINEA100 header requires 288x216.
            switch (pCr.CashregisterModel.ModelName)
            {
                // NEWTRON has only a header size, 384x192; asking for its footer is an error, not
                // a message.
                case ECRModel.NEWTRON:
                    if (!pIsHeader)
                    {
                        throw new ArgumentException(@"This model has no graphical footer");
                    }
                    height = 192;
                    width = 384;
                    break;
                case ECRModel.LINEA1000:
                    if (pIsHeader)
                    {
                        height = 288;
                        width = 480;
                    }
                    else
                    {
                        height = 180;
                        width = 480;
                    }
                    break;
                case ECRModel.LINEA100:
                    if (pIsHeader)
                    {
                        height = 216;
                        width = 288;
                    }
                    else
                    {
                        height = 108;
                        width = 288;
                    }
                    break;
                case ECRModel.HERMES300:
                    if (pIsHeader)
                    {
                        height = 288;
                        width = 384;
                    }
                    else
                    {
                        height = 144;
                        width = 384;
                    }
                    break;
                // HERMES100 uses the same sizes as HERMES300: 384x288 for the header and 384x144
                // for the footer.
                case ECRModel.HERMES100:
                    if (pIsHeader)
                    {
                        height = 288;
                        width = 384;
                    }
                    else
                    {
                        height = 144;
                        width = 384;
                    }
                    break;
                default:
                    // For other models, no file is opened and this single message stands for all
                    // checks.
                    return new List<string>()
                    {
                        "no validationRules for model"
                    };
            }

            Bitmap logo;
            try
            {
                // Any failure to load the file, whether it is missing or not an image, becomes one
                // format message and ends the checks.
                logo = new Bitmap(pLogo.Filename);
            }
            catch (Exception)
            {
                retVal.Add("Das Logoformat ist nicht korrekt");
                return retVal;
            }

            // Both sides must match exactly; for example, a 384x200 header for HERMES300 produces
            // a message giving the expected 384pixel * 288pixel.
            if (logo.Height != height || logo.Width != width)
            {
                retVal.Add("Das Logo hat nicht die richtige auflösung von " + width + "pixel * " + height + "pixel");
            }

            // Only the 1-bit indexed format passes, and size and depth messages can both appear in
            // one result.
            if (logo.PixelFormat != System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
            {
                retVal.Add("Das Logo hat nicht die richtige Farbtiefe von 1 bit per pixel");
            }
            return retVal;
        }

        #endregion
    }
}
