/*
 * Loads the rank tier table into a static list, reachable by list position or by sid through a
 * linear scan. initData runs on the getInstance object. It reads the count, then each tier's sid,
 * score bounds, badge icon and display name from the shared reader, and closes the reader.
 */
using System.Collections.Generic;
namespace DataBase
{
	/// <summary>
	/// 数据表:段位数据: sids run on one by one, MaxScore -1 marks the top tier.
	/// </summary>
	public class Ranking : DBBase
	{
		protected static List<Ranking> s_table;
		protected static short s_dataCount = 0;
		public static int Count { get { return s_dataCount; } }

		private static Ranking _instance = null;
		public static Ranking get(int index)
		{
			return s_table[index];
		}

		/// <summary>
		/// Returns the first row with the sid, or null if none has it. The result screen popup
		/// shows a marker chosen from Sid%3 and treats MaxScore -1 as having no upper bound. For
		/// example, sid 4 gives 4%3 = 1 and shows marker "3".
		/// </summary>
		public static Ranking getBySid(int sid)
		{
			foreach (Ranking row in s_table)
			{
				if (row.Sid == sid)
				{
					return row;
				}
			}
			return null;
		}

		public static Ranking getInstance()
		{
			if (_instance == null)
			{
				_instance = new Ranking();
			}
			return _instance;
		}

		public void initData()
		{
			s_dataCount = readShort();
			s_table = new List<Ranking>(s_dataCount);
			for (int i = 0; i < s_dataCount; i++)
			{
				Ranking theBase = new Ranking();
				theBase.s_reader = _instance.s_reader;
				theBase.readConfig();
				s_table.Add(theBase);
			}
			closeFile();
		}

		private void readConfig()
		{
			this.m_sid = readInt();
			this.m_minScore = readInt();
			this.m_maxScore = readInt();
			this.m_badgeIcon = readString();
			this.m_display = readString();
		}

		protected int m_sid = new int();
		public int Sid { get { return m_sid; } }

		protected int m_minScore = new int();
		public int MinScore { get { return m_minScore; } }

		protected int m_maxScore = new int();
		public int MaxScore { get { return m_maxScore; } }

		protected string m_badgeIcon = string.Empty;
		public string BadgeIcon { get { return m_badgeIcon; } }

		protected string m_display = string.Empty;
		public string Display { get { return m_display; } }
	}
}
