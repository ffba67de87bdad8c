/*
 * Imports the address classifier from dBase files in RootDir into the database. Each Update method
 * reads one .dbf file into a DataTable, binds named columns to entity properties, and saves or
 * updates every entity by its code through UpdateOasObjectByTorsabexCodeProvider, reporting
 * progress to an optional callback. UpdatePrefix and UpdateAdress then run PostUpdate, which
 * deletes code-0 toponim and geonim rows and fills foreign-key ids in Classif.prefiks and
 * Classif.address by raw SQL that matches stored codes. Those SQL lookups need village towns,
 * square objects, toponims and geonims loaded before prefixes, and prefixes loaded before
 * addresses.
 */
using System.Data;
using System.IO;
using System.Text;
using VALLABEX.Framework.Data;
using VALLABEX.Framework.Data.Dbf;
using VALLABEX.TORSABEX.OAS.Business;

namespace VALLABEX.TORSABEX.OAS.BusinessFacade
{
	/// <summary>
	/// Receives the display name of the object kind, the total row count of its table, and how many
	/// entities have been saved so far, which is 0 before the first.
	/// </summary>
	public delegate void OasObjectLoadingCallback(string oasObjectName, int count, int currentPos);
	public class UpdateOasManager
	{
		/// <summary>
		/// Stays null unless the two-argument GetInstance sets it. The one-argument overload leaves
		/// it untouched, so a callback set earlier keeps firing for later callers.
		/// </summary>
		private OasObjectLoadingCallback oasObjectLoadingCallback;

		private UpdateOasManager()
		{
		}

		private static readonly UpdateOasManager instance = new UpdateOasManager();

		public string RootDir { get; set; }

		/// <summary>
		/// Every call overwrites RootDir on the one shared instance, so all holders of the instance
		/// see the latest directory.
		/// </summary>
		public static UpdateOasManager GetInstance(string rootPath)
		{
			instance.RootDir = rootPath;
			return instance;
		}
		public static UpdateOasManager GetInstance(string rootPath, OasObjectLoadingCallback callback)
		{
			instance.RootDir = rootPath;
			instance.oasObjectLoadingCallback = callback;
			return instance;
		}
		/// <summary>
		/// Loads STR_SQR1.dbf and upserts each Geonim, matching on GeonimCode.
		/// </summary>
		public void UpdateGeonim()
		{
			DataTable table = new Dbf2DataTableLoader().Convert(RootDir, Path.Combine(RootDir, "STR_SQR1.dbf"));
			Dbf2EntityLoader<Geonim> loader = new Dbf2EntityLoader<Geonim>();
			loader.AddBinding("NAME_ST", "GeoinimSnameSt");
			loader.AddBinding("CODE_ST_PK", "GeonimCode");

			loader.AddBinding("PR_NM_ST", "GeonimPrintName");
			loader.AddBinding("A_DATE_ST", "GeonimDateA");
			loader.AddBinding("DA_DATE_ST", "GeonimDateH");
			loader.AddBinding("A_STATUS_S", "GeonimStatus");
			loader.AddBinding("SNAME_ST", "GeonimSname");

			// The callback is called once with 0 before the loop and once after each save. For
			// example, 3 entities report 0, 1, 2 and 3 out of the table's row count.
			int num = 1;
			int count = table.Rows.Count;
			this.OnOasObjectLoading("Геоним", count, 0);
			foreach (Geonim geonim in loader.CreateEntityList(table))
			{
				// Stored rows with the same GeonimCode take the loaded values; if there are none,
				// the loaded object is saved as a new row.
				UpdateOasObjectByTorsabexCodeProvider<Geonim>.Instance.SaveOrUpdateByCode(geonim.GeonimCode, geonim, "GeonimCode");
				this.OnOasObjectLoading("Геоним", count, num);
				num++;
			}
		}

		/// <summary>
		/// Uses the same flow as UpdateGeonim, reading Tpnm1.dbf and matching Toponim on TpnmCode.
		/// </summary>
		public void UpdateToponim()
		{
			DataTable table = new Dbf2DataTableLoader().Convert(RootDir, Path.Combine(RootDir, "Tpnm1.dbf"));
			Dbf2EntityLoader<Toponim> loader = new Dbf2EntityLoader<Toponim>();
			loader.AddBinding("CODE_T_PK", "TpnmCode");
			loader.AddBinding("NAME_T", "TpnmName");
			loader.AddBinding("PR_NM_T", "TpnmPrintName");
			loader.AddBinding("A_DATE_T", "TpnmActivateDate");
			loader.AddBinding("DA_DATE_T", "TpnmDeactivateDate");
			loader.AddBinding("A_STATUS_T", "TpmnStatus");

			int num = 1;
			int count = table.Rows.Count;
			this.OnOasObjectLoading("Топоним", count, 0);
			foreach (Toponim toponim in loader.CreateEntityList(table))
			{
				UpdateOasObjectByTorsabexCodeProvider<Toponim>.Instance.SaveOrUpdateByCode(toponim.TpnmCode, toponim, "TpnmCode");
				this.OnOasObjectLoading("Топоним", count, num);
				num++;
			}
		}

		/// <summary>
		/// Uses the same flow, reading SDVDST1.dbf and matching SqrObj on SqrobjCode.
		/// </summary>
		public void UpdateSqr()
		{
			DataTable table = new Dbf2DataTableLoader().Convert(RootDir, Path.Combine(RootDir, "SDVDST1.dbf"));
			Dbf2EntityLoader<SqrObj> loader = new Dbf2EntityLoader<SqrObj>();
			loader.AddBinding("NAME_S", "SqrobjSname");
			loader.AddBinding("CODE_S_PK", "SqrobjCode");

			loader.AddBinding("PR_NM_S", "SqrobjPrintName");
			loader.AddBinding("A_DATE_S", "SqrobjActivateDate");
			loader.AddBinding("DA_DATE_S", "SqrobjDeactivateDate");
			loader.AddBinding("A_STATUS_S", "SqrobjStatus");

			int num = 1;
			int count = table.Rows.Count;
			this.OnOasObjectLoading("Площ.объект", count, 0);
			foreach (SqrObj sqr in loader.CreateEntityList(table))
			{
				UpdateOasObjectByTorsabexCodeProvider<SqrObj>.Instance.SaveOrUpdateByCode(sqr.SqrobjCode, sqr, "SqrobjCode");
				this.OnOasObjectLoading("Площ.объект", count, num);
				num++;
			}
		}

		/// <summary>
		/// Uses the same flow, reading PSLK1.dbf and matching VillageTown on VtCode.
		/// </summary>
		public void UpdateTouwn()
		{
			DataTable table = new Dbf2DataTableLoader().Convert(RootDir, Path.Combine(RootDir, "PSLK1.dbf"));
			Dbf2EntityLoader<VillageTown> loader = new Dbf2EntityLoader<VillageTown>();

			loader.AddBinding("CODE_P_PK", "VtCode");
			loader.AddBinding("NAME_P", "VtName");
			loader.AddBinding("PR_NM_P", "VtPrintName");
			loader.AddBinding("A_STATUS_P", "VtStatus");
			loader.AddBinding("A_DATE_P", "VtActivateDate");
			loader.AddBinding("DA_DATE_P", "VtDeactivateDate");

			int num = 1;
			int count = table.Rows.Count;
			this.OnOasObjectLoading("Город-поселок", count, 0);
			foreach (VillageTown vtown in loader.CreateEntityList(table))
			{
				UpdateOasObjectByTorsabexCodeProvider<VillageTown>.Instance.SaveOrUpdateByCode(vtown.VtCode, vtown, "VtCode");
				this.OnOasObjectLoading("Город-поселок", count, num);
				num++;
			}
		}

		/// <summary>
		/// Loads PRFKS1.dbf into Prefiks, matching on PrfCode, then runs PostUpdate. Village towns,
		/// square objects, toponims and geonims must already be stored, or the prefix foreign keys
		/// resolve to null.
		/// </summary>
		public void UpdatePrefix()
		{
			DataTable table = new Dbf2DataTableLoader().Convert(RootDir, Path.Combine(RootDir, "PRFKS1.dbf"));
			Dbf2EntityLoader<Prefiks> loader = new Dbf2EntityLoader<Prefiks>();

			loader.AddBinding("Code_PR", "PrfCode");
			loader.AddBinding("NAME_PR", "PrfName");
			loader.AddBinding("PR_NM_PR", "PrfPrintName");
			loader.AddBinding("Sname_pr", "PrfSnamePr");
			loader.AddBinding("Sname_st", "PrfSnameSt");
			loader.AddBinding("A_date_pr", "PrfActivateDate");
			loader.AddBinding("A_status_p", "PrfStatus");
			loader.AddBinding("Da_date_pr", "PrfDeactivateDate");
			// These four bindings keep the raw codes of related objects on the prefix, and
			// UpdatePrefixFK later resolves them into vt_id, sqrobj_id, tpnm_id and geonim_id.
			loader.AddBinding("CODE_P_PK", "CODE_P_PK_");
			loader.AddBinding("CODE_S_PK", "CODE_S_PK_");
			loader.AddBinding("CODE_ST_PK", "CODE_ST_PK_");
			loader.AddBinding("CODE_T_PK", "CODE_T_PK_");

			int num = 1;
			int count = table.Rows.Count;
			this.OnOasObjectLoading("Префикс", count, 0);
			foreach (Prefiks prefix in loader.CreateEntityList(table))
			{
				UpdateOasObjectByTorsabexCodeProvider<Prefiks>.Instance.SaveOrUpdateByCode(prefix.PrfCode, prefix, "PrfCode");
				this.OnOasObjectLoading("Префикс", count, num);
				num++;
			}

			PostUpdate();
		}

		/// <summary>
		/// Loads Adres.dbf into Address, matching on AddrCode, and runs PostUpdate again. Prefixes
		/// must already be stored for address.prf_id to resolve.
		/// </summary>
		public void UpdateAdress()
		{
			DataTable table = new Dbf2DataTableLoader().Convert(RootDir, Path.Combine(RootDir, "Adres.dbf"));
			// This is the only loader that converts text from code page 866 to 1251 and sets
			// MapEntityColumnsByIndex.
			Dbf2EntityLoader<Address> loader = new Dbf2EntityLoader<Address> { EncodingFrom = Encoding.GetEncoding(866), EncodingTo = Encoding.GetEncoding(1251), MapEntityColumnsByIndex = true };
			loader.AddBinding("Номер", "AddrCadastrNmb");
			loader.AddBinding("Адрес", "AddrPrint");
			loader.AddBinding("Номер_дома", "AddrWholeNmb");
			loader.AddBinding("Корпус", "AddrBuild");
			loader.AddBinding("Литера", "AddrLetter");
			loader.AddBinding("Краткая_хар_ка", "AddrShortName");
			loader.AddBinding("Наименование", "AddrName");
			loader.AddBinding("Этажность", "AddrFloor");
			loader.AddBinding("Дата_синхр", "ADDR_DATE_SYNCH_");
			// The prefix code is kept on each address so that UpdatePrefixFK can set
			// address.prf_id from the prefiks row whose PrfCode matches.
			loader.AddBinding("Код_преф", "PRF_CODE_TORSABEX_");
			loader.AddBinding("Признак_ПО", "AddrFsInd");
			loader.AddBinding("Тип_здания", "AddrTypeName");
			loader.AddBinding("ID", "ADDR_ID_ID_");
			loader.AddBinding("Код_квартала", "AddrKvartalCode");
			loader.AddBinding("Номер_здания", "AddNmb");
			loader.AddBinding("Квартал", "AddrKvartal");
			loader.AddBinding("id_", "AddrCode");

			int num = 1;
			int count = table.Rows.Count;
			this.OnOasObjectLoading("Адрес", count, 0);
			foreach (Address address in loader.CreateEntityList(table))
			{
				UpdateOasObjectByTorsabexCodeProvider<Address>.Instance.SaveOrUpdateByCode(address.AddrCode, address, "AddrCode");
				this.OnOasObjectLoading("Адрес", count, num);
				num++;
			}

			PostUpdate();
		}

		/// <summary>
		/// Runs the two deletes first and the foreign-key pass last. Each step opens the current
		/// session and closes it when done.
		/// </summary>
		private void PostUpdate()
		{
			ToponimPostUpdate();
			GeonimPostUpdate();
			UpdatePrefixFK();
		}

		/// <summary>
		/// Each statement sets one id column from a correlated subquery on a code. The vt_id update
		/// touches every prefix, while the other three touch only rows whose code is above 0. For
		/// example, a prefix with CODE_S_PK 0 keeps its sqrobj_id, but one whose code_p_pk has no
		/// village_town match gets vt_id null.
		/// </summary>
		private void UpdatePrefixFK()
		{
			IDbCommand cmd = NHibernateTemplate.CurrentSession.Connection.CreateCommand();
			cmd.CommandText = "update Classif.prefiks set prefiks.vt_id = (select village_town.vt_id from Classif.village_town where village_town.vt_code = prefiks.code_p_pk)";
			cmd.ExecuteNonQuery();
			cmd.CommandText = "update Classif.prefiks set prefiks.sqrobj_id = (select sqr_obj.sqrobj_id from Classif.sqr_obj where sqr_obj.sqrobj_code = prefiks.CODE_S_PK and prefiks.CODE_S_PK is not null and prefiks.CODE_S_PK > 0 and sqr_obj.sqrobj_code>0) where prefiks.code_s_pk > 0";
			cmd.ExecuteNonQuery();
			cmd.CommandText = "update Classif.prefiks set prefiks.tpnm_id = (select toponim.tpnm_id from Classif.toponim where toponim.tpnm_code = prefiks.CODE_T_PK and prefiks.CODE_T_PK is not null and prefiks.CODE_T_PK > 0 and toponim.tpnm_code>0) where prefiks.CODE_T_PK > 0";
			cmd.ExecuteNonQuery();
			cmd.CommandText = "update Classif.prefiks set prefiks.geonim_id = (select geonim.geonim_id from Classif.geonim where geonim.geonim_code = prefiks.CODE_ST_PK and prefiks.CODE_ST_PK is not null and prefiks.CODE_ST_PK > 0 and geonim.geonim_code>0) where prefiks.CODE_ST_PK > 0";
			cmd.ExecuteNonQuery();
			// The address update comes after the prefix updates and uses the prefixes already
			// stored. An address whose prefix code matches no PrfCode gets prf_id null.
			cmd.CommandText = "update Classif.address set address.prf_id = (select prefiks.prf_id from Classif.prefiks where prefiks.PrfCode = address.PRF_CODE_TORSABEX_)";
			cmd.ExecuteNonQuery();
			NHibernateTemplate.CloseSession();
		}

		/// <summary>
		/// Deletes geonim rows with code 0 before UpdatePrefixFK runs.
		/// </summary>
		private void GeonimPostUpdate()
		{
			IDbCommand updateCmd = NHibernateTemplate.CurrentSession.Connection.CreateCommand();
			updateCmd.CommandText = "delete from Classif.geonim where geonim_code = 0";
			updateCmd.ExecuteNonQuery();
			NHibernateTemplate.CloseSession();
		}

		/// <summary>
		/// Deletes toponim rows with code 0 before GeonimPostUpdate and UpdatePrefixFK run.
		/// </summary>
		private void ToponimPostUpdate()
		{
			IDbCommand updateCmd = NHibernateTemplate.CurrentSession.Connection.CreateCommand();
			updateCmd.CommandText = "delete from Classif.toponim where tpnm_code = 0";
			updateCmd.ExecuteNonQuery();
			NHibernateTemplate.CloseSession();
		}

		/// <summary>
		/// Reports progress only when a callback has been set; otherwise it does nothing.
		/// </summary>
		private void OnOasObjectLoading(string oasObjectName, int count, int currentPosition)
		{
			if (oasObjectLoadingCallback != null)
			{
				oasObjectLoadingCallback(oasObjectName, count, currentPosition);
			}
		}
	}
}
