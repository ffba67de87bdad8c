/*
 * Gives Toponim entities the inherited generic NHibernate service operations and exposes one
 * shared static instance of this manager through Instance.
 */
using System;
using log4net;
using VALLABEX.Framework.Data;
using VALLABEX.TORSABEX.OAS.Business;

namespace VALLABEX.TORSABEX.OAS.BusinessFacade
{
	[Serializable]
	public class ToponimManager : AbstractNHibernateServiceManager<Toponim>
	{
		private static readonly ILog logger = LogManager.GetLogger(typeof(ToponimManager));
		protected static ToponimManager instance = new ToponimManager();
		public static ToponimManager Instance { get { return instance; } }
	}
}
