/*
 * Carries the requested test state together with a TSE instance and its connection parameters as
 * one settable bundle.
 */
using CytaNex.Commands.ComposedCommands.Connect;
using CytaNex.TSE;

using Helper_Versioning;


namespace CytaNex.State
{
  public class StateCreationParameter
  {
    public TSETestStateEnum StateToCreate { get; set; }

    public ATSE TSE { get; set; }

    public ConnectCommandParameter ConnectionParameter { get; set; }
  }
}
