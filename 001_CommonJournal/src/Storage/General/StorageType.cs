namespace Common_Journal.Storage.General
{
	/// <summary>
	/// Denotes possible storage types.
	/// </summary>
	public enum StorageType
	{
        /// <summary>
        /// All is a selector covering every kind, not a storage location of its own.
        /// </summary>
        LocalDirectory,
        Remote,
        Cloud,
        RemoveableVolume,
        All,
    }
}
