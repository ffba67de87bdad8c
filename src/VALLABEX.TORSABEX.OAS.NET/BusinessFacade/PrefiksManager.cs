/*
 * Searches active Prefiks rows, those with PrfStatus "A", whose PrfName contains the given text
 * anywhere. A null or empty match returns null, as does a failed query after it is logged, and the
 * shared session is closed on every path.
 */
using System;
using System.Collections.Generic;
using VALLABEX.Framework.Data;
using VALLABEX.Framework.Util;
using VALLABEX.TORSABEX.OAS.Business;
using log4net;
using NHibernate.Criterion;
using NHibernate.Dialect;
using NHibernate.Mapping;


namespace VALLABEX.TORSABEX.OAS.BusinessFacade
{
	[Serializable]
	public class PrefiksManager : AbstractNHibernateServiceManager<Prefiks>
	{
		private static readonly ILog logger = LogManager.GetLogger(typeof(PrefiksManager));

		private readonly static PrefiksManager instance = new PrefiksManager();

		public static PrefiksManager Instance
		{
			get { return instance; }
		}

		public IList<Prefiks> GetPrefiksListByLikeName(String match)
		{
			try
			{
				if (!String.IsNullOrEmpty(match))
				{
					// The dialect decides between two case-sensitive passes merged together and a
					// single case-insensitive query.
					if (NHibernateTemplate.CurrentSession.GetSessionImplementation().Factory.Dialect is SQLiteDialect)
					{
						IList<Prefiks> firstResultList = NHibernateTemplate.CurrentSession.CreateCriteria<Prefiks>()
						.Add(Restrictions.Like("PrfName", match,
										   MatchMode.Anywhere))
						.Add(Restrictions.Eq("PrfStatus", "A"))
						.List<Prefiks>();


						// The second pass repeats the search with the first character upper-cased.
						// For example, "main" becomes "Main", so a name stored with a capital is
						// found even when the user typed it in lower case.
						String match2 = StringUtil.FirstCharToUpper(match);
						IList<Prefiks> secondResultList = NHibernateTemplate.CurrentSession.CreateCriteria<Prefiks>()
										.Add(Restrictions.Like("PrfName", match2,
														   MatchMode.Anywhere))
									  .Add(Restrictions.Eq("PrfStatus", "A"))
									  .List<Prefiks>();

						// The merge is left to CollectionUtil.Join, which also decides what
						// happens to rows that both passes found.
						return CollectionUtil.Join(firstResultList, secondResultList);
					}
					else
					{
						// Other dialects need only one query, because IgnoreCase makes the LIKE
						// comparison ignore letter case.
						return NHibernateTemplate.CurrentSession.CreateCriteria<Prefiks>()
						.Add(Restrictions.Like("PrfName", match,
										   MatchMode.Anywhere).IgnoreCase())
						.Add(Restrictions.Eq("PrfStatus", "A"))
						.List<Prefiks>();
					}
				}
			}
			catch (Exception e)
			{
				logger.Error(e);
			}
			finally
			{
				NHibernateTemplate.CloseSession();
			}
			return null;
		}
	}
}
