/*
 * Reports the machine's total and available physical memory in whole MiB, read fresh from a new
 * ComputerInfo on each call.
 */
using Microsoft.VisualBasic.Devices;

namespace GUI_Common_Journal.Status.SystemInformation
{
  /// <summary>
  /// Physical memory of this machine in MiB.
  /// </summary>
  public static class PerformanceInfo
  {
    private const long MiB = 1024 * 1024;

    public static long GetTotalMemoryInMiB()
    {
      // Integer division drops any partial MiB; 8,589,934,592 bytes give 8192.
      return (long)(new ComputerInfo().TotalPhysicalMemory / MiB);
    }

    public static long GetPhysicalAvailableMemoryInMiB()
    {
      return (long)(new ComputerInfo().AvailablePhysicalMemory / MiB);
    }
  }
}
