/*
 * Category attribute kinds; Unknown is 0, so an unset value reads as Unknown.
 */
using System;

namespace MiriRex.Enum.Misc
{
    public enum CategoryAttributeType
    {
        Unknown, 
        PClassification,
        DatafieldType
    }
}
