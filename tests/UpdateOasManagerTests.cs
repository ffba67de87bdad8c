/*
 * Runs each import alone on a cleared database and checks what it stored. It then checks a
 * re-import and the generic save in VillageTownManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALLABEX.TORSABEX.OAS.Business;
using VALLABEX.TORSABEX.OAS.BusinessFacade;
using Xunit;

namespace VALLABEX.TORSABEX.OAS.Tests
{
	public class UpdateOasManagerTests
	{
		[Fact]
		public void UpdateGeonimSkipsDeletedRecords()
		{
			Db.Clear().UpdateGeonim();

			IList<Geonim> geonims = Db.List<Geonim>();
			// Code 0 is still here after UpdateGeonim. It is gone only once UpdatePrefix runs, as
			// the prefix test shows.
			Assert.Equal(new long[] { 0, 11, 12 }, geonims.Select(g => g.GeonimCode).OrderBy(c => c));
			Geonim nevsky = geonims.Single(g => g.GeonimCode == 11);
			Assert.Equal("Невский", nevsky.GeoinimSnameSt);
			Assert.Equal("пр.", nevsky.GeonimSname);
			Assert.Equal(new DateTime(2010, 1, 1), nevsky.GeonimDateA);
		}

		[Fact]
		public void UpdateToponimReportsEachRowAndReadsBlankDatesAsNull()
		{
			Db.Clear();
			List<string> calls = new List<string>();
			// For three rows the callback fires four times, with positions 0 to 3. Each call
			// carries the table name and the row count.
			UpdateOasManager.GetInstance(Db.DataDir,
				(name, count, position) => calls.Add(name + " " + count + " " + position)).UpdateToponim();

			Assert.Equal(new[] { "Топоним 3 0", "Топоним 3 1", "Топоним 3 2", "Топоним 3 3" }, calls);
			IList<Toponim> toponims = Db.List<Toponim>();
			Assert.Equal(3, toponims.Count);
			Toponim rzhevka = toponims.Single(t => t.TpnmCode == 8);
			Assert.Equal("H", rzhevka.TpmnStatus);
			Assert.Equal(new DateTime(2020, 1, 1), rzhevka.TpnmDeactivateDate);
			// Toponym 7 has a blank deactivation date and reads back as null, not as a default
			// date.
			Assert.Null(toponims.Single(t => t.TpnmCode == 7).TpnmDeactivateDate);
		}

		[Fact]
		public void UpdateSqr()
		{
			Db.Clear().UpdateSqr();

			Assert.Equal("Сосновка", Db.List<SqrObj>().Single(s => s.SqrobjCode == 5).SqrobjSname);
		}

		[Fact]
		public void UpdateTouwn()
		{
			Db.Clear().UpdateTouwn();

			Assert.Equal("Колпино", Db.List<VillageTown>().Single(v => v.VtCode == 2).VtName);
		}

		[Fact]
		public void UpdatePrefixDeletesCodeZeroAndLinksEachPrefix()
		{
			// UpdatePrefix removes the code 0 toponym and geonym and links each prefix. Prefix 101
			// has a town and a geonym but no square object or toponym, so those two stay null.
			Db.ImportPrefixes();

			Assert.DoesNotContain(Db.List<Toponim>(), t => t.TpnmCode == 0);
			Assert.DoesNotContain(Db.List<Geonim>(), g => g.GeonimCode == 0);
			IList<Prefiks> prefixes = Db.List<Prefiks>();
			Prefiks nevsky = prefixes.Single(p => p.PrfCode == 101);
			Assert.Equal(1, nevsky.VillageTown.VtCode);
			Assert.Equal(11, nevsky.Geonim.GeonimCode);
			Assert.Null(nevsky.SqrObj);
			Assert.Null(nevsky.Toponim);
			Prefiks shpalernaya = prefixes.Single(p => p.PrfCode == 103);
			Assert.Equal(5, shpalernaya.SqrObj.SqrobjCode);
			Assert.Equal(7, shpalernaya.Toponim.TpnmCode);
			Assert.Equal(12, shpalernaya.Geonim.GeonimCode);
		}

		[Fact]
		public void UpdateAdressReadsCodePage866ByPosition()
		{
			// No prefixes are imported here, yet all three addresses are stored. The prefix code
			// stays a plain number in PRF_CODE_TORSABEX_.
			Db.Clear().UpdateAdress();

			IList<Address> addresses = Db.List<Address>();
			Assert.Equal(3, addresses.Count);
			Address school = addresses.Single(a => a.AddrCode == 1003);
			Assert.Equal("Шпалерная ул., д. 2", school.AddrPrint);
			Assert.Equal("Школа №1", school.AddrName);
			Assert.Equal(3, school.AddrFloor);
			Assert.Equal(103, school.PRF_CODE_TORSABEX_);
			Assert.Equal(503, school.ADDR_ID_ID_);
			Assert.Equal("Квартал 14", school.AddrKvartal);
		}

		[Fact]
		public void SecondImportUpdatesRowsInPlace()
		{
			UpdateOasManager manager = Db.Clear();
			manager.UpdateToponim();
			long id = Db.List<Toponim>().Single(t => t.TpnmCode == 7).Id;
			// Raw SQL changes the name outside NHibernate, so the second import must overwrite it.
			// The unchanged Id and a count of three show the row was updated, not duplicated.
			Db.Execute("update Classif.toponim set TpnmName = 'Старое' where tpnm_code = 7");

			manager.UpdateToponim();

			IList<Toponim> toponims = Db.List<Toponim>();
			Assert.Equal(3, toponims.Count);
			Toponim kupchino = toponims.Single(t => t.TpnmCode == 7);
			Assert.Equal(id, kupchino.Id);
			Assert.Equal("Купчино", kupchino.TpnmName);
		}

		[Fact]
		public void ManagerSavesAnObjectThenUpdatesItInAList()
		{
			Db.Clear();
			VillageTown town = new VillageTown { VtCode = 9, VtName = "Пушкин" };
			// The first save gives town an Id. The list save then updates that same row, so Single
			// finds one row holding the new name.
			VillageTownManager.Instance.SaveOrUpdate(town);
			town.VtName = "Царское Село";
			VillageTownManager.Instance.SaveOrUpdate(new List<VillageTown> { town });

			VillageTown stored = Db.List<VillageTown>().Single();
			Assert.Equal(town.Id, stored.Id);
			Assert.Equal("Царское Село", stored.VtName);
		}
	}
}
