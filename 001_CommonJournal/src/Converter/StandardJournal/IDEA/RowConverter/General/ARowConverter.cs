using System;

namespace Common_Journal.Converter.StandardJournal.IDEA.RowConverter.General
{
    /// <summary>
    /// An abstract responsible for a row conversion.
    /// <param name="TA">The row type the class is responsible for.</param>
    /// <param name="TB">The source type the class is responsible for.</param>
    /// </summary>
    public abstract class ARowConverter<TA,TB>
    {
        /// <summary>
        /// Public and mutable, with a fixed start value of 4. Nothing in this class reads it.
        /// </summary>
        public int DebugReceiptNumber = 4;
        #region Fields
        
        #endregion

        #region Constructors
        protected ARowConverter()
        {
            
        }

        #endregion

        #region Methods
        /// <summary>
        /// Subclasses build an empty row of type TA from a receipt header; Convert fills it from
        /// the source TB.
        /// </summary>
        protected abstract TA CreateNewRow(Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header.ReceiptHeader pHeader);

        public abstract TA Convert(TB pReport);

        #endregion
    }
}
