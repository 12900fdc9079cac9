/*
 * Typed List of LocationRow, the storage behind the Rows property of Locations.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Locations
{
    public class LocationRows : List<LocationRow>
    {
    }
}
