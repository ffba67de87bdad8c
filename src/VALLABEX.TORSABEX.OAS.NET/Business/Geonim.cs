/*
 * One street-name record loaded by UpdateGeonim. In the tests GeoinimSnameSt holds the bare name,
 * such as Невский, and GeonimSname holds пр.
 */
using System;

namespace VALLABEX.TORSABEX.OAS.Business
{
	[Serializable]
	public class Geonim
	{
		public long Id { get; set; }
		public long GeonimCode { get; set; }
		public string GeoinimSnameSt { get; set; }
		public string GeonimPrintName { get; set; }
		public DateTime? GeonimDateA { get; set; }
		public DateTime? GeonimDateH { get; set; }
		public string GeonimStatus { get; set; }
		public string GeonimSname { get; set; }
	}
}
