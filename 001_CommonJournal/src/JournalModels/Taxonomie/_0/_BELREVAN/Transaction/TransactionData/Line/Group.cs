/*
 * Serializable pair of a group's numeric ID and its name.
 */
using System;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line
{
	[Serializable]
	public class Group
	{
		public Int64 ID { get; set; }
		public string Name { get; set; }
	}
}
