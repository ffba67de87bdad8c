/*
 * Gives SqrObj entities the inherited generic NHibernate service operations and exposes one shared
 * static instance of this manager through Instance.
 */
using System;
using log4net;
using VALLABEX.Framework.Data;
using VALLABEX.TORSABEX.OAS.Business;

namespace VALLABEX.TORSABEX.OAS.BusinessFacade
{
	[Serializable]
	public class SqrObjManager : AbstractNHibernateServiceManager<SqrObj>
	{
		private static readonly ILog logger = LogManager.GetLogger(typeof(SqrObjManager));
		protected static SqrObjManager instance = new SqrObjManager();
		public static SqrObjManager Instance { get { return instance; } }
	}
}
