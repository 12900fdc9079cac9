/*
 * Named list type for a version's release notes.
 */
using System.Collections.Generic;

namespace DALNETEC_Helper_Versioning.DataTypes.SoftwareRelease
{
    public class ReleaseNoteList : List<ReleaseNote>
    {

    }
}
