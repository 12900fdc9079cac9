/*
 * Resolves the image resources shown for a cash register model, returning each one as a WPF pack
 * URI string. CreateByModel is the entry point and fills a CashregisterImageList with a model
 * icon, a model logo and, when metadata is present, a manufacturer icon. Each of these comes from
 * its own switch lookup, keyed on the model enum or the manufacturer enum. Models without a
 * mapping fall back to shared default images. A manufacturer without a mapping gets an empty
 * string.
 */
using Common_Journal.General.Enumerals;
using MiriRex.DTO.Cashregister.ECRModel;
using MiriRex.DTO.Cashregister.Images;

namespace DALNETEC_DataAccessLayer.Dao.MemoryBased
{
    public static class Images
    {
        /// <summary>
        /// Every path returned here, the defaults included, starts with this pack URI prefix, so it
        /// resolves to a resource compiled into the application under Image/ECRImages rather than
        /// to a file on disk.
        /// </summary>
        private const string ECRImagesBasePath = @"pack://application:,,,/Image/ECRImages/";

        /// <summary>
        /// A null model returns a new image list with none of its properties set here. A model
        /// without Metadata still gets its icon and logo, but no manufacturer icon.
        /// </summary>
        public static CashregisterImageList CreateByModel(CashregisterModel pModel)
        {
            var lRetVal = new CashregisterImageList();

            if (pModel != null)
            {
                lRetVal.ModelIcon = GetModelIcon(pModel);
                lRetVal.ModelLogo = GetModelLogo(pModel);

                // The manufacturer is read from Metadata, so this guard is the only thing that
                // keeps a model without metadata from throwing here.
                if (pModel.Metadata != null)
                {
                    lRetVal.ManudacturerIcon = GetManufacturerIcon(pModel.Metadata.Manufacturer);
                }
            }

            return lRetVal;
        }

        /// <summary>
        /// Manufacturer values that have no case below return an empty string rather than a default
        /// image. Callers therefore have to treat an empty result as "no icon".
        /// </summary>
        private static string GetManufacturerIcon(Manufacturer pManufacturer)
        {
            switch (pManufacturer)
            {
                case Manufacturer.Sam4s:
                {
                    return ECRImagesBasePath + @"Sam4s/SAM4S.png";
                }
                case Manufacturer.Sampos:
                {
                    return ECRImagesBasePath + @"Sampos/sampos.png";
                }
                default:
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// The null branch cannot be reached from CreateByModel, which checks for null first, but
        /// it keeps this method usable on its own.
        /// </summary>
        private static string GetModelLogo(CashregisterModel pResult)
        {
            if (pResult == null)
            {
                return CreateDefaultLogo();
            }

            switch (pResult.ModelName)
            {
                case ECRModel.ECR120:
                {
                    return ECRImagesBasePath + @"ECR-120.png";
                }
                case ECRModel.ECR1880:
                {
                    // The flat-key image is chosen only when KeyboardType is set and its key type
                    // is Flat. A null KeyboardType, or any other key type, falls through to the
                    // _Hub image.
                    if (pResult.KeyboardType != null && pResult.KeyboardType.KeyboardKeyType == KeyboardKeyType.Flat)
                    {
                        return ECRImagesBasePath + @"ECR-1880_Flat.png";
                    }
                    else
                    {
                        return ECRImagesBasePath + @"ECR-1880_Hub.png";
                    }
                }
                case ECRModel.ECR1280:
                {
                    return ECRImagesBasePath + @"ECR-1280_front_135.png";
                }
                // The TLS variant repeats the same keyboard test and returns the same two files as
                // the case above, so a change to one case has to be made in the other as well.
                case ECRModel.ECR1880_TLS:
                {
                    if (pResult.KeyboardType != null && pResult.KeyboardType.KeyboardKeyType == KeyboardKeyType.Flat)
                    {
                        return ECRImagesBasePath + @"ECR-1880_Flat.png";
                    }
                    else
                    {
                        return ECRImagesBasePath + @"ECR-1880_Hub.png";
                    }
                }
                case ECRModel.ER230:
                {
                    return ECRImagesBasePath + @"Sam4s/er230.png";
                }
                case ECRModel.ER280:
                {
                    return ECRImagesBasePath + @"Sam4s/er280.png";
                }
                // Several model values share one image file. Renaming or replacing a file here
                // changes the logo for every case that returns it.
                case ECRModel.ER380D:
                {
                    return ECRImagesBasePath + @"Sam4s/er380m.png";
                }
                case ECRModel.ER380M:
                {
                    return ECRImagesBasePath + @"Sam4s/er380m.png";
                }
                case ECRModel.ER380M_CHEP:
                {
                    return ECRImagesBasePath + @"Sam4s/er420m.png";
                }
                case ECRModel.ER420D:
                {
                    return ECRImagesBasePath + @"Sam4s/er420m.png";
                }
                case ECRModel.ER420M_CHEP:
                {
                    return ECRImagesBasePath + @"Sam4s/er420m.png";
                }
                case ECRModel.ER420M:
                {
                    return ECRImagesBasePath + @"Sam4s/er420m.png";
                }
                case ECRModel.ER900:
                {
                    return ECRImagesBasePath + @"Sam4s/er900.png";
                }
                case ECRModel.NR420:
                {
                    return ECRImagesBasePath + @"Sam4s/NR420.png";
                }
                case ECRModel.NR5x:
                {
                    return ECRImagesBasePath + @"Sam4s/NR-510.png";
                }
                // Any model value not listed above, including ones added to the enum later, gets
                // the default logo rather than an empty string.
                default:
                {
                    return CreateDefaultLogo();
                }
            }
        }

        /// <summary>
        /// Only six model values have their own icon; every other model gets the default icon. A
        /// null model returns an empty string here, whereas GetModelLogo returns the default logo
        /// for null.
        /// </summary>
        private static string GetModelIcon(CashregisterModel pResult)
        {
            if (pResult == null)
            {
                return "";
            }

            switch (pResult.ModelName)
            {
                case ECRModel.ECR120:
                {
                    return ECRImagesBasePath + @"ECR-120.ico";
                }
                case ECRModel.ECR1880:
                {
                    return ECRImagesBasePath + @"ECR-1880.ico";
                }
                case ECRModel.ECR1280:
                {
                    return ECRImagesBasePath + @"ECR-1280.ico";
                }
                case ECRModel.ECR1880_TLS:
                {
                    return ECRImagesBasePath + @"ECR-1880.ico";
                }
                case ECRModel.ER280:
                {
                    return ECRImagesBasePath + @"Sam4s/er280.ico";
                }
                case ECRModel.NR5x:
                {
                    return ECRImagesBasePath + @"Sam4s/nr500.ico";
                }
                default:
                {
                    return CreateDefaultIcon();
                }
            }
        }

        private static string CreateDefaultIcon()
        {
            return ECRImagesBasePath + @"Default/default.ico";
        }

        private static string CreateDefaultLogo()
        {
            return ECRImagesBasePath + @"Default/default.png";
        }
    }
}
