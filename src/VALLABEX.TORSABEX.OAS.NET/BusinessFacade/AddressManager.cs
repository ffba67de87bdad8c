/*
 * Looks up Address rows through the shared NHibernate session by the Id of their Prefiks, with one
 * static shared instance. A null prefiks returns null, and so does a failed query after the
 * exception is logged.
 */
using System;
using System.Collections.Generic;
using VALLABEX.Framework.Data;
using VALLABEX.Framework.Util;
using VALLABEX.TORSABEX.OAS.Business;
using log4net;
using NHibernate.Criterion;

namespace VALLABEX.TORSABEX.OAS.BusinessFacade
{
	[Serializable]
	public class AddressManager : AbstractNHibernateServiceManager<Address>
	{
		private static readonly ILog logger = LogManager.GetLogger(typeof(AddressManager));
		protected static AddressManager instance = new AddressManager();
		public static AddressManager Instance { get { return instance; } }

		public IList<Address> GetAddressByPrefiks(Prefiks prefiks)
		{
			try
			{
				return prefiks == null ? null : NHibernateTemplate.CurrentSession.CreateCriteria<Address>()
					.Add(Restrictions.Eq("Prefiks.Id", prefiks.Id))
					.List<Address>();
			}
			catch (Exception e)
			{
				logger.Error(e);
			}
			finally
			{
				// Runs after either return, so the session is closed whether the query succeeds,
				// fails or is skipped.
				NHibernateTemplate.CloseSession();
			}
			return null;
		}
	}
}
