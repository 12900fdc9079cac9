/*
 * Register model category: General (0, default) or ECR120 (1).
 */
using System;

namespace MiriRex.Enum.Misc
{
    public enum CategoryECRModel
    {
        General,
        ECR120
    }
}
