/*
 * One release-note entry: its date, text and kind of change.
 */
using System;

namespace Helper_Versioning.DataTypes.SoftwareRelease
{
    public class ReleaseNote
    {
        public DateTime Date { get; set; }

        public string Text { get; set; }

        public ChangeType ChangeType { get; set; }
    }
}
