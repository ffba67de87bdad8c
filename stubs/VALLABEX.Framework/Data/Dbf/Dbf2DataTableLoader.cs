// Working replacement for the maker's VALLABEX.Framework, which is not to be had: only the members this project calls.
// A dBase file reader: no served package reads dBase files.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace VALLABEX.Framework.Data.Dbf
{
	public class Dbf2DataTableLoader
	{
		static Dbf2DataTableLoader()
		{
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		}

		public DataTable Convert(string dir, string file)
		{
			Encoding encoding = Encoding.GetEncoding(1251);
			byte[] data = File.ReadAllBytes(file);
			int count = BitConverter.ToInt32(data, 4);
			int headerLength = BitConverter.ToInt16(data, 8);
			int recordLength = BitConverter.ToInt16(data, 10);
			DataTable table = new DataTable();
			List<int> lengths = new List<int>();
			for (int pos = 32; data[pos] != 0x0D; pos += 32)
			{
				char type = (char)data[pos + 11];
				table.Columns.Add(encoding.GetString(data, pos, 11).Split('\0')[0],
					type == 'N' || type == 'F' ? typeof(decimal) : type == 'D' ? typeof(DateTime) : type == 'L' ? typeof(bool) : typeof(string));
				lengths.Add(data[pos + 16]);
			}
			for (int record = 0; record < count; record++)
			{
				int pos = headerLength + record * recordLength;
				if (data[pos++] == '*')
				{
					continue;
				}
				DataRow row = table.NewRow();
				for (int i = 0; i < lengths.Count; i++)
				{
					DataColumn column = table.Columns[i];
					string text = encoding.GetString(data, pos, lengths[i]);
					pos += lengths[i];
					if (column.DataType == typeof(string))
					{
						row[column] = text.TrimEnd();
					}
					else if ((text = text.Trim()).Length > 0 && text != "?")
					{
						row[column] = column.DataType == typeof(DateTime) ? (object)DateTime.ParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture)
							: column.DataType == typeof(bool) ? (object)("TtYy".IndexOf(text) >= 0)
							: decimal.Parse(text, CultureInfo.InvariantCulture);
					}
				}
				table.Rows.Add(row);
			}
			return table;
		}
	}
}
