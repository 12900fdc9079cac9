/*
 * Loader parameter for security data that adds a TSE connection parameter to the base storage and
 * directory settings.
 */
using CytaNex.Commands.ComposedCommands.Connect;
using MiriRex.DTO.Dataloader.General;
using MiriRex.DTO.Dataloader.SecurityData.Result.General;

namespace MiriRex.DTO.Dataloader.SecurityData.Para
{
    public class SecurityDataLoaderParameter : ADataLoaderParameter
    {
        public ConnectCommandParameter ConnectionParameter { get; set; }

        /// <summary>
        /// Extends the base text; when no connection parameter is set, the text ends in "not
        /// specified" without a trailing newline.
        /// </summary>
        public override string ToString()
        {
            string wString = "";
            wString += base.ToString();
            wString += "TSE connection: ";
            if (ConnectionParameter != null)
            {
                wString += ConnectionParameter + " \n";
            }
            else
            {
                wString += "not specified";
            }

            return wString;
        }
    }
}
