/*
 * Upserts one entity by a code property. It finds every stored T whose named property equals the
 * code through the shared NHibernate session, and each match takes all public properties of the
 * source except Id before the list is saved. If nothing matches, the source object itself is
 * saved. Each T has one shared instance.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using VALLABEX.Framework.Data;
using VALLABEX.Framework.Util;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;

namespace VALLABEX.TORSABEX.OAS.BusinessFacade
{
	public class UpdateOasObjectByTorsabexCodeProvider<T> where T: class
	{
		private static readonly UpdateOasObjectByTorsabexCodeProvider<T> instance = new UpdateOasObjectByTorsabexCodeProvider<T>();

		private UpdateOasObjectByTorsabexCodeProvider()
		{
		}

		public static UpdateOasObjectByTorsabexCodeProvider<T> Instance
		{
			get { return instance; }
		}

		public void SaveOrUpdateByCode(long code, T sourceObject, string codePropertyName)
		{
			IList<T> list = FindAllByPropertyValue(codePropertyName, code);
			if (list != null && list.Count > 0)
			{
				foreach (T tobj in list)
				{
					if (tobj != null)
					{
						SetPropertiesWithoutID(sourceObject, tobj);
						// The whole list is saved once for each non-null match, so 2 matches mean
						// the list is saved twice.
						new AbstractNHibernateServiceManager<T>().SaveOrUpdate(list);
					}
				}
			}
			else
			{
				new AbstractNHibernateServiceManager<T>().SaveOrUpdate(sourceObject);
			}
		}

		/// <summary>
		/// Copies every public property of T by reflection, including references to other entities.
		/// Only a property named exactly "Id" is skipped, so the target keeps its own identity.
		/// </summary>
		private static void SetPropertiesWithoutID(T fromRecord, T toRecord)
		{
			foreach (PropertyInfo pInfo in typeof(T).GetProperties())
			{
				if (!pInfo.Name.Equals("Id"))
				{
					pInfo.SetValue(toRecord, pInfo.GetValue(fromRecord, null), null);
				}
			}
		}

		private IList<T> FindAllByPropertyValue(string propertyName, object value)
		{
			return NHibernateTemplate.CurrentSession.CreateCriteria<T>()
				.Add(Restrictions.Eq(propertyName, value)).List<T>();
		}
	}
}
