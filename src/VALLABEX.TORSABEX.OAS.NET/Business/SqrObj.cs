/*
 * A record loaded by UpdateSqr. UpdatePrefix may link a Prefiks to one, as prefix 103 links to
 * code 5, or leave the link null.
 */
using System;

namespace VALLABEX.TORSABEX.OAS.Business
{
	[Serializable]
	public class SqrObj
	{
		public long Id { get; set; }
		public long SqrobjCode { get; set; }
		public string SqrobjSname { get; set; }
		public string SqrobjPrintName { get; set; }
		public DateTime? SqrobjActivateDate { get; set; }
		public DateTime? SqrobjDeactivateDate { get; set; }
		public string SqrobjStatus { get; set; }
	}
}
