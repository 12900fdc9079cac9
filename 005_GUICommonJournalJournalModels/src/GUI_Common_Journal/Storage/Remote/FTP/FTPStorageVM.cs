/*
 * Wraps an FTP storage model as a view model with no behaviour beyond the base storage view model.
 */
using Common_Journal.DataModel.Common.MDP;
using Common_Journal.Storage.General;
using Common_Journal.Storage.Remote.FTP;
using CytaNex.Commands.BaseCommands.GetData;
using CytaNex.Storage.Base;
using GUI_Common_Journal.Storage.Remote.FTP.Login;

namespace GUI_Common_Journal.Storage.Remote.FTP
{
    public class FTPStorageVM : AStorageVM
    {

        public FTPStorageVM(AStorage pModel) : base(pModel)
        {}
    }
}
