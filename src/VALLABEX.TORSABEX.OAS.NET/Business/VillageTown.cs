/*
 * A town record loaded by UpdateTouwn. Prefix 101 links town 1 through Prefiks.VillageTown, and
 * VillageTownManager saves single towns or lists of them.
 */
using System;

namespace VALLABEX.TORSABEX.OAS.Business
{
	[Serializable]
	public class VillageTown
	{
		public long Id { get; set; }
		public long VtCode { get; set; }
		public string VtName { get; set; }
		public string VtPrintName { get; set; }
		public string VtStatus { get; set; }
		public DateTime? VtActivateDate { get; set; }
		public DateTime? VtDeactivateDate { get; set; }
	}
}
