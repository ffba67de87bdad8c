// Working replacement for the maker's VALLABEX.Framework, which is not to be had: only the members this project calls.
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text;

namespace VALLABEX.Framework.Data.Dbf
{
	public class Dbf2EntityLoader<T> where T : new()
	{
		private readonly List<KeyValuePair<string, string>> bindings = new List<KeyValuePair<string, string>>();

		public Encoding EncodingFrom { get; set; }

		public Encoding EncodingTo { get; set; }

		public bool MapEntityColumnsByIndex { get; set; }

		public void AddBinding(string columnName, string propertyName)
		{
			bindings.Add(new KeyValuePair<string, string>(columnName, propertyName));
		}

		public IList<T> CreateEntityList(DataTable table)
		{
			IList<T> list = new List<T>();
			foreach (DataRow row in table.Rows)
			{
				T entity = new T();
				for (int i = 0; i < bindings.Count; i++)
				{
					object value = MapEntityColumnsByIndex ? row[i] : row[bindings[i].Key];
					if (value is string && EncodingFrom != null && EncodingTo != null)
					{
						value = EncodingFrom.GetString(EncodingTo.GetBytes((string)value));
					}
					if (value != DBNull.Value)
					{
						PropertyInfo property = typeof(T).GetProperty(bindings[i].Value);
						property.SetValue(entity, Convert.ChangeType(value, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType), null);
					}
				}
				list.Add(entity);
			}
			return list;
		}
	}
}
