/*
 * Gives VillageTown entities the inherited generic NHibernate service operations and exposes one
 * shared static instance of this manager through Instance.
 */
using System;
using log4net;
using VALLABEX.Framework.Data;
using VALLABEX.TORSABEX.OAS.Business;

namespace VALLABEX.TORSABEX.OAS.BusinessFacade
{
	[Serializable]
	public class VillageTownManager : AbstractNHibernateServiceManager<VillageTown>
	{
		private static readonly ILog logger = LogManager.GetLogger(typeof(VillageTownManager));
		protected static VillageTownManager instance = new VillageTownManager();
		public static VillageTownManager Instance { get { return instance; } }
	}
}
