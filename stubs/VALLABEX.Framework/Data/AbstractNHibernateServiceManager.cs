// Working replacement for the maker's VALLABEX.Framework, which is not to be had: only the members this project calls.
using System;
using System.Collections.Generic;
using NHibernate;

namespace VALLABEX.Framework.Data
{
	[Serializable]
	public class AbstractNHibernateServiceManager<T> where T : class
	{
		public void SaveOrUpdate(T obj)
		{
			SaveOrUpdate(new List<T> { obj });
		}

		public void SaveOrUpdate(IList<T> list)
		{
			try
			{
				ISession session = NHibernateTemplate.CurrentSession;
				using (ITransaction transaction = session.BeginTransaction())
				{
					foreach (T obj in list)
					{
						session.SaveOrUpdate(obj);
					}
					transaction.Commit();
				}
			}
			finally
			{
				NHibernateTemplate.CloseSession();
			}
		}
	}
}
