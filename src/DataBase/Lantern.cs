/*
 * Loads the lantern table into a static list, reachable by list position or by sid. initData runs
 * on the getInstance object once its reader is set. It reads the row count, then reads sid, name,
 * icon, model and description for each row from the shared reader, and closes the stream.
 */
using System.Collections.Generic;
namespace DataBase
{
	/// <summary>
	/// 数据表:灯笼数据
	/// </summary>
	public class Lantern : DBBase
	{
		protected static List<Lantern> s_table;
		protected static short s_dataCount = 0;
		public static int Count { get { return s_dataCount; } }

		private static Lantern _instance = null;
		public static Lantern get(int index)
		{
			return s_table[index];
		}

		/// <summary>
		/// Does a linear scan over all rows, and the first sid match wins. Returns null when no row
		/// has the sid.
		/// </summary>
		public static Lantern getBySid(int sid)
		{
			foreach (Lantern row in s_table)
			{
				if (row.Sid == sid)
				{
					return row;
				}
			}
			return null;
		}

		public static Lantern getInstance()
		{
			if (_instance == null)
			{
				_instance = new Lantern();
			}
			return _instance;
		}

		public void initData()
		{
			s_dataCount = readShort();
			// Allocating with the file's count avoids regrowth as rows are added; a negative count
			// throws here.
			s_table = new List<Lantern>(s_dataCount);
			for (int i = 0; i < s_dataCount; i++)
			{
				Lantern theBase = new Lantern();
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
			this.m_propIcon = readString();
			this.m_propMod = readString();
			this.m_propDsc = readString();
		}

		protected int m_sid = new int();
		public int Sid { get { return m_sid; } }

		protected string m_name = string.Empty;
		public string Name { get { return m_name; } }

		protected string m_propIcon = string.Empty;
		public string PropIcon { get { return m_propIcon; } }

		protected string m_propMod = string.Empty;
		public string PropMod { get { return m_propMod; } }

		protected string m_propDsc = string.Empty;
		public string PropDsc { get { return m_propDsc; } }
	}
}
