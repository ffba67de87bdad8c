/*
 * Runs the whole TORSABEX import against one directory, then does a name lookup. The four lookup
 * tables load before UpdatePrefix and addresses load last, the same order tests/Db uses.
 */
using System;
using VALLABEX.TORSABEX.OAS.Business;
using VALLABEX.TORSABEX.OAS.BusinessFacade;

namespace VALLABEX.TORSABEX.OAS.Example
{
	public class Program
	{
		// Imports the TORSABEX dBase files from args[0], then prints the prefixes whose name holds args[1], with their addresses.
		public static void Main(string[] args)
		{
			// The callback prints progress as name: position/count. The tests show it firing with
			// positions 0 through count.
			UpdateOasManager manager = UpdateOasManager.GetInstance(args[0],
				(name, count, position) => Console.WriteLine("{0}: {1}/{2}", name, position, count));
			manager.UpdateTouwn();
			manager.UpdateSqr();
			manager.UpdateToponim();
			manager.UpdateGeonim();
			manager.UpdatePrefix();
			manager.UpdateAdress();

			foreach (Prefiks prefiks in PrefiksManager.Instance.GetPrefiksListByLikeName(args[1]))
			{
				Console.WriteLine("{0} {1}", prefiks.PrfCode, prefiks.PrfPrintName);
				foreach (Address address in AddressManager.Instance.GetAddressByPrefiks(prefiks))
				{
					Console.WriteLine("\t{0} {1}", address.AddrCode, address.AddrPrint);
				}
			}
		}
	}
}
