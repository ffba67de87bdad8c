using System.Collections.Generic;
using System.Linq;
using VALLABEX.TORSABEX.OAS.Business;
using VALLABEX.TORSABEX.OAS.BusinessFacade;
using Xunit;

namespace VALLABEX.TORSABEX.OAS.Tests
{
	public class LookupTests
	{
		private static void ImportAll()
		{
			UpdateOasManager manager = Db.Clear();
			manager.UpdateTouwn();
			manager.UpdateSqr();
			manager.UpdateToponim();
			manager.UpdateGeonim();
			manager.UpdatePrefix();
			manager.UpdateAdress();
		}

		[Fact]
		public void GetPrefiksListByLikeNameFindsActivePrefixesInAnyCase()
		{
			ImportAll();

			Assert.Equal(new long[] { 101 }, PrefiksManager.Instance.GetPrefiksListByLikeName("нЕВСК").Select(p => p.PrfCode));
			Assert.Null(PrefiksManager.Instance.GetPrefiksListByLikeName(""));
		}

		[Fact]
		public void GetAddressByPrefiksReturnsTheAddressesOfThePrefix()
		{
			ImportAll();
			Prefiks nevsky = Db.List<Prefiks>().Single(p => p.PrfCode == 101);

			IList<Address> addresses = AddressManager.Instance.GetAddressByPrefiks(nevsky);

			Assert.Equal(new long[] { 1001, 1002 }, addresses.Select(a => a.AddrCode).OrderBy(c => c));
			Assert.Null(AddressManager.Instance.GetAddressByPrefiks(null));
		}
	}
}
