using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Positions;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Registration.Tables
{
    /// <summary>
    /// Moving positions between the source and the target table.
    /// </summary>
    public partial class TableAccountingVM
    {
        /// <summary>
        /// The target table takes over all positions of the source table, which is then free.
        /// </summary>
        private void MergeTablesCommandExecute(object pObj)
        {
            var source = GetSourceTable();
            var target = GetTargetTable();
            if (source == null || target == null || source == target)
            {
                return;
            }
            target.Positions.AddPositions(source.Positions);
            source.Reset();
        }

        /// <summary>
        /// Moves the last uncanceled position of the source table: the source books its reversal,
        /// as a single cancel does, and the target gets a copy.
        /// </summary>
        private void SendAPositionToOtherTableCommandExecute(object pObj)
        {
            var source = GetSourceTable();
            var target = GetTargetTable();
            var position = source?.GetLastUncanceledPosition();
            if (position == null || target == null)
            {
                return;
            }
            var reversed = new PositionVM(position);
            reversed.ReverseAllValues();
            source.AddPosition(reversed);
            target.AddPosition(new PositionVM(position));
            position.Canceled = true;
        }
    }
}
