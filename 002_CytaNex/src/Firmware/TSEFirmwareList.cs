/*
 * A plain list of firmware entries with no extra behavior.
 */
using System.Collections.Generic;

namespace CytaNex.Firmware
{
    public class TSEFirmwareList : List<TSEFirmware>
    {
    }
}
