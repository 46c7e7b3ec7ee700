/*
 * Loads the cup table into a static list served by list position through get. getInstance supplies
 * a loader with its reader set, and initData then reads the count. For each cup it reads the sid,
 * level, name, icon, exp need and price from that reader, and finally closes the reader.
 */
using System.Collections.Generic;
namespace DataBase
{
	/// <summary>
	/// 数据表:奖杯数据: row i has sid i, row 0 stands for no cup; Price is in diamonds, NeedExp leads to the
	/// next level.
	/// </summary>
	public class Cup : DBBase
	{
		protected static List<Cup> s_table;
		protected static short s_dataCount = 0;
		public static int Count { get { return s_dataCount; } }

		private static Cup _instance = null;
		/// <summary>
		/// Takes a list position, not a sid, and matches a sid only while the row-i-has-sid-i
		/// layout holds. A position outside 0..Count-1 throws ArgumentOutOfRangeException.
		/// </summary>
		public static Cup get(int index)
		{
			return s_table[index];
		}

		public static Cup getInstance()
		{
			if (_instance == null)
			{
				_instance = new Cup();
			}
			return _instance;
		}

		public void initData()
		{
			s_dataCount = readShort();
			s_table = new List<Cup>(s_dataCount);
			for (int i = 0; i < s_dataCount; i++)
			{
				Cup theBase = new Cup();
				theBase.s_reader = _instance.s_reader;
				theBase.readConfig();
				s_table.Add(theBase);
			}
			closeFile();
		}

		private void readConfig()
		{
			this.m_sid = readInt();
			this.m_cupLevel = readInt();
			this.m_name = readString();
			this.m_cupIcon = readString();
			this.m_needExp = readInt();
			this.m_price = readInt();
		}

		protected int m_sid = new int();
		public int Sid { get { return m_sid; } }

		protected int m_cupLevel = new int();
		public int CupLevel { get { return m_cupLevel; } }

		protected string m_name = string.Empty;
		public string Name { get { return m_name; } }

		protected string m_cupIcon = string.Empty;
		public string CupIcon { get { return m_cupIcon; } }

		protected int m_needExp = new int();
		public int NeedExp { get { return m_needExp; } }

		protected int m_price = new int();
		public int Price { get { return m_price; } }
	}
}
