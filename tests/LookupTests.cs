/*
 * Checks the two lookups after a full import, including the null each returns for empty input.
 */
using System.Collections.Generic;
using System.Linq;
using VALLABEX.TORSABEX.OAS.Business;
using VALLABEX.TORSABEX.OAS.BusinessFacade;
using Xunit;

namespace VALLABEX.TORSABEX.OAS.Tests
{
	public class LookupTests
	{
		[Fact]
		public void GetPrefiksListByLikeNameFindsActivePrefixesInAnyCase()
		{
			Db.ImportPrefixes().UpdateAdress();

			// Mixed case still finds prefix 101, so the name match ignores case. An empty name
			// gives null, not an empty list.
			Assert.Equal(new long[] { 101 }, PrefiksManager.Instance.GetPrefiksListByLikeName("нЕВСК").Select(p => p.PrfCode));
			Assert.Null(PrefiksManager.Instance.GetPrefiksListByLikeName(""));
		}

		[Fact]
		public void GetAddressByPrefiksReturnsTheAddressesOfThePrefix()
		{
			Db.ImportPrefixes().UpdateAdress();
			Prefiks nevsky = Db.List<Prefiks>().Single(p => p.PrfCode == 101);

			IList<Address> addresses = AddressManager.Instance.GetAddressByPrefiks(nevsky);

			// OrderBy is there because the order of the returned addresses is not asserted. A null
			// prefix likewise gives null.
			Assert.Equal(new long[] { 1001, 1002 }, addresses.Select(a => a.AddrCode).OrderBy(c => c));
			Assert.Null(AddressManager.Instance.GetAddressByPrefiks(null));
		}
	}
}
