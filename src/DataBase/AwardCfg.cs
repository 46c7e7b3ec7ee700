/*
 * Loads the award table into a static list indexed by position, using the same
 * getInstance-then-initData sequence as the other tables. Each row carries a sid, an award type
 * name, three int amounts, a prop sid and a time, all fixed once read.
 */
using System.Collections.Generic;
namespace DataBase
{
	/// <summary>
	/// 数据表:奖励数据, file Award.bin; AwardType is the AwardTypes name, Time is days for a prop.
	/// </summary>
	public class AwardCfg : DBBase
	{
		protected static List<AwardCfg> s_table;
		protected static short s_dataCount = 0;
		public static int Count { get { return s_dataCount; } }

		private static AwardCfg _instance = null;
		public static AwardCfg get(int index)
		{
			return s_table[index];
		}

		public static AwardCfg getInstance()
		{
			if (_instance == null)
			{
				_instance = new AwardCfg();
			}
			return _instance;
		}

		public void initData()
		{
			s_dataCount = readShort();
			s_table = new List<AwardCfg>(s_dataCount);
			for (int i = 0; i < s_dataCount; i++)
			{
				AwardCfg theBase = new AwardCfg();
				// Each row shares the singleton's reader, so initData must be called on the
				// getInstance object. On any other instance, _instance may be null, or the rows
				// may come from a different stream than the count did.
				theBase.s_reader = _instance.s_reader;
				theBase.readConfig();
				s_table.Add(theBase);
			}
			closeFile();
		}

		/// <summary>
		/// Columns are read strictly in file order. Swapping two reads shifts every later column of
		/// this row and of all following rows.
		/// </summary>
		private void readConfig()
		{
			this.m_sid = readInt();
			this.m_awardType = readString();
			this.m_gold = readInt();
			this.m_diamond = readInt();
			this.m_cupExp = readInt();
			this.m_propSid = readInt();
			this.m_time = readInt();
		}

		protected int m_sid = new int();
		public int Sid { get { return m_sid; } }

		protected string m_awardType = string.Empty;
		public string AwardType { get { return m_awardType; } }

		protected int m_gold = new int();
		public int Gold { get { return m_gold; } }

		protected int m_diamond = new int();
		public int Diamond { get { return m_diamond; } }

		protected int m_cupExp = new int();
		public int CupExp { get { return m_cupExp; } }

		protected int m_propSid = new int();
		public int PropSid { get { return m_propSid; } }

		protected int m_time = new int();
		public int Time { get { return m_time; } }
	}
}
