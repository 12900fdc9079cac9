/*
 * View model for a type transaction line; like the item line, it keeps the concrete TypeLine in
 * its own Model after the base constructor has stored the base one, but it has no child view
 * models.
 */
namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.TypeLine
{
	using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.general;
	using GUI_Common_Journal.Common;
	using Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line;

	public class TypeLineVM : ATransactionLineVM, IConvertableViewModel<TypeLine>
	{
		public TypeLineVM(TypeLine pTypeLine) : base(pTypeLine)
		{
			SetValues(pTypeLine);
		}

        public new TypeLine Model { get; set; }

		public void SetValues(TypeLine pModel)
		{
            // A null line is replaced by an empty TypeLine, so this class's Model is not null
            // after the constructor.
            if (pModel == null)
            {
                pModel = new TypeLine();
            }
            this.Model = pModel;
		}
        #region IConvertableViewModel Members
        public new TypeLine ToDataTransferObject()
        {
            return this.Model;
        }
        #endregion
    }
}
