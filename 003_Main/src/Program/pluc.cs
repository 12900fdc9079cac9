/*
 * Edits the PLU item records of one selected register. LoadForm reads the stored rows for the
 * register's store and register IDs through PluM into the working buffer TempBuf, lists them in
 * dgvList and shows one record's options in dgvOption. If nothing is stored, it first runs
 * PluM.PgmUpDown in the UP direction on a background worker and then loads again. Edits change
 * only TempBuf and set valueChanged. Save writes the buffer to storage on a background worker, and
 * UpDown moves data to or from the register over serial or Ethernet, collecting status text in
 * commResult through the CommResult event. The dgvOption row numbers, the PluOptIdx values and the
 * order of ControlsTable must stay aligned, because the code addresses each option by its row
 * number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO.Ports;
using System.Data;
using System.Data.SQLite;

using Main.MainForm;
using Main.AppLibrary;
using Main.Communication;
using Main.Resources.Language;

using Common.EcrData;
using Common.EcrData.Program;

namespace Main.Program
{
    public class PluC
    {
        /// <summary>
        /// Each value is the dgvOption row of one option, and SaveTempBuf casts the current row
        /// index straight to this type. Values 0 to 42 match the 43 entries of ControlsTable in
        /// order. LAST_SOLD_DATE (43) has no entry there.
        /// </summary>
        public enum PluOptIdx
        {
            CODE = 0,
            DESCRIPTION,
            PRICE1,
            PRICE2,
            PRESET,
            PRESET_OVERRIDE,
            TAXABLE_BY_RATE1,
            TAXABLE_BY_RATE2,
            TAXABLE_BY_RATE3,
            TAXABLE_BY_RATE4,
            GROUP1,
            GROUP2,
            GROUP3,
            NEGATIVE_ITEM,
            HASH,
            SINGLE_ITEM,
            NON_ADD_COMP,
            GALLONAGE_ITEM,
            INVENTORY_ITEM,
            DISABLE,
            SCALABLE,
            AUTO_SCALE,
            CONDIMENT,
            COMPULSORY_CONDIMENT_ENTRY,
            PRINT_ON_RECEIPT,
            DISPLAY_PLU,
            PRINT_ON_CHECK,
            PRINT_PRICE_ON_RECEIPT,
            PRINT_PRICE_ON_CHECK,
            DISABLE_PROMO,
            COUNTER_NOT_RESET,
            PRESET_OVERRIDE_IN_MGR_CONTROL,
            DISABLE_RETURN_AND_VOID,
            PRICE_CHANGE_ITEM,
            ALLOW_DISCOUNTS,
            PRINT_ON_JOURNAL,
            PRINT_PRICE_ON_JOURNAL,
            AUTO_TARE,
            MIX_AND_MATCH,
            LINK_PLU_CODE,
            QUANTITY1,
            QUANTITY2,
            MINIMUM_STOCK,
            LAST_SOLD_DATE
        };

        /// <summary>
        /// Supplies the store and register IDs for every PluM call, plus the model, printer string,
        /// price and communication settings read below.
        /// </summary>
        Main.MainForm.EcrInfo SelectedEcr;
        PluV View;

        /// <summary>
        /// Working copy of every PLU unit. Grid edits land here, and only SaveData writes it back
        /// to storage.
        /// </summary>
        EcrData<Plu> TempBuf;
        /// <summary>
        /// Per-unit slots. LoadForm seeds one zero for each unit, and UpdateControls writes 9999
        /// for a gallonage unit and the unit's own index for any other. CreatePlu appends the new
        /// code.
        /// </summary>
        public List<ulong> rowarry;
        /// <summary>
        /// Running cursor into rowarry. UpdateControls resets it to 0 and advances it once per
        /// unit.
        /// </summary>
        public int idx;
        public int DecimalPlace { get; set; }

        /// <summary>
        /// Set by CreatePlu, RemovePlu and SaveTempBuf, and cleared only by SaveData.
        /// CheckValueChanged and UpDown read it to decide whether to offer a save.
        /// </summary>
        public bool valueChanged = false;
        /// <summary>
        /// The constructor subscribes GetCommResult, so raising this event appends text to
        /// commResult.
        /// </summary>
        public event GetCommResult CommResult = null;
        public string commResult { get; set; }

        /// <summary>
        /// One entry per dgvOption row, in PluOptIdx order. Each entry holds an empty first field,
        /// the control kind (TXT text or CHK checkbox), the label and, for TXT, a numeric string
        /// that AppLib_UI.CreateDataGridView receives. The auto tare range is fixed in its label
        /// here, while UpdateDgvOption appends the group and mix-and-match ranges at run time.
        /// </summary>
        public List<string[]> ControlsTable = new List<string[]>() { 
																						new string[] {"", "TXT", DescList.CODE, "14"}, 
																						new string[] {"", "TXT", DescList.DESCRIPTION, "24"}, 
																						new string[] {"", "TXT", DescList.PRICE1, "7"}, 
																						new string[] {"", "TXT", DescList.PRICE2, "7"}, 
																						new string[] {"", "CHK", DescList.PRESET}, 
																						new string[] {"", "CHK", DescList.PRESET_OVERRIDE}, 
																						new string[] {"", "CHK", DescList.TAXABLE_BY_RATE1}, 
																						new string[] {"", "CHK", DescList.TAXABLE_BY_RATE2}, 
																						new string[] {"", "CHK", DescList.TAXABLE_BY_RATE3}, 
																						new string[] {"", "CHK", DescList.TAXABLE_BY_RATE4}, 
																						new string[] {"", "TXT", DescList.GROUP1, "2"}, 
																						new string[] {"", "TXT", DescList.GROUP2, "2"}, 
																						new string[] {"", "TXT", DescList.GROUP3, "2"}, 
																						new string[] {"", "CHK", DescList.NEGATIVE_ITEM},
																						new string[] {"", "CHK", DescList.HASH},
																						new string[] {"", "CHK", DescList.SINGLE_ITEM},
																						new string[] {"", "CHK", DescList.NON_ADD_COMP},
																						new string[] {"", "CHK", DescList.GALLONAGE_ITEM},
																						new string[] {"", "CHK", DescList.INVENTORY_ITEM},
																						new string[] {"", "CHK", DescList.DISABLE},
																						new string[] {"", "CHK", DescList.SCALABLE}, 
																						new string[] {"", "CHK", DescList.AUTO_SCALE}, 
																						new string[] {"", "CHK", DescList.CONDIMENT}, 
																						new string[] {"", "CHK", DescList.COMPULSORY_CONDIMENT_ENTRY}, 
																						new string[] {"", "CHK", DescList.PRINT_ON_RECEIPT},
																						new string[] {"", "CHK", DescList.DISPLAY_PLU},
																						new string[] {"", "CHK", DescList.PRINT_ON_CHECK}, 
																						new string[] {"", "CHK", DescList.PRINT_PRICE_ON_RECEIPT}, 
																						new string[] {"", "CHK", DescList.PRINT_PRICE_ON_CHECK}, 
																						new string[] {"", "CHK", DescList.DISABLE_PROMO},
																						new string[] {"", "CHK", DescList.COUNTER_NOT_RESET}, 
																						new string[] {"", "CHK", DescList.PRESET_OVERRIDE_IN_MGR_CONTROL}, 
																						new string[] {"", "CHK", DescList.DISABLE_RETURN_AND_VOID},
																						new string[] {"", "CHK", DescList.PRICE_CHANGE_ITEM},
																						new string[] {"", "CHK", DescList.ALLOW_DISCOUNTS}, 
																						new string[] {"", "CHK", DescList.PRINT_ON_JOURNAL}, 
																						new string[] {"", "CHK", DescList.PRINT_PRICE_ON_JOURNAL}, 
                                                                                        new string[] {"", "TXT", DescList.AUTO_TARE + " (0-5)", "1"}, 
																						new string[] {"", "TXT", DescList.MIX_AND_MATCH, "3"}, 
																						new string[] {"", "TXT", DescList.LINK_PLU_CODE, "14"}, 
																						new string[] {"", "TXT", DescList.QUANTITY1, "4"}, 
																						new string[] {"", "TXT", DescList.QUANTITY2, "4"}, 
																						new string[] {"", "TXT", DescList.MINIMUM_STOCK, "6"}, 
																					  };
		/// <summary>
		/// Serialises appends to commResult, because the CommResult event is raised on
		/// BackgroundWorker threads.
		/// </summary>
		object lockThis = new object();

        /// <summary>
        /// Wires GetCommResult so that messages raised during a transfer collect in commResult.
        /// </summary>
        public PluC(PluV _view, Main.MainForm.EcrInfo _selectedEcr)
        {
            View = _view;
            SelectedEcr = _selectedEcr;
            CommResult += new GetCommResult(this.GetCommResult);            
        }

        /// <summary>
        /// Returns true when PluM.SelectTable returns at least one row for the given store and
        /// register. An empty table returns false.
        /// </summary>
        public static bool IsThereData(int _storeid, int _regid)
        {
            DataTable table = PluM.SelectTable(_storeid, _regid);

            if (table.Rows.Count > 0)
            {
                return true;
            }

            return false;
        }
		
		/// <summary>
		/// Called on open and after a successful create or transfer. The order of calls matters:
		/// UpdateControls(0) writes into rows that UpdateDgvOption has just built, and it indexes
		/// rowarry, which must already hold UnitCount slots.
		/// </summary>
		public void LoadForm()
		{
			if(IsThereData(SelectedEcr.StoreId, SelectedEcr.RegId))
			{
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);

				this.TempBuf = PluM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);
				// Seeds rowarry with UnitCount zeros so that UpdateControls can assign by index
				// without growing the list.
				ulong[] array = new ulong[this.TempBuf.UnitCount];
				this.rowarry = new List<ulong>();
				this.rowarry.AddRange(array);
				this.UpdateDgvList();
				this.UpdateDgvOption();
				this.UpdateControls(0);
			}
			else
			{
                // The editing panel stays hidden until the background creation finishes. Its
                // completion handler shows the panel and calls LoadForm again.
                ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, false);
				CreateDefaultData();
			}
		}

        /// <summary>
        /// Rebuilds dgvList from TempBuf. Row i always shows DataUnit[i], and RemovePlu and
        /// SaveTempBuf rely on that when they map a selected row back to a buffer unit.
        /// </summary>
        public void UpdateDgvList()
        {
            try
            {
                this.View.dgvList.Columns.Clear();
                this.View.dgvList.DataSource = null;
                this.View.dgvList.Update();
                this.View.dgvList.RowCount = this.TempBuf.UnitCount;
                this.View.dgvList.ColumnCount = 4;

                int num = 0;

                AppLib_UI.CreateDgvColumn(this.View.dgvList, num++, DescList.CODE, 100, DataGridViewContentAlignment.MiddleLeft);
                AppLib_UI.CreateDgvColumn(this.View.dgvList, num++, DescList.DESCRIPTION, 200, DataGridViewContentAlignment.MiddleLeft);
                AppLib_UI.CreateDgvColumn(this.View.dgvList, num++, DescList.PRICE, 70, DataGridViewContentAlignment.MiddleRight);

                // After the three CreateDgvColumn calls, num is 3, so this hides the fourth
                // column, which holds each row's buffer index as text.
                this.View.dgvList.Columns[num].Visible = false;


                for (int i = 0; i < this.TempBuf.UnitCount; i++)
                {
                    num = 0;
                    this.View.dgvList.Rows[i].Cells[num++].Value = this.TempBuf.DataUnit[i].PluCode.ToString();
                    this.View.dgvList.Rows[i].Cells[num++].Value = this.TempBuf.DataUnit[i].Description.ToString();
                    this.View.dgvList.Rows[i].Cells[num++].Value = this.TempBuf.DataUnit[i].Price1.ToString();
                    this.View.dgvList.Rows[i].Cells[num++].Value = i.ToString();
                }
            }

            catch (System.Exception excep)
            {
                MainFormV.ShowWarningMsg(excep.Message + "\r\n\r\n" + excep.StackTrace + "\r\n");
            }
        }

		/// <summary>
		/// Builds dgvOption from ControlsTable (43 rows), appends the allowed ranges to some labels
		/// and hides rows that do not apply to this register's configuration.
		/// </summary>
		public void UpdateDgvOption()
		{
			try
			{
				AppLib_UI.InitializeDataGridView(this.View.dgvOption, this.ControlsTable.Count, 275, 120);
				AppLib_UI.CreateDataGridView(this.View.dgvOption, this.ControlsTable);

				MemoryAllocation memoryAllocation = MemoryAllocationM.GetData(this.SelectedEcr.StoreId, this.SelectedEcr.RegId);

				uint num = memoryAllocation.GroupNum;
				string text;

				// A stored group count of 0 falls back to 10. For example, GroupNum 0 makes the
				// GROUP1 label end in " (1-10)" and the GROUP2 and GROUP3 labels end in " (0-10)".
				if(num != 0)
				{
					text = num.ToString();
				}
				else
				{
					text = "10";
				}

				num = memoryAllocation.MixAndMatchNum;
				string text2;

				if(num != 0)
				{
					text2 = num.ToString();
				}
				else
				{
					// A mix-and-match count of 0 falls back to 20, and that value is appended to
					// the label of row 38.
					text2 = "20";
				}

				this.View.dgvOption[0, 10].Value = this.View.dgvOption[0, 10].Value + " (1-" + text + ")";
				this.View.dgvOption[0, 11].Value = this.View.dgvOption[0, 11].Value + " (0-" + text + ")";
				this.View.dgvOption[0, 12].Value = this.View.dgvOption[0, 12].Value + " (0-" + text + ")";
				this.View.dgvOption[0, 38].Value = this.View.dgvOption[0, 38].Value + " (0-" + text2 + ")";                

                // Hides GROUP2, GROUP3, GALLONAGE_ITEM, SCALABLE, AUTO_SCALE, AUTO_TARE and
                // MIX_AND_MATCH. UpdateControls still fills these hidden rows.
                this.View.dgvOption.Rows[11].Visible = false;
				this.View.dgvOption.Rows[12].Visible = false;
				this.View.dgvOption.Rows[17].Visible = false;
                this.View.dgvOption.Rows[20].Visible = false;
                this.View.dgvOption.Rows[21].Visible = false;
				this.View.dgvOption.Rows[37].Visible = false;
				this.View.dgvOption.Rows[38].Visible = false;

				// The printer string must contain a comma. Without one, array[1] throws, the catch
				// below shows the error and the later row hiding is skipped.
				string[] array = this.SelectedEcr.Printer.Split(new char[]
				{
					','
				});

				// When the second printer field is "1ST", the journal rows PRINT_ON_JOURNAL (35)
				// and PRINT_PRICE_ON_JOURNAL (36) are hidden.
				if(array[1] == "1ST")
				{
					this.View.dgvOption.Rows[35].Visible = false;
					this.View.dgvOption.Rows[36].Visible = false;
				}

				// A price level of 0 counts as 1, and with one level the second price row (3) and
				// second quantity row (41) are hidden.
				uint num2 = (memoryAllocation.PriceLevel == 0) ? 1u : memoryAllocation.PriceLevel;

				if((int)num2 == 1)
				{
					this.View.dgvOption.Rows[3].Visible = false;
					this.View.dgvOption.Rows[41].Visible = false;
				}
			}

			catch(System.Exception excep)
			{
				MainFormV.ShowWarningMsg(excep.Message + "\r\n\r\n" + excep.StackTrace + "\r\n");
			}
		}

		/// <summary>
		/// Copies unit _index of TempBuf into column 1 of dgvOption. An out-of-range _index throws
		/// and is reported by the catch.
		/// </summary>
		public void UpdateControls(int _index)
		{
			try
			{
				this.idx = 0;

				this.View.dgvOption[1, 0].Value = this.TempBuf.DataUnit[_index].PluCode.ToString();
				this.View.dgvOption[1, 1].Value = this.TempBuf.DataUnit[_index].Description;
				this.View.dgvOption[1, 2].Value = this.TempBuf.DataUnit[_index].Price1.ToString();
				this.View.dgvOption[1, 3].Value = this.TempBuf.DataUnit[_index].Price2.ToString();
				// Convert.ToBoolean turns a non-zero status into a checked box and zero into an
				// unchecked one.
				this.View.dgvOption[1, 4].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.PRESET));
				this.View.dgvOption[1, 5].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.PRESET_OVERRIDE));
				this.View.dgvOption[1, 6].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.TAXABLE_BY_RATE1));
				this.View.dgvOption[1, 7].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.TAXABLE_BY_RATE2));
				this.View.dgvOption[1, 8].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.TAXABLE_BY_RATE3));
				this.View.dgvOption[1, 9].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.TAXABLE_BY_RATE4));
				this.View.dgvOption[1, 10].Value = this.TempBuf.DataUnit[_index].GetGroup(1).ToString();
				this.View.dgvOption[1, 11].Value = this.TempBuf.DataUnit[_index].GetGroup(2).ToString();
				this.View.dgvOption[1, 12].Value = this.TempBuf.DataUnit[_index].GetGroup(3).ToString();
				this.View.dgvOption[1, 13].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.NEGATIVE_ITEM));
				this.View.dgvOption[1, 14].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.HASH));
				this.View.dgvOption[1, 15].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.SINGLE_ITEM));
				this.View.dgvOption[1, 16].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.NON_ADD_COMP));
				this.View.dgvOption[1, 17].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.GALLONAGE_ITEM));
				this.View.dgvOption[1, 18].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.INVENTORY_ITEM));
				this.View.dgvOption[1, 19].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.DISABLE));
				this.View.dgvOption[1, 20].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.SCALABLE));
                this.View.dgvOption[1, 21].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.AUTO_SCALE));
                this.View.dgvOption[1, 22].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.CONDIMENT));
				this.View.dgvOption[1, 23].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.COMPULSORY_CONDIMENT_ENTRY));
				this.View.dgvOption[1, 24].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.PRINT_ON_RECEIPT));
                this.View.dgvOption[1, 25].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.DISPLAY_PLU));
                this.View.dgvOption[1, 26].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.PRINT_ON_CHECK));
				this.View.dgvOption[1, 27].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.PRINT_PRICE_ON_RECEIPT));
				this.View.dgvOption[1, 28].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.PRINT_PRICE_ON_CHECK));
				this.View.dgvOption[1, 29].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.DISABLE_PROMO));
				this.View.dgvOption[1, 30].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.COUNTER_NOT_RESET));
				this.View.dgvOption[1, 31].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.PRESET_OVERRIDE_IN_MGR_CONTROL));
				this.View.dgvOption[1, 32].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.DISABLE_RETURN_AND_VOID));
				this.View.dgvOption[1, 33].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.PRICE_CHANGE_ITEM));
				this.View.dgvOption[1, 34].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.ALLOW_DISCOUNTS));
				this.View.dgvOption[1, 35].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.PRINT_ON_JOURNAL));
				this.View.dgvOption[1, 36].Value = Convert.ToBoolean(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.PRINT_PRICE_ON_JOURNAL));
				// AUTO_TARE and MIX_AND_MATCH hold numbers rather than flags, so their raw status
				// value is shown as text.
				this.View.dgvOption[1, 37].Value = this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.AUTO_TARE).ToString();
				this.View.dgvOption[1, 38].Value = this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.MIX_AND_MATCH).ToString();
				this.View.dgvOption[1, 39].Value = this.TempBuf.DataUnit[_index].PluLinkCode.ToString();
				this.View.dgvOption[1, 40].Value = this.TempBuf.DataUnit[_index].Quantity1.ToString();
				this.View.dgvOption[1, 41].Value = this.TempBuf.DataUnit[_index].Quantity2.ToString();
				this.View.dgvOption[1, 42].Value = this.TempBuf.DataUnit[_index].MinimunStock.ToString();

				int num;
				// Refreshes rowarry for every unit: a unit with GALLONAGE_ITEM status 1 gets 9999,
				// and any other unit gets its position. With three units where only unit 1 is
				// gallonage, rowarry starts 0, 9999, 2.
				for(int i = 0; i < this.TempBuf.UnitCount; i++)
				{
					num = this.TempBuf.DataUnit[i].GetStatus(Plu.Status.GALLONAGE_ITEM);
					    
					if(num == 1)
					{
						this.rowarry[this.idx] = 9999uL;
					}
					else
					{
						this.rowarry[this.idx] = (ulong)((long)this.idx);
					}

					this.idx++;

					// Tests the displayed unit (_index), not unit i, so View.isGallon ends up
					// reflecting the selected record.
					if(this.TempBuf.DataUnit[_index].GetStatus(Plu.Status.GALLONAGE_ITEM) == 1)
					{
						this.View.isGallon = true;
					}
					else
					{
						this.View.isGallon = false;
					}
				}
			}

			catch(System.Exception excep)
			{
				MainFormV.ShowWarningMsg(excep.Message + "\r\n\r\n" + excep.StackTrace + "\r\n");
			}
		}

        /// <summary>
        /// Parses the code typed in option row 0 and looks for the same value in list column 0. On
        /// the first match it moves the current list cell there and returns true. A non-numeric
        /// code makes Convert.ToInt64 throw, and this method has no catch.
        /// </summary>
        public bool CheckCodeExist()
        {
            bool ret = false;

            long plucode = Convert.ToInt64(View.dgvOption[1, 0].Value);
            String desc = View.dgvOption[1, 1].Value.ToString();

            for (int i = 0; i < View.dgvList.RowCount; i++)
            {
                if (plucode == Convert.ToInt64(View.dgvList[0, i].Value))
                {
                    View.dgvList.CurrentCell = View.dgvList[0, i];
                    ret = true;
                    break;
                }
            }

            return ret;
        }

		public void CreatePlu()
		{
			try
			{
				// Takes the new code from option row 0. The method does not check for duplicates
				// itself.
				ulong num = Convert.ToUInt64(this.View.dgvOption[1, 0].Value);
				Plu unit = PluM.CreateDefaultPlu(Convert.ToUInt64(num), this.SelectedEcr.Model);
				this.rowarry.Add(num);
                this.TempBuf.AddUnit(unit);
				this.UpdateDgvList();
				// Selects the last list row after the rebuild, and marks the buffer as changed.
				this.View.dgvList.CurrentCell = this.View.dgvList.Rows[this.View.dgvList.RowCount - 1].Cells[0];

				this.valueChanged = true;
			}

			catch(System.Exception excep)
			{
				MainFormV.ShowWarningMsg(excep.Message + "\r\n\r\n" + excep.StackTrace + "\r\n");
			}            
		}

		/// <summary>
		/// Keeps only the units whose list rows are not selected. For example, with five rows and
		/// rows 1 and 3 selected, the new buffer holds old units 0, 2 and 4. With no selection,
		/// every unit is kept but valueChanged is still set.
		/// </summary>
		public void RemovePlu()
		{
			try
			{
				EcrData<Plu> ecrData = new EcrData<Plu>();

				for(int i = 0; i < this.View.dgvList.RowCount; i++)
				{
					if(!this.View.dgvList.Rows[i].Selected)
					{
						ecrData.AddUnit(this.TempBuf.DataUnit[i]);
					}
				}

				this.TempBuf = ecrData;

				this.UpdateDgvList();

				this.valueChanged = true;
			}

			catch(System.Exception excep)
			{
				MainFormV.ShowWarningMsg(excep.Message + "\r\n\r\n" + excep.StackTrace + "\r\n");
			}
		}

         /// <summary>
         /// Disables the main form and shows the wait dialog before the worker starts. The
         /// completion handler re-enables the form.
         /// </summary>
         public void CreateDefaultData()
         {
             BackgroundWorker bw = new BackgroundWorker();
             bw.DoWork += new DoWorkEventHandler(createWorker_DoWork);
             bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(createWorker_RunWorkerCompleted);
             MainFormV.ShowPlzWait();
             View.mainFormV.Enabled = false;
             bw.RunWorkerAsync();
         }
         /// <summary>
         /// Runs on the worker thread. Any exception reaches createWorker_RunWorkerCompleted as
         /// e.Error.
         /// </summary>
         private void createWorker_DoWork(object sender, DoWorkEventArgs e)
         {
            string modelPath = AppLib_UI.GetResourcePath(SelectedEcr.Model);
            PluM.PgmUpDown(new CommC(modelPath + "/plu.pgm", 1), SelectedEcr.StoreId, SelectedEcr.RegId, Common.Define.ConstDefine.CommDirection.UP);
         }
         /// <summary>
         /// On error, shows the message with a Hand icon. Otherwise it shows the panel and reloads
         /// through LoadForm before closing the wait dialog.
         /// </summary>
         private void createWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
         {
             View.mainFormV.Enabled = true;

             if (e.Error != null)
             {
                 MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Hand);
             }
             else
             {
                 ThemeInfo.SetAllControlsVisible(View.splitContainer1.Panel2, true);
                 LoadForm();
                 MainFormV.ClosePlzWait();
             }
         }

		/// <summary>
		/// Asks only when there are unsaved edits. Save runs in the background, so this method
		/// returns before the save ends.
		/// </summary>
		public void CheckValueChanged()
		{
			if(this.valueChanged)
			{
				if(MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
				{
					this.Save();
				}
			}
		}

		/// <summary>
		/// Writes the option under dgvOption's current row into every unit selected in dgvList, so
		/// a multi-row selection applies one option to all of them. Code and description are copied
		/// only when exactly one row is selected. A conversion failure throws part way through:
		/// units already handled stay changed, and valueChanged is not set.
		/// </summary>
		public void SaveTempBuf()
		{
			try
			{
				for(int i = 0; i < this.View.dgvList.SelectedRows.Count; i++)
				{
					int num = this.View.dgvList.SelectedRows[i].Index;

					PluC.PluOptIdx pluOptIdx = (PluC.PluOptIdx)this.View.dgvOption.CurrentRow.Index;

                    if (View.dgvList.SelectedRows.Count == 1)
                    {
                        this.TempBuf.DataUnit[num].PluCode = Convert.ToUInt64(this.View.dgvOption[1, 0].Value);
                        this.TempBuf.DataUnit[num].Description = this.View.dgvOption[1, 1].Value.ToString();
                    }
					
					switch(pluOptIdx)
					{
					case PluC.PluOptIdx.PRICE1:
						// Removing the point turns the typed price into whole minor units: "12.50"
						// becomes 1250. "12.5" would become 125, so the text must carry every
						// decimal place.
						this.TempBuf.DataUnit[num].Price1 = Convert.ToUInt32(this.View.dgvOption[1, 2].Value.ToString().Replace(".", ""));
						break;
					case PluC.PluOptIdx.PRICE2:
						this.TempBuf.DataUnit[num].Price2 = Convert.ToUInt32(this.View.dgvOption[1, 3].Value.ToString().Replace(".", ""));
						break;
					case PluC.PluOptIdx.PRESET:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.PRESET, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 4].Value)));
						break;
					case PluC.PluOptIdx.PRESET_OVERRIDE:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.PRESET_OVERRIDE, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 5].Value)));
						break;
					case PluC.PluOptIdx.TAXABLE_BY_RATE1:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.TAXABLE_BY_RATE1, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 6].Value)));
						break;
					case PluC.PluOptIdx.TAXABLE_BY_RATE2:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.TAXABLE_BY_RATE2, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 7].Value)));
						break;
					case PluC.PluOptIdx.TAXABLE_BY_RATE3:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.TAXABLE_BY_RATE3, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 8].Value)));
						break;
					case PluC.PluOptIdx.TAXABLE_BY_RATE4:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.TAXABLE_BY_RATE4, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 9].Value)));
						break;
					case PluC.PluOptIdx.GROUP1:
						// Group numbers pass through Int16. The allowed range appears only in the
						// row label and is not enforced here.
						this.TempBuf.DataUnit[num].SetGroup(1, (int)Convert.ToInt16(this.View.dgvOption[1, 10].Value));
						break;
					case PluC.PluOptIdx.GROUP2:
						this.TempBuf.DataUnit[num].SetGroup(2, (int)Convert.ToInt16(this.View.dgvOption[1, 11].Value));
						break;
					case PluC.PluOptIdx.GROUP3:
						this.TempBuf.DataUnit[num].SetGroup(3, (int)Convert.ToInt16(this.View.dgvOption[1, 12].Value));
						break;
					case PluC.PluOptIdx.NEGATIVE_ITEM:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.NEGATIVE_ITEM, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 13].Value)));
						break;
					case PluC.PluOptIdx.HASH:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.HASH, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 14].Value)));
						break;
					case PluC.PluOptIdx.SINGLE_ITEM:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.SINGLE_ITEM, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 15].Value)));
						break;
					case PluC.PluOptIdx.NON_ADD_COMP:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.NON_ADD_COMP, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 16].Value)));
						break;
					case PluC.PluOptIdx.GALLONAGE_ITEM:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.GALLONAGE_ITEM, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 17].Value)));
						break;
					case PluC.PluOptIdx.INVENTORY_ITEM:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.INVENTORY_ITEM, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 18].Value)));
						break;
					case PluC.PluOptIdx.DISABLE:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.DISABLE, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 19].Value)));
						break;
					case PluC.PluOptIdx.SCALABLE:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.SCALABLE, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 20].Value)));
						break;
                    case PluC.PluOptIdx.AUTO_SCALE:
                        this.TempBuf.DataUnit[num].SetStatus(Plu.Status.AUTO_SCALE, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 21].Value)));
                        break;

					case PluC.PluOptIdx.CONDIMENT:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.CONDIMENT, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 22].Value)));
						break;
                    case PluC.PluOptIdx.COMPULSORY_CONDIMENT_ENTRY:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.COMPULSORY_CONDIMENT_ENTRY, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 23].Value)));
						break;
					case PluC.PluOptIdx.PRINT_ON_RECEIPT:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.PRINT_ON_RECEIPT, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 24].Value)));
						break;
                    case PluC.PluOptIdx.DISPLAY_PLU:
                        this.TempBuf.DataUnit[num].SetStatus(Plu.Status.DISPLAY_PLU, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 25].Value)));
                        break;
					case PluC.PluOptIdx.PRINT_ON_CHECK:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.PRINT_ON_CHECK, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 26].Value)));
						break;
					case PluC.PluOptIdx.PRINT_PRICE_ON_RECEIPT:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.PRINT_PRICE_ON_RECEIPT, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 27].Value)));
						break;
					case PluC.PluOptIdx.PRINT_PRICE_ON_CHECK:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.PRINT_PRICE_ON_CHECK, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 28].Value)));
						break;
					case PluC.PluOptIdx.DISABLE_PROMO:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.DISABLE_PROMO, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 29].Value)));
						break;
					case PluC.PluOptIdx.COUNTER_NOT_RESET:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.COUNTER_NOT_RESET, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 30].Value)));
						break;
					case PluC.PluOptIdx.PRESET_OVERRIDE_IN_MGR_CONTROL:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.PRESET_OVERRIDE_IN_MGR_CONTROL, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 31].Value)));
						break;
					case PluC.PluOptIdx.DISABLE_RETURN_AND_VOID:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.DISABLE_RETURN_AND_VOID, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 32].Value)));
						break;
					case PluC.PluOptIdx.PRICE_CHANGE_ITEM:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.PRICE_CHANGE_ITEM, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 33].Value)));
						break;
					case PluC.PluOptIdx.ALLOW_DISCOUNTS:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.ALLOW_DISCOUNTS, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 34].Value)));
						break;
					case PluC.PluOptIdx.PRINT_ON_JOURNAL:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.PRINT_ON_JOURNAL, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 35].Value)));
						break;
					case PluC.PluOptIdx.PRINT_PRICE_ON_JOURNAL:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.PRINT_PRICE_ON_JOURNAL, Convert.ToInt32(Convert.ToBoolean(this.View.dgvOption[1, 36].Value)));
						break;
					case PluC.PluOptIdx.AUTO_TARE:
						// AUTO_TARE and MIX_AND_MATCH are stored as status values rather than
						// flags, so their numbers go through UInt16 before SetStatus.
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.AUTO_TARE, (int)Convert.ToUInt16(this.View.dgvOption[1, 37].Value));
						break;
					case PluC.PluOptIdx.MIX_AND_MATCH:
						this.TempBuf.DataUnit[num].SetStatus(Plu.Status.MIX_AND_MATCH, (int)Convert.ToUInt16(this.View.dgvOption[1, 38].Value));
						break;
					case PluC.PluOptIdx.LINK_PLU_CODE:
						this.TempBuf.DataUnit[num].PluLinkCode = Convert.ToUInt64(this.View.dgvOption[1, 39].Value);
						break;
					case PluC.PluOptIdx.QUANTITY1:
						// The point is stripped in the same way as prices, so "1.000" is stored as
						// 1000.
						this.TempBuf.DataUnit[num].Quantity1 = Convert.ToUInt16(this.View.dgvOption[1, 40].Value.ToString().Replace(".", ""));
						break;
					case PluC.PluOptIdx.QUANTITY2:
						this.TempBuf.DataUnit[num].Quantity2 = Convert.ToUInt16(this.View.dgvOption[1, 41].Value.ToString().Replace(".", ""));
						break;
					case PluC.PluOptIdx.MINIMUM_STOCK:
						this.TempBuf.DataUnit[num].MinimunStock = Convert.ToUInt32(this.View.dgvOption[1, 42].Value.ToString().Replace(".", ""));
						break;
					}

					// Updates the affected list row in place instead of rebuilding dgvList, which
					// keeps the current selection.
					this.View.dgvList[0, num].Value = this.TempBuf.DataUnit[num].PluCode;
					this.View.dgvList[1, num].Value = this.TempBuf.DataUnit[num].Description;
					this.View.dgvList[2, num].Value = this.TempBuf.DataUnit[num].Price1;    
					this.View.dgvList[3, num].Value = num;
				}

				this.valueChanged = true;                
			}

			catch(System.Exception excep)
			{
				MainFormV.ShowWarningMsg(excep.Message + "\r\n\r\n" + excep.StackTrace + "\r\n");
			}
		}

		/// <summary>
		/// Runs SaveData on a worker while the main form is disabled and the wait dialog is shown.
		/// </summary>
		public void Save()
		{
			BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(saveWorker_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(saveWorker_RunWorkerCompleted);
            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            bw.RunWorkerAsync();
		}

        /// <summary>
        /// Replaces every stored row for this store and register with the buffer, then reloads
        /// TempBuf from storage so that it matches what was written. An exception from any of these
        /// calls skips the rest and leaves valueChanged set.
        /// </summary>
        private void SaveData()
        {
            PluM.DeleteData(SelectedEcr.StoreId, SelectedEcr.RegId);
            PluM.InsertData(this.TempBuf, this.SelectedEcr.StoreId, this.SelectedEcr.RegId);
            this.TempBuf = PluM.GetAllData(SelectedEcr.StoreId, SelectedEcr.RegId);

            this.valueChanged = false;
        }
        private void saveWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();            
        }
        /// <summary>
        /// On success, reports the saved message with an Asterisk icon. Otherwise it shows the
        /// worker's exception message with a Hand icon.
        /// </summary>
        private void saveWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Hand);
            }
            else
            {
                MainFormV.ClosePlzWait(DescList.MSG_SAVED, MessageBoxIcon.Asterisk);
            }
        }

		/// <summary>
		/// Appends one message plus CRLF. upDownWorker_RunWorkerCompleted compares the whole
		/// accumulated text, so every raise changes its result.
		/// </summary>
		private void GetCommResult(string s)
		{
			object obj = this.lockThis;

			lock(obj)
			{
				this.commResult = this.commResult + s + "\r\n";
			}
		}

		/// <summary>
		/// For Ethernet, the register must show as connected by its MAC address, or nothing runs. A
		/// download with unsaved edits offers to save first. Answering No, or taking any other
		/// path, transfers without saving the buffer.
		/// </summary>
		public void UpDown()
		{
			if(SelectedEcr.CommType == "ETHERNET")
			{
				if(!EcrInfo.CheckConnectedEthernetEcr(SelectedEcr.MacAddr))
				{
					MainFormV.ShowWarningMsg(DescList.MSG_YOU_HAVE_TO_CONNECT_ECR_TO_SERVER);
					return;
				}
			}

            if (View.CommDirection == Common.Define.ConstDefine.CommDirection.DOWN)
            {
                if (valueChanged)
                {
                    if (MainFormV.ShowQuestionMsg(DescList.MSG_Q_SAVED) == DialogResult.Yes)
                    {
                        // Save and transfer share one worker, so the wait dialog and disabled form
                        // cover both steps.
                        BackgroundWorker bw = new BackgroundWorker();
                        bw.DoWork += new DoWorkEventHandler(saveDownWorker_DoWork);
                        bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);
                        MainFormV.ShowPlzWait();
                        View.mainFormV.Enabled = false;
                        bw.RunWorkerAsync();

                        return;
                    }
                }
            }

            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(upDownWorker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(upDownWorker_RunWorkerCompleted);
            MainFormV.ShowPlzWait();
            View.mainFormV.Enabled = false;
            worker.RunWorkerAsync();          
		}
        /// <summary>
        /// Saving comes first, so the stored rows for this store and register match the buffer
        /// before PluM.PgmUpDown is called with those IDs.
        /// </summary>
        private void saveDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SaveData();
            UpDownData();
        }

        /// <summary>
        /// Clears commResult, opens a CommC and runs the transfer. Exceptions from the transfer are
        /// turned into a CommResult message, so they never reach e.Error.
        /// </summary>
        private void UpDownData()
        {
            CommC commC = null;
            this.commResult = string.Empty;

            try
            {
                // Only the exact value "SERIAL" selects port and baud rate. Any other CommType
                // opens the link by MAC address.
                if (SelectedEcr.CommType == "SERIAL")
                {
                    commC = new CommC(SelectedEcr.CommPort, SelectedEcr.BaudRate);
                }
                else
                {
                    commC = new CommC(SelectedEcr.MacAddr);
                }

                PluM.PgmUpDown(commC, SelectedEcr.StoreId, SelectedEcr.RegId, View.CommDirection);

                if (View.CommDirection == Common.Define.ConstDefine.CommDirection.UP)
                {
                    CommResult(DescList.MSG_UPLOADED);
                }
                else
                {
                    CommResult(DescList.MSG_DOWNLOADED);
                }
            }
            catch (Exception excep)
            {
                CommResult(excep.Message);
            }
            finally
            {
                // Only a serial CommC is disposed here. If the constructor threw, commC is null,
                // and the empty catch swallows the resulting error.
                try
                {
                    if (SelectedEcr.CommType == "SERIAL")
                    {
                        commC.Dispose();
                    }
                }
                catch
                {
                }
            }
        }
        private void upDownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            UpDownData();
        }
        /// <summary>
        /// Success means commResult equals exactly one success message plus CRLF, and only then is
        /// the form reloaded from storage, replacing TempBuf. Any other text, such as a transfer
        /// exception message, is shown with a Hand icon. e.Error carries only exceptions raised
        /// outside UpDownData's own catch, such as from SaveData in the save-and-download path.
        /// </summary>
        private void upDownWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            View.mainFormV.Enabled = true;

            if (e.Error != null)
            {
                MainFormV.ClosePlzWait(e.Error.Message, MessageBoxIcon.Hand);
            }
            else if (commResult == DescList.MSG_UPLOADED + "\r\n" || commResult == DescList.MSG_DOWNLOADED + "\r\n")
            {
                MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Asterisk);
                LoadForm();
            }
            else
            {
                MainFormV.ClosePlzWait(commResult, MessageBoxIcon.Hand);
            }
        }
		
		/// <summary>
		/// Returns 2 unless the options table has rows for this register. In that case it returns
		/// option 6 from the OPT_SYSTEM column.
		/// </summary>
		public int GetDecimalPlace()
		{
			int optNum = 6;
            int value = 2;

            DataTable table = OptionsM.SelectTable(SelectedEcr.StoreId, SelectedEcr.RegId);

            if (table.Rows.Count > 0)
            {
                value = OptionsM.GetOneData(SelectedEcr.StoreId, SelectedEcr.RegId, optNum, OptionsM.OptionsColumns.OPT_SYSTEM);
            }

			return value;
		}
	}
}
