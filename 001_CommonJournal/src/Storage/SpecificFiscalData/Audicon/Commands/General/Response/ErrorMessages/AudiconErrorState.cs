namespace Common_Journal.Storage.SpecificFiscalData.Audicon.Commands.General.Response.ErrorMessages
{
	/// <summary>
	/// Error states in case of an upload error or otherwise.
	/// </summary>
	public enum AudiconErrorState
	{
		/// <summary>
		/// NO_ERROR is last, so the default (0) value is EMPTY_UPLOAD_FILE, not success. Set
		/// NO_ERROR explicitly.
		/// </summary>
		EMPTY_UPLOAD_FILE,
		NOT_FOUND,
		REG_CODE_ALREADY_USED,
		INVALID_JSON,
		REQUIRED_PARAMETER,
		CHECKSUM,
		KEY_WRONG,
		INVALID_FILE_TYPE,
		POS_DISABLED,
		POS_NAME_EXISTS,
		ALREADY_EXISTS,
		INTERNAL,
		NO_ERROR,
	}
}
