using System.Collections;
using LitJson;

namespace LitJsonExtension
{
	#region JsonData conversions

	public static class JsonDataExtension
	{
		/// <summary>
		/// The members of a JSON object, each value kept as JsonData.
		/// </summary>
		public static Hashtable ToHashtable(this JsonData data)
		{
			var table = new Hashtable();
			foreach (var key in data.Keys)
			{
				table[key] = data[key];
			}
			return table;
		}

		/// <summary>
		/// The items of a JSON array, each kept as JsonData.
		/// </summary>
		public static ArrayList ToArrayList(this JsonData data)
		{
			var list = new ArrayList();
			foreach (JsonData item in data)
			{
				list.Add(item);
			}
			return list;
		}

		public static bool ToBool(this JsonData data)
		{
			return (bool)data;
		}
	}

	#endregion
}
