/*
 * Loads the quest table into a static list served by list position. initData takes the row count,
 * then reads each row from the shared reader. Every row ends with a variable-length list of award
 * sids.
 */
using System.Collections.Generic;
namespace DataBase
{
	/// <summary>
	/// 数据表:任务数据; AwardSid lists AwardCfg sids.
	/// </summary>
	public class Quest : DBBase
	{
		protected static List<Quest> s_table;
		protected static short s_dataCount = 0;
		public static int Count { get { return s_dataCount; } }

		private static Quest _instance = null;
		public static Quest get(int index)
		{
			return s_table[index];
		}

		public static Quest getInstance()
		{
			if (_instance == null)
			{
				_instance = new Quest();
			}
			return _instance;
		}

		public void initData()
		{
			s_dataCount = readShort();
			s_table = new List<Quest>(s_dataCount);
			for (int i = 0; i < s_dataCount; i++)
			{
				Quest theBase = new Quest();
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
			this.m_questDsc = readString();
			// readIntArray reads its own short length first. A quest with no awards is stored as
			// an empty array, and a negative length throws OverflowException when the array is
			// allocated.
			this.m_awardSid = readIntArray();
		}

		protected int m_sid = new int();
		public int Sid { get { return m_sid; } }

		protected string m_name = string.Empty;
		public string Name { get { return m_name; } }

		protected string m_questDsc = string.Empty;
		public string QuestDsc { get { return m_questDsc; } }

		/// <summary>
		/// Starts as an empty array rather than null, so AwardSid is never null, even on a row that
		/// was not read.
		/// </summary>
		protected int[] m_awardSid = new int[0];
		public int[] AwardSid { get { return m_awardSid; } }
	}
}
