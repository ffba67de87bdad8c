/*
 * A prefix loaded by UpdatePrefix, which links it to a VillageTown, SqrObj, Toponim and Geonim. A
 * link it lacks stays null: prefix 101 has only a town and a geonym. PrefiksManager searches these
 * by name.
 */
using System;

namespace VALLABEX.TORSABEX.OAS.Business
{
	[Serializable]
	public class Prefiks
	{
		public long Id { get; set; }
		public long PrfCode { get; set; }
		public string PrfName { get; set; }
		public string PrfPrintName { get; set; }
		public string PrfSnamePr { get; set; }
		public string PrfSnameSt { get; set; }
		public DateTime? PrfActivateDate { get; set; }
		public string PrfStatus { get; set; }
		public DateTime? PrfDeactivateDate { get; set; }
		public long? CODE_P_PK_ { get; set; }
		public long? CODE_S_PK_ { get; set; }
		public long? CODE_ST_PK_ { get; set; }
		public long? CODE_T_PK_ { get; set; }
		public VillageTown VillageTown { get; set; }
		public SqrObj SqrObj { get; set; }
		public Toponim Toponim { get; set; }
		public Geonim Geonim { get; set; }
	}
}
