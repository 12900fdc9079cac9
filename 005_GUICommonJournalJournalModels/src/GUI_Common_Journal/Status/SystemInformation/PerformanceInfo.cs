/*
 * Supplies the base class's two-second refresh with a CPU load percentage from a Windows
 * performance counter and a memory figure in MiB from PerformanceInfo; each class sets its maximum
 * and overrides GetCurrentValue.
 */
using System;
using System.Diagnostics;

namespace GUI_Common_Journal.Status.SystemInformation
{
  public class CpuInfoVM : APerformanceInfoVM
  {
    #region Construction

    public CpuInfoVM()
      : base ( pMaxValue: 100, pCaption: "CPU" ) 
    {
#pragma warning disable CA1416 // Validate platform compatibility
      Counter = new PerformanceCounter("Processor", "% Processor Time", "_Total");
#pragma warning restore CA1416 // Validate platform compatibility
    }

    #endregion  // Construction

    #region Model Properties

    PerformanceCounter Counter { get; set; }

    /// <summary>
    /// Returns the CPU-Value by percent.
    /// </summary>
    protected override decimal GetCurrentValue()
    {
      // The base constructor runs Refresh before Counter is assigned here, so the first reading is
      // 0 until the first timer tick.
      if (Counter != null)
        return (int)Math.Round(Counter.NextValue(), digits: 2);
      else
        return 0;
    }

    #endregion  // Model Properties
  }

  public class MemoryPerformanceInfoVM : APerformanceInfoVM
  {
    #region Construction

    public MemoryPerformanceInfoVM() : base(pMaxValue: 100, pCaption: "MEM")
    {
      // Replaces the 100 passed to the base, whose first Refresh has already written "/ 100" into
      // ValueAsString.
      MaxValue = (decimal)PerformanceInfo.GetTotalMemoryInMiB();
    }

    #endregion  // Construction

    #region Properties

    protected override decimal GetCurrentValue()
    {
      return (decimal)PerformanceInfo.GetPhysicalAvailableMemoryInMiB();
    }

    #endregion  // Properties
  }
}
