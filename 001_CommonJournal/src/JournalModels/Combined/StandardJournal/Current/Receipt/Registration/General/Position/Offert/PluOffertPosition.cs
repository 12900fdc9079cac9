/*
 * Offer version of a PLU line: it keeps every PluPosition member and only adds an indented Offert
 * line to ToString.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Offert
{
	[Serializable]
	public class PluOffertPosition : PluPosition
	{
		public override string ToString()
		{
			return (base.ToString() + "\n\r") + "     Offert";
		}
	}
}
