/*
 * Stores and reads the software configuration through SoftwareConfigurationDao and offers a fixed
 * list of UI themes. It also keeps the software information saved in that configuration in line
 * with what AppConfigHelper reports. GetSoftwareInformation reads the stored configuration and
 * writes it back through Store whenever the saved information is missing or differs. It then
 * returns the current information.
 */
using System;
using MiriRex.DTO.SoftwareConfiguration;
using MiriRex.DTO.SoftwareConfiguration.Theme;
using ThemeDTO = MiriRex.DTO.SoftwareConfiguration.Theme.ThemeDTO;
using MiriRex.DTO.System;
using MiriRex.Helper;
using DALNETEC_Core.Service.ServiceContract;
using DALNETEC_DataAccessLayer;
using DALNETEC_DataAccessLayer.Dao.Interface;

namespace DALNETEC_Core.Service
{
    public class SoftwareConfigurationService : AService , ISoftwareConfigurationService
    {
        public SoftwareConfigurationService() : base("SoftwareConfigurationService")
        {
        }

        #region Implementation of ISoftwareConfigurationService

        public SoftwareConfigurationDTO Store(SoftwareConfigurationDTO pDto)
        {
            // GetSoftwareInformation ignores the DTO returned here and keeps using its own object
            // after storing.
            return DaoFactory.Instance.SoftwareConfigurationDao.CreateUpdate(pDto);
        }

        public SoftwareConfigurationDTO GetSoftwareConfiguration()
        {
            // GetSoftwareInformation treats a null result as nothing stored yet.
            return DaoFactory.Instance.SoftwareConfigurationDao.Get();
        }

        public ThemeList GetThemes()
        {
            var bureuBlack = new ThemeDTO()
            {
                Name = "BureuBlack",
                PreviewImage = new Uri(@"pack://application:,,,/Themes/bureuBlack.png", UriKind.RelativeOrAbsolute),
                ResourceDictionaryUri = new Uri("pack://application:,,,/Themes/BureuBlack.xaml", UriKind.Absolute)
            };

            var expressionDark = new ThemeDTO()
            {
                Name = "ExpressionDark",
                PreviewImage = new Uri(@"pack://application:,,,/Themes/ExpressionDark.png", UriKind.RelativeOrAbsolute),
                ResourceDictionaryUri = new Uri("pack://application:,,,/Themes/ExpressionDark.xaml", UriKind.Absolute)
            };

            var expressionLight = new ThemeDTO()
            {
                Name = "ExpressionLight",
                PreviewImage = new Uri(@"pack://application:,,,/Themes/ExpressionLight.png", UriKind.RelativeOrAbsolute),
                ResourceDictionaryUri = new Uri("pack://application:,,,/Themes/ExpressionLight.xaml", UriKind.Absolute)
            };

            var blue = new ThemeDTO()
            {
                Name = "Blue",
                PreviewImage = new Uri(@"pack://application:,,,/Themes/Blue.png", UriKind.RelativeOrAbsolute),
                ResourceDictionaryUri = new Uri("pack://application:,,,/Themes/Blue.xaml", UriKind.Absolute)
            };

            // The list order is Blue, BureuBlack, ExpressionDark, ExpressionLight, which differs
            // from the order in which the themes are built.
            var themeList = new ThemeList
            {
                blue,
                bureuBlack,
                expressionDark,
                expressionLight
            };

            return themeList;
        }

        public SoftwareInformationDTO GetSoftwareInformation()
        {
            var softwareinformations = AppConfigHelper.GetSoftwareInformation();
            // Without information from the app config, nothing is read or written and null is
            // returned.
            if (softwareinformations == null)
            {
                return null;
            }

            // Three of the branches below store the configuration; the database is left alone only
            // when the saved information Equals the current one.
            var softwareConfig = GetSoftwareConfiguration();
            //Data, that isn't saved in the DB yet
            if (softwareConfig == null)
            {
                softwareConfig = new SoftwareConfigurationDTO
                {
                    SoftwareInformation = softwareinformations
                };
                Store(softwareConfig);
            }
            //Data in database, but SoftwareInformation aren't initialized
            else if (softwareConfig.SoftwareInformation == null)
            {
                softwareConfig.SoftwareInformation = softwareinformations;
                Store(softwareConfig);
            }
            else if (!softwareConfig.SoftwareInformation.Equals(softwareinformations))
            {
                // Any difference by Equals replaces the saved information, so the database follows
                // the app config and never the other way round.
                softwareConfig.SoftwareInformation = softwareinformations;
                Store(softwareConfig);
            }

            // In the branches that store, this is the app config object itself; otherwise it is
            // the saved object that Equals it.
            return softwareConfig.SoftwareInformation;
        }

        #endregion
    }
}
