/*
 * A toponym loaded by UpdateToponim. A second import updates the row with the same code in place,
 * and a blank deactivation date stays null.
 */
using System;

namespace VALLABEX.TORSABEX.OAS.Business
{
	[Serializable]
	public class Toponim
	{
		public long Id { get; set; }
		public long TpnmCode { get; set; }
		public string TpnmName { get; set; }
		public string TpnmPrintName { get; set; }
		public DateTime? TpnmActivateDate { get; set; }
		public DateTime? TpnmDeactivateDate { get; set; }
		public string TpmnStatus { get; set; }
	}
}
