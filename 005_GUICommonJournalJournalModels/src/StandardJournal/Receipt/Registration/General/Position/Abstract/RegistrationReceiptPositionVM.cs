/*
 * Base view model for one position line of a registration receipt. SetValues copies the position's
 * text and number from the model into notifying properties. The two visibility properties are
 * instead recomputed from the model's IsCanceled flag on every read, so a cancelled position shows
 * its strike-through and hides its text. ToDataTransferObject returns the stored model without
 * copying any GUI values back into it.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
using GUI_Common_Journal.Common;
using System;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Abstract
{
	public abstract class RegistrationReceiptPositionVM : ABaseVM,
		IConvertableViewModel<ARegistrationReceiptPosition>
	{
		private int mPosition_number;
		private Visibility mStrike_through_visibility;
		private Visibility mPosition_text_visibility;
		private string mPosition_text;
		private Visibility mPosition_number_visibility;

		protected ReceiptPositionListVM Owner { get; set; }

		protected RegistrationReceiptPositionVM(ARegistrationReceiptPosition pModel, ReceiptPositionListVM pOwner)
		{
			this.Owner = pOwner;
			this.SetValues(pModel);
		}

		public Visibility PositionNumberVisibility
		{
			get
			{
				return this.mPosition_number_visibility;
			}
			set
			{
				this.mPosition_number_visibility = value;
				this.ThrowPropertyChangedEvent("PositionNumberVisibility");
			}
		}

		public int PositionNumber
		{
			get
			{
				return this.mPosition_number;
			}
			set
			{
				this.mPosition_number = value;
				this.ThrowPropertyChangedEvent("PositionNumber");
			}
		}
		public string PositionText
		{
			get
			{
				return this.mPosition_text;
			}
			set
			{
				this.mPosition_text = value;
				this.ThrowPropertyChangedEvent("PositionText");
			}
		}
		public Visibility PositionTextVisibility
		{
			get
			{
				// The getter overwrites the backing field on each read, so a value given to the
				// setter lasts only until the next read. The setter's effect is the change
				// notification, which makes bindings read the recomputed value. Requires a
				// non-null Model.
				this.mPosition_text_visibility = this.Model.IsCanceled ? Visibility.Collapsed : Visibility.Visible;
				return this.mPosition_text_visibility;
			}
			set
			{
				this.mPosition_text_visibility = value;
				this.ThrowPropertyChangedEvent("PositionTextVisibility");
			}
		}
		public Visibility StrikeThroughVisibility
		{
			get
			{
				// Mirror of PositionTextVisibility: visible only when the position is cancelled.
				this.mStrike_through_visibility = this.Model.IsCanceled ? Visibility.Visible : Visibility.Collapsed;
				return this.mStrike_through_visibility;
			}
			set
			{
				this.mStrike_through_visibility = value;
				this.ThrowPropertyChangedEvent("StrikeThroughVisibility");
			}
		}

		/// <summary>
		/// Gibt das Datenobjekt zurück, welches mit den Werten der GUI belegt ist.
		/// </summary>
		public ARegistrationReceiptPosition ToDataTransferObject()
		{
			return this.Model;
		}
		public ARegistrationReceiptPosition Model { get; set; }

		/// <summary>
		/// Überträgt die Werte des Datenobjektes in die Werte der GUI.
		/// </summary>
		/// <param name="pModel">Modellobjekt</param>
		public void SetValues(ARegistrationReceiptPosition pModel)
		{
			this.Model = pModel;
			if (this.Model == null)
			{
				// With no model the method stops here, and text and number keep their current
				// values.
				return;
			}
			if (String.IsNullOrEmpty(this.Model.PositionText) == true)
			{
				// Falls back to the model's full type name, i.e. the namespace-qualified name of
				// the concrete position class, so the text is never empty.
				this.PositionText = this.Model.GetType().ToString();
			}
			else
			{
				this.PositionText = this.Model.PositionText;
			}
			this.PositionNumber = this.Model.PositionNumber;
		}
		protected void SetVisuals()
		{
		}
	}
}
