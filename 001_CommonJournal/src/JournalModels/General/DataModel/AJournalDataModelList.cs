/*
 * Holds data models and finds them by type or by data producer serial. GroupByDataProducer merges
 * models whose producers share a serial into the first of them through Aggregate. Each lookup
 * calls GetDataProducer, which may build an item's index synchronously.
 */
using System.Collections.Generic;
using System.Linq;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;

// ReSharper disable once CheckNamespace
namespace Common_Journal.JournalModels.General.DataModel
{
    public class AJournalDataModelList : List<AJournalDataModel>
    {
        /// <returns>true if at least on element is a security module</returns>
        public bool ContainsSecurityData()
        {
            // Builds the full list of security models just to count them.
            return GetSecurityData().Count > 0;
        }

        public SecurityDataModelList GetSecurityData()
        {
            var returnValue = new SecurityDataModelList();
            foreach (var item in this)
            {
                if (item is ASecurityDataModel)
                {
                    returnValue.Add(item as ASecurityDataModel);
                }
            }
            return returnValue;
        }
        public override string ToString()
        {
            var returnValue = "JournalData: \n";
            foreach (var item in this)
            {
                returnValue += item +"\n";
            }
            return returnValue;
        }
        /// <summary>
        /// return the element with the given serial number or null if not found
        /// </summary>
        /// <param name="pSerial"></param>
        /// <returns></returns>
        public AJournalDataModel GetBySerial(string pSerial)
        {
            foreach (var item in this)
            {
                if (item!=null)
                {
                    var dataProducer = item.GetDataProducer();
                    // Serials are compared with ordinal string equality; items without a data
                    // producer never match.
                    if (dataProducer != null && dataProducer.Serial == pSerial)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Aggregates all elements with same serial 
        /// </summary>
        public void GroupByDataProducer()
        {
            // Example: [A serial X, B serial Y, C serial X] becomes [A with C's files, B]. Null
            // items are dropped, and the list is replaced only after the loop.
            var returnValue = new AJournalDataModelList();
            foreach (var item in this)
            {
                if (item == null)
                {
                    continue;
                }
                returnValue.AddOrAggregateByDataProducer(item);
            }
            Clear();
            AddRange(returnValue);
        }
        /// <summary>
        /// If another element exist with same dataProducer it will be aggregated
        /// </summary>
        /// <param name="pDataModel"></param>
        private void AddOrAggregateByDataProducer(AJournalDataModel pDataModel)
        {
            if (pDataModel == null)
            {
                return;
            }
            // A model with no data producer never matches and is always added on its own.
            var containing = GetByDataProducer(pDataModel.GetDataProducer());
            if (containing == null)
            {
                Add(pDataModel);
            }
            else
            {
                containing.Aggregate(pDataModel);    
            }
        }
        private AJournalDataModel GetByDataProducer(ADataProducerInfo pDataProducer)
        {
            if (pDataProducer == null)
            {
                return null;
            }
            return GetBySerial(pDataProducer.Serial);
        }
        
    }
}
