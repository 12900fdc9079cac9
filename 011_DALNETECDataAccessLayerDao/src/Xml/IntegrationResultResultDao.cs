/*
 * Writes integration results as XML files named integrationResult.xml into each result's
 * IntegrationPath, either one at a time or for a whole list.
 */
using System;
using System.Collections.Generic;
using MiriRex.DTO.Dataloader.Integration;
using DALNETEC_DataAccessLayer.Dao.Abstract;
using DALNETEC_DataAccessLayer.Dao.Interface;

namespace DALNETEC_DataAccessLayer.Dao.Xml
{
    public class IntegrationResultResultDao : AXmlDao<IntegrationResult>, IIntegrationResultDao
    {
		/// <summary>
		/// Saves the given IntegrationResult into an IntegrationResult.xml located in the IntegrationResults InputPath specified in the Object.
		/// </summary>
		/// <param name="pObject"></param>
		/// <returns></returns>
		public IntegrationResult Create(IntegrationResult pObject)
		{
			if (pObject == null)
			{
				throw new ArgumentNullException();
			}

			if (String.IsNullOrEmpty(pObject.IntegrationPath))
			{
				throw new ArgumentException("pObject.IntegrationPath");
			}

			// Results sharing the same IntegrationPath write to the same file name.
			this.Serialize(pObject, pObject.IntegrationPath, "integrationResult.xml");

			return pObject;
		}

		/// <summary>
		/// A null list gives an empty list. An invalid item throws and stops the loop, and items
		/// already written stay on disk.
		/// </summary>
		public List<IntegrationResult> Create(List<IntegrationResult> pObjects)
		{
			List<IntegrationResult> result = new List<IntegrationResult>();
			if (pObjects != null)
			{
				foreach (IntegrationResult value in pObjects)
				{
					result.Add(this.Create(value));
				}
			}

			return result;
		}
	}
}
