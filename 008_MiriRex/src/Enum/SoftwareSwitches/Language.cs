/*
 * UI language: English (0, default) or German (1).
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum Language
    {
        English,
        German
    }
}
