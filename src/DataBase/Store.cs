/*
 * Loads the store table into a static list served by list position. There is one row for each
 * offer, so the same PropId may appear in several rows with different ActiveTime and prices.
 * initData reads the count and each row through the shared reader, then closes it.
 */
using System.Collections.Generic;
namespace DataBase
{
	/// <summary>
	/// 数据表:商店数据, file store.bin: one row per prop and time option; PropType is the PropType name,
	/// ActiveTime -1 (permanent) or days.
	/// </summary>
	public class Store : DBBase
	{
		protected static List<Store> s_table;
		protected static short s_dataCount = 0;
		public static int Count { get { return s_dataCount; } }

		private static Store _instance = null;
		public static Store get(int index)
		{
			// A position must lie in 0..Count-1, and there is no lookup by sid or PropId. Finding
			// every offer for a prop means scanning all rows.
			return s_table[index];
		}

		public static Store getInstance()
		{
			if (_instance == null)
			{
				_instance = new Store();
			}
			return _instance;
		}

		public void initData()
		{
			s_dataCount = readShort();
			s_table = new List<Store>(s_dataCount);
			for (int i = 0; i < s_dataCount; i++)
			{
				Store theBase = new Store();
				theBase.s_reader = _instance.s_reader;
				theBase.readConfig();
				s_table.Add(theBase);
			}
			closeFile();
		}

		private void readConfig()
		{
			this.m_sid = readInt();
			this.m_propId = readInt();
			this.m_propType = readString();
			// A value of -1 means permanent, so it has to be checked before any use as a day
			// count; for example, adding -1 days would move a date back.
			this.m_activeTime = readInt();
			this.m_priceGold = readInt();
			this.m_priceDiamond = readInt();
		}

		protected int m_sid = new int();
		public int Sid { get { return m_sid; } }

		protected int m_propId = new int();
		public int PropId { get { return m_propId; } }

		protected string m_propType = string.Empty;
		public string PropType { get { return m_propType; } }

		protected int m_activeTime = new int();
		public int ActiveTime { get { return m_activeTime; } }

		protected int m_priceGold = new int();
		public int PriceGold { get { return m_priceGold; } }

		protected int m_priceDiamond = new int();
		public int PriceDiamond { get { return m_priceDiamond; } }
	}
}
