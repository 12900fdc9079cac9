/*
 * A serializable list of release notes, held by BuildServerVersionMetadata.ReleaseNotes.
 */
using System.Collections.Generic;

namespace Helper_Versioning.DataTypes.SoftwareRelease
{
    public class ReleaseNoteList:List<ReleaseNote>
    {

    }
}
