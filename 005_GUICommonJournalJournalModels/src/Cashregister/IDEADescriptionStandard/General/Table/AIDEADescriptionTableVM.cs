/*
 * Base view model for a description table: it stores its owner list, then reads the display name,
 * the row-count text, a rounded control sum and a class colour from the model. Owner must be
 * assigned before SetValues, because the colour lookup goes through Owner.TableClassDefinitions.
 * Subclasses map row numbers to SelectedIndex. AnyRowSelected tells listeners which row was chosen
 * whenever ThrowRowSelected is called. ToDataTransferObject returns the model unchanged.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using GUI_Common_Journal.Common;
using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Table
{
		public abstract class AIDEADescriptionTableVM : ABaseVM, IConvertableViewModel<AIDEADescriptionTable>
		{
		private string mName;
		private string mNumberRowsAsString;
		private long mSelectedIndex;
		private SolidColorBrush mTableClassColor;
		private decimal mControlSum;

		public IDEADescriptionTableListVM Owner { get; set; }

		protected AIDEADescriptionTableVM(AIDEADescriptionTable pModel, IDEADescriptionTableListVM pOwner)
		{
			Owner = pOwner;
			SetValues(pModel);
		}

		public long SelectedIndex
		{
			get
			{
				return mSelectedIndex;
			}
			set
			{
				mSelectedIndex = value;
				ThrowPropertyChangedEvent(nameof(this.SelectedIndex));
			}
		}

		/// <summary>
		/// Set selected index based on a 1 based rownumber
		/// </summary>
		/// <param name="pRowNumber"></param>
		public abstract void SelectRowByRowNumber(long pRowNumber);

		public string Name
		{
			get
			{
				return this.mName;
			}
			set
			{
				this.mName = value;
				ThrowPropertyChangedEvent(nameof(this.Name));
			}
		}

		public SolidColorBrush TableClassColor
		{
			get
			{
				return this.mTableClassColor;
			}
			set
			{
				this.mTableClassColor = value;
				ThrowPropertyChangedEvent(nameof(this.TableClassColor));
			}
		}
		public decimal ControlSum
		{
			get
			{
				return this.mControlSum;
			}
			set
			{
				this.mControlSum = value;
				ThrowPropertyChangedEvent(nameof(this.ControlSum));
			}
		}
		public string NumberRowsAsString
		{
			get
			{
				return this.mNumberRowsAsString;
			}
			set
			{
				this.mNumberRowsAsString = value;
				ThrowPropertyChangedEvent(nameof(this.NumberRowsAsString));
			}
		}

		/// <summary>
		/// TableClassColor is left unchanged, null on a fresh instance, when there is no owner, no
		/// class definitions or no model. Otherwise the model's TableClass is mapped to a colour
		/// and wrapped in a new brush.
		/// </summary>
		private void SetTableClassColor()
		{
			if ( this.Owner == null
				|| this.Owner.TableClassDefinitions == null)
			{
				return;
			}

			if (this.Model == null)
			{
				return;
			}

			System.Windows.Media.Color swCol = this.Owner.TableClassDefinitions.GetColorByClass(this.Model.TableClass);
			this.TableClassColor = new System.Windows.Media.SolidColorBrush(swCol);
		}

		#region IConvertableViewModel

		public AIDEADescriptionTable Model { get; set; }

		/// <summary>
		/// A null model is stored and the method returns early, so the name, row text, control sum
		/// and colour keep their previous values. A missing TableMetadata likewise leaves Name
		/// unchanged.
		/// </summary>
		public void SetValues(AIDEADescriptionTable pModel)
		{
			this.Model = pModel;

			if (Model == null)
			{
				return;
			}

			if (this.Model.TableMetadata != null)
			{
				this.Name = Model.TableMetadata.Name;
			}
			// For example, a row count of 42 gives "42 rows".
			NumberRowsAsString = Model.GetRowCount().ToString() + " rows";
			// Any exception from GetControlSum is swallowed, so ControlSum keeps its previous
			// value, 0 on a new instance. Math.Round on a decimal rounds midpoints to even by
			// default: 12.345 becomes 12.34 and 12.355 becomes 12.36.
			try
			{
				decimal dec = Model.GetControlSum();
				ControlSum = Math.Round(dec, 2);
			}
			catch (Exception)
			{
			}

			// This runs last so that it sees the model just stored, and it needs Owner already set
			// by the constructor.
			SetTableClassColor();
		}

		public AIDEADescriptionTable ToDataTransferObject()
		{
			return Model;
		}

		#endregion

		#region DELEGATES

		public delegate void AnyRowSelectedEvent(object pSender, AnyRowSelectedEventArgs pArgs);
			public event AnyRowSelectedEvent AnyRowSelected;
			/// <summary>
			/// The event is raised with this table as the sender only when at least one handler is
			/// attached. With no handler the call does nothing.
			/// </summary>
			public void ThrowRowSelected(AIDEADescriptionRow pSelectedRow)
			{
				if (AnyRowSelected != null)
				{
					AnyRowSelected(this, new AnyRowSelectedEventArgs() { SelectedRow = pSelectedRow });
				}
			}

			/// <summary>
			/// Function for all models to manually throw a ProperyChanged Event
			/// </summary>
			public void ThrowPropertyChanged()
			{
				base.ThrowPropertyChangedEvent(null);
			}

		public class AnyRowSelectedEventArgs
		{
			public AIDEADescriptionRow SelectedRow { get; set; }
		}

		#endregion
	}
}
