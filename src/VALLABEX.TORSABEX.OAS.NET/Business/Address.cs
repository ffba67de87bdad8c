/*
 * One address row from the TORSABEX import. UpdateAdress fills it from a dBase file, and
 * AddressManager.GetAddressByPrefiks returns the rows of one Prefiks.
 */
using System;

namespace VALLABEX.TORSABEX.OAS.Business
{
	[Serializable]
	public class Address
	{
		public long Id { get; set; }
		public long AddrCode { get; set; }
		public string AddrCadastrNmb { get; set; }
		public string AddrPrint { get; set; }
		public string AddrWholeNmb { get; set; }
		public string AddrBuild { get; set; }
		public string AddrLetter { get; set; }
		public string AddrShortName { get; set; }
		public string AddrName { get; set; }
		public int? AddrFloor { get; set; }
		public DateTime? ADDR_DATE_SYNCH_ { get; set; }
		/// <summary>
		/// Holds the prefix code as a plain number beside the Prefiks reference below. It is 103
		/// for the school address in the tests.
		/// </summary>
		public long PRF_CODE_TORSABEX_ { get; set; }
		public string AddrFsInd { get; set; }
		public string AddrTypeName { get; set; }
		public long? ADDR_ID_ID_ { get; set; }
		public long? AddrKvartalCode { get; set; }
		public string AddNmb { get; set; }
		public string AddrKvartal { get; set; }
		public Prefiks Prefiks { get; set; }
	}
}
