/*
 * Builds the computer-player table from a binary stream and serves its rows by list position.
 * getInstance makes the shared loader. Once that loader's s_reader is set, initData reads the row
 * count, fills one AIConfig per record through that same reader and then closes it. Each row holds
 * a sid, a name and a country string, plus four ints kept as read, all exposed through read-only
 * properties.
 */
using System.Collections.Generic;
namespace DataBase
{
	/// <summary>
	/// 数据表:电脑玩家数据: the name, flag and worn prop sids of a computer player.
	/// </summary>
	public class AIConfig : DBBase
	{
		protected static List<AIConfig> s_table;
		protected static short s_dataCount = 0;
		public static int Count { get { return s_dataCount; } }

		private static AIConfig _instance = null;
		public static AIConfig get(int index)
		{
			return s_table[index];
		}

		public static AIConfig getInstance()
		{
			if (_instance == null)
			{
				_instance = new AIConfig();
			}
			return _instance;
		}

		public void initData()
		{
			// s_dataCount is a short, so the table holds at most 32767 rows. A negative count
			// makes the List capacity below throw before any row is read.
			s_dataCount = readShort();
			s_table = new List<AIConfig>(s_dataCount);
			for (int i = 0; i < s_dataCount; i++)
			{
				AIConfig theBase = new AIConfig();
				theBase.s_reader = _instance.s_reader;
				theBase.readConfig();
				s_table.Add(theBase);
			}
			closeFile();
		}

		private void readConfig()
		{
			this.m_sid = readInt();
			this.m_name = readString();
			this.m_country = readString();
			this.m_weapon = readInt();
			this.m_bag = readInt();
			this.m_lantern = readInt();
			this.m_roleModel = readInt();
		}

		protected int m_sid = new int();
		public int Sid { get { return m_sid; } }

		protected string m_name = string.Empty;
		public string Name { get { return m_name; } }

		protected string m_country = string.Empty;
		public string Country { get { return m_country; } }

		protected int m_weapon = new int();
		public int Weapon { get { return m_weapon; } }

		protected int m_bag = new int();
		public int Bag { get { return m_bag; } }

		protected int m_lantern = new int();
		public int Lantern { get { return m_lantern; } }

		protected int m_roleModel = new int();
		public int RoleModel { get { return m_roleModel; } }
	}
}
