/*
 * Presents a list of data points as a DataTable for display, with one row per visible data point
 * and one column per value key. The constructor and every configuration change go through
 * SetValues, which rebuilds the whole table from the model. The visibility configuration is built
 * from the model's ordinates the first time the table is built. It is subscribed to so that any
 * change rebuilds the table. Data points and config entries are matched by the ToString text of
 * their ordinate.
 */
using Common_Journal.JournalModels.General.Analysis.AnalysisResult;
using GUI_Common_Journal.JournalModels.General.Analysis.Result.DataPointConfig;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows;
using TSE_GUICommon.General;

namespace GUI_Common_Journal.JournalModels.General.Analysis.Result
{
    public class DataPointListVM<A, B> : ABaseVM, IConvertableViewModel<DataPointList<A, B>>
    {
        private DataTable mTable;
        private DataPointsConfigVM mDataPointsConfig;

        public DataPointListVM(DataPointList<A, B> pModel)
        {
            SetValues(pModel);
        }

        /// <summary>
        /// Ordinates are converted with ToString and null ones are dropped. Only a config created
        /// here gets the rebuild handler; a config assigned through the setter does not.
        /// </summary>
        public DataPointsConfigVM DataPointsConfig
        {
            get
            {
                if (mDataPointsConfig == null && Model != null)
                {
                    List<A> labels = Model.GetAllOrdinates();
                    List<string> ordinates = new List<string>();
                    if (labels != null && labels is List<A>)
                    {
                        foreach (A ordinate in labels)
                        {
                            if (ordinate != null)
                            {
                                ordinates.Add(ordinate.ToString());
                            }
                        }
                    }
                    mDataPointsConfig = new DataPointsConfigVM(ordinates);
                    mDataPointsConfig.ConfigChanged += new DataPointsConfigVM.ConfigChangedEvent(DataPointConfigChangedHandler);
                }
                return mDataPointsConfig;
            }
            set
            {
                mDataPointsConfig = value;
                ThrowPropertyChangedEvent("DataPointsConfig");
            }
        }

        /// <summary>
        /// Rebuilds the full table on each notification, so hiding the others in a config of n
        /// entries triggers n+1 rebuilds.
        /// </summary>
        private void DataPointConfigChangedHandler(Object pSender, DataPointsConfigVM.ConfigChangedEventArgs pArgs)
        {
            SetValues(Model);
        }

        public DataTable Table { get => mTable; set { mTable = value; ThrowPropertyChangedEvent("Table"); } }

        public DataPointList<A, B> Model { get; set; }

        /// <summary>
        /// A null model is stored but leaves the previous Table unchanged.
        /// </summary>
        public void SetValues(DataPointList<A, B> pModel)
        {
            Model = pModel;
            if (Model == null)
            {
                return;
            }
            Table = ToDataTable();
        }

        /// <summary>
        /// Convert model to datatable.
        /// </summary>
        private DataTable ToDataTable()
        {
            // The fixed columns come first. Value columns are added in the order their keys first
            // appear across points, so a row lacking a key that appears later has an empty cell.
            // Example: point X with {a:1, b:2} gets Total 3 and cells "1" and "2". A later point Y
            // with {b:4, c:5} adds column c, which stays empty for X.
            DataTable table = new DataTable();
            table.Columns.Add("Datapoint", typeof(A));
            table.Columns.Add("Total", typeof(decimal));

            if (Model != null)
            {
                foreach (DataPoint<A, B> dataPoint in Model as List<DataPoint<A, B>>)
                {
                    if (dataPoint != null && dataPoint.Values != null)
                    {
                        DataPointConfigVM dpc = null;
                        if (dataPoint.Ordinate != null)
                        {
                            dpc = GetConfigForDataPoint(dataPoint.Ordinate.ToString());
                        }

                        // A point is dropped only when it has a matching config entry that is
                        // Collapsed. Points without an ordinate or without a matching entry are
                        // always shown.
                        if (dpc == null || dpc.Visibility != Visibility.Collapsed)
                        {
                            DataRow row = table.NewRow();
                            decimal totalValue = 0;

                            foreach (KeyValuePair<B, decimal> entry in dataPoint.Values)
                            {
                                if (entry.Key != null)
                                {
                                    string label = entry.Key.ToString();
                                    if (table.Columns[label] == null)
                                    {
                                        table.Columns.Add(label, typeof(string));
                                    }
                                    // The ordinate is written only when some key is non-null, so a
                                    // point with no usable values gets a row with an empty
                                    // Datapoint cell and Total 0.
                                    row["Datapoint"] = dataPoint.Ordinate;
                                    // Values are stored as invariant-culture text, so 1.5 becomes
                                    // "1.5" whatever the UI locale is, while Total stays numeric.
                                    row[label] = entry.Value.ToString(CultureInfo.InvariantCulture);
                                    totalValue += entry.Value;
                                }
                            }
                            row["Total"] = totalValue;
                            table.Rows.Add(row);
                        }
                    }
                }
            }
            return table;
        }

        /// <summary>
        /// Reading DataPointsConfig here creates and subscribes the config during the first table
        /// build.
        /// </summary>
        private DataPointConfigVM GetConfigForDataPoint(string pDataPointOrdinate)
        {
            if (DataPointsConfig == null)
            {
                return null;
            }
            return DataPointsConfig.GetByName(pDataPointOrdinate);
        }

        /// <summary>
        /// Returns the wrapped model itself; the table is not read back into it.
        /// </summary>
        public DataPointList<A, B> ToDataTransferObject()
        {
            return Model;
        }
    }
}
