/*
 * Four feedback kinds numbered 0 to 3, with BugReport the default.
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum FeedbackType
    {
        BugReport,
        Improvement,
        FeatureRequest,
        GeneralQuestion
    }
}
