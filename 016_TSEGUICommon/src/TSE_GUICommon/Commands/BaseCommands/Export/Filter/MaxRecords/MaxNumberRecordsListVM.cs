using System;
using TSE_GUICommon.General.List;

namespace TSE_GUICommon.Commands.BaseCommands.Export.Filter.MaxRecords
{
    /// <summary>
    /// ListVM for a list of int values representing maximum number of records to be exported.
    /// </summary>
    public class MaxNumberRecordsListVM : ListVM<Int32>
    {
        public MaxNumberRecordsListVM() 
        {
            // The first item added, 100, becomes the default through SelectFirstItem; the rest are
            // listed unsorted.
            Add(100);
            Add(1);
            Add(1000);
            Add(10000);
            Add(100000);
            SelectFirstItem();

        }
    }
}
