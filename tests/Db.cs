/*
 * Test helper over the one static NHibernate session: it empties the Classif tables with raw SQL,
 * runs imports and lists stored entities. Parallel runs are off because every test shares those
 * tables and that session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using VALLABEX.Framework.Data;
using VALLABEX.TORSABEX.OAS.BusinessFacade;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VALLABEX.TORSABEX.OAS.Tests
{
	public static class Db
	{
		/// <summary>
		/// The test dBase files are read from a data folder under the test assembly's directory.
		/// </summary>
		public static readonly string DataDir = Path.Combine(AppContext.BaseDirectory, "data");

		public static UpdateOasManager Clear()
		{
			Execute("delete from Classif.address; delete from Classif.prefiks; delete from Classif.geonim;"
				+ " delete from Classif.toponim; delete from Classif.sqr_obj; delete from Classif.village_town");
			return UpdateOasManager.GetInstance(DataDir, null);
		}

		public static UpdateOasManager ImportPrefixes()
		{
			UpdateOasManager manager = Clear();
			manager.UpdateTouwn();
			manager.UpdateSqr();
			manager.UpdateToponim();
			manager.UpdateGeonim();
			manager.UpdatePrefix();
			return manager;
		}

		public static void Execute(string sql)
		{
			try
			{
				// Closing the session in finally makes the next CurrentSession call open a new
				// one, so later reads are not served from this session's cache.
				IDbCommand cmd = NHibernateTemplate.CurrentSession.Connection.CreateCommand();
				cmd.CommandText = sql;
				cmd.ExecuteNonQuery();
			}
			finally
			{
				NHibernateTemplate.CloseSession();
			}
		}

		public static IList<T> List<T>() where T : class
		{
			try
			{
				return NHibernateTemplate.CurrentSession.CreateCriteria<T>().List<T>();
			}
			finally
			{
				NHibernateTemplate.CloseSession();
			}
		}
	}
}
