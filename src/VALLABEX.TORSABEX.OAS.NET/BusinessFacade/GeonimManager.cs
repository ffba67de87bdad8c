/*
 * Gives Geonim entities the inherited generic NHibernate service operations and exposes one shared
 * static instance of this manager through Instance.
 */
using System;
using log4net;
using VALLABEX.Framework.Data;
using VALLABEX.TORSABEX.OAS.Business;

namespace VALLABEX.TORSABEX.OAS.BusinessFacade
{
	[Serializable]
	public class GeonimManager : AbstractNHibernateServiceManager<Geonim>
	{
		private static readonly ILog logger = LogManager.GetLogger(typeof(GeonimManager));
		protected static GeonimManager instance = new GeonimManager();
		public static GeonimManager Instance { get { return instance; } }
	}
}
