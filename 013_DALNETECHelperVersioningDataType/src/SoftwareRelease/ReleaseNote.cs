/*
 * A dated release note text, marked as a feature or a fix.
 */
using System;

namespace DALNETEC_Helper_Versioning.DataTypes.SoftwareRelease
{
    public enum ChangeType
    {
        Feature,
        Fix
    }
    public class ReleaseNote
    {
        public DateTime Date { get; set; }
        public string Text { get; set; }
        public ChangeType ChangeType { get; set; }
    }
}
