using GUI_Common_Journal.Common;
using System;
using System.Windows.Threading;

namespace GUI_Common_Journal.Status.SystemInformation
{
  public abstract class APerformanceInfoVM : ABaseVM
  {
    #region Eventhandler

    /// <summary>
    /// DispatcherTimer raises Tick on the dispatcher thread it was created on, so the change events
    /// reach bindings on that thread.
    /// </summary>
    private void InitializeRefreshTimeTicker()
    {
      DispatcherTimer timer = new DispatcherTimer();
      WeakReference weakSelf = new WeakReference(this);
      mTickTimer = timer;
      mTickTimer.Tick += ( (b, e) => { APerformanceInfoVM self = weakSelf.Target as APerformanceInfoVM; if (self != null) self.TimerTickHandler(); else timer.Stop(); } );
      mTickTimer.Interval = new TimeSpan ( hours: 0, minutes: 0, seconds: 2 );
      mTickTimer.Start();
    }

    private void TimerTickHandler()
    {
      Refresh();      
    }

    private void Refresh()
    {      
      // CurrentValue is set first so the text is built from the fresh value, e.g. 37 and 100 give
      // "37 / 100".
      CurrentValue = GetCurrentValue();
      ValueAsString = CurrentValue.ToString() + " / " + MaxValue.ToString();
    }

    #endregion  // Eventhandler

    #region Model Properties

    DispatcherTimer mTickTimer;
    string mValueAsString;
    decimal mCurrentValue;

    /// <summary>
    /// Called from the base constructor before the derived constructor body runs, so overrides must
    /// cope with fields that are still unset.
    /// </summary>
    protected abstract decimal GetCurrentValue();


    /// <summary>
    /// <para>Returns the Max-Value of the resource (e.g. 100 for percent values).</para>
    /// <para>This Property will also set in the constructor.</para>
    /// </summary>
    public decimal MaxValue { get; set; }


    /// <summary>
    /// <para>Returns the Current-Value of a certain software resource such as Memory (MiB) or CPU (Percent)</para>
    /// <para>Setting this property raises the property changed event.</para>
    /// </summary>
    public decimal CurrentValue
    {
      get
      {
        return mCurrentValue;
      }
      set
      {
        mCurrentValue = value;
        ThrowPropertyChangedEvent("CurrentValue");        
      }
    }    

    public decimal Percent { get; set; }


    #endregion  // Model Properties
   
    #region Construction

    /// <summary>
    /// Main constructor of the APerformanceInfo which will set the basic information (MaxValue, Caption). And also initialize the refresh timer.
    /// </summary>
    /// <param name="pMaxValue"></param>
    /// <param name="pCaption"></param>
    protected APerformanceInfoVM(decimal pMaxValue, string pCaption)
    {
      MaxValue = pMaxValue;      
      Caption = pCaption;

      // Gives the view text to show before the first tick two seconds later.
      Refresh();
      InitializeRefreshTimeTicker();
    }               

    #endregion  // Construction    

    #region Presentation Properties

    public string ValueAsString
    {
      get
      {
        return mValueAsString;
      }
      set
      {
        mValueAsString = value;
        ThrowPropertyChangedEvent("ValueAsString");        
      }
    }

    #endregion  // Presentation Properties
  }  
}
