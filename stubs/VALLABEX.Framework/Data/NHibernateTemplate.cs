// Working replacement for the maker's VALLABEX.Framework, which is not to be had: only the members this project calls.
using NHibernate;
using NHibernate.Cfg;

namespace VALLABEX.Framework.Data
{
	public static class NHibernateTemplate
	{
		private static ISessionFactory sessionFactory;
		private static ISession session;

		public static ISession CurrentSession
		{
			get
			{
				if (sessionFactory == null)
				{
					sessionFactory = new Configuration().Configure().BuildSessionFactory();
				}
				if (session == null)
				{
					session = sessionFactory.OpenSession();
				}
				return session;
			}
		}

		public static void CloseSession()
		{
			if (session != null)
			{
				session.Close();
				session = null;
			}
		}
	}
}
