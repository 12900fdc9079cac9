using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.ApplicationData.General;
using CytaNex.LogMessages.TLV.Rich;

namespace CytaNex.LogMessages.ApplicationData.System
{
    /// <summary>
	/// TR: 4.5.1 Systemvorgänge
	/// </summary>
	public abstract class ACertifiedDataSystem : ACertifiedData
    {
    } // end of ACertifiedDataSystem
} // end of namespace CytaNex.LogMessages.ApplicationData.System
