namespace Common_Journal.Helper.TSERepair.RepairChain.General
{
    public enum RepairElementDevState
    {
        Stable, // this element is stable from development pov and can be used in production
        Experimental //this element is still in development and might also show an error / redirect to a blackboard window
    }

    // behavior state not checkable task state (see taskstate burn in test -> unknown/perform)
    public enum Status
    {
        Idle, // Start 
        Pending, // Running
        Success, // Completed
        Error // Failed
    }
}
