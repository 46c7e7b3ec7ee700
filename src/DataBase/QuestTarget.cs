/*
 * Loads quest target rows into a static list served by list position. Targets link to quests only
 * through the QuestSid column. The class offers no lookup by quest, so finding a quest's targets
 * means scanning 0..Count-1 with get.
 */
using System.Collections.Generic;
namespace DataBase
{
	/// <summary>
	/// 数据表:任务目标数据: the count of TargetType (GAME, WIN, GOLD, KILL, SCORE) a role must reach for quest
	/// QuestSid.
	/// </summary>
	public class QuestTarget : DBBase
	{
		protected static List<QuestTarget> s_table;
		protected static short s_dataCount = 0;
		public static int Count { get { return s_dataCount; } }

		private static QuestTarget _instance = null;
		public static QuestTarget get(int index)
		{
			return s_table[index];
		}

		public static QuestTarget getInstance()
		{
			if (_instance == null)
			{
				_instance = new QuestTarget();
			}
			return _instance;
		}

		public void initData()
		{
			s_dataCount = readShort();
			s_table = new List<QuestTarget>(s_dataCount);
			for (int i = 0; i < s_dataCount; i++)
			{
				QuestTarget theBase = new QuestTarget();
				theBase.s_reader = _instance.s_reader;
				theBase.readConfig();
				s_table.Add(theBase);
			}
			closeFile();
		}

		private void readConfig()
		{
			this.m_sid = readInt();
			this.m_questSid = readInt();
			// Kept as the raw string from the file, with no parsing here, so any comparison
			// against target names must match the spelling exactly.
			this.m_targetType = readString();
			this.m_targetValue = readInt();
		}

		protected int m_sid = new int();
		public int Sid { get { return m_sid; } }

		protected int m_questSid = new int();
		public int QuestSid { get { return m_questSid; } }

		protected string m_targetType = string.Empty;
		public string TargetType { get { return m_targetType; } }

		protected int m_targetValue = new int();
		public int TargetValue { get { return m_targetValue; } }
	}
}
