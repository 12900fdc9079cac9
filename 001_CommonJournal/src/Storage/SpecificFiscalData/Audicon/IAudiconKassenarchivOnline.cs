/*
 * Client contract for the Audicon archive service: register, manage, upload and list uploads, each
 * taking one command object and returning its own response type.
 */
using Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.Manage;
using Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.ListUploads;
using Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.Register;
using Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.Upload;

namespace Common_Journal.Storage.SpecificFiscalData.Audicon
{
	public interface IAudiconKassenarchivOnline
	{
		UploadResponse					 Upload(UploadCommand pCommand);
		ManageResponse					 Manage(ManageCommand pCommand);
		ListUploadsResponse				 ListUploads(ListUploadsCommand pCommand);
		AKORegisterCommandResponse Register(AKORegisterCommand pCommand);
	}
}
