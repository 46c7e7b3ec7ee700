/*
 * Holds a static table of weapon config rows read through DBBase's reader. getInstance creates the
 * singleton that owns the reader. initData reads a 16-bit row count, then each row's six fields in
 * a fixed order, and the static getters look rows up by position or by sid.
 */
using System.Collections.Generic;
using UnityEngine;
namespace DataBase
{
	/// <summary>
	/// 数据表:武器数据
	/// </summary>
	public class Weapon : DBBase
	{
		#region property配置属性
		/// <summary>
		/// Null until initData runs, so every getter throws before then.
		/// </summary>
		protected static List<Weapon> s_table;
		protected static short s_dataCount = 0;
		public static int Count
		{
			get
			{
				return s_dataCount;
			}
		}
		#endregion
		
		
		#region static获取(GetOrCreate)
		private static Weapon _instance = null;
		public static Weapon get(int index)
		{
			// No bounds check is done, so an index outside 0 to Count-1 throws.
			return s_table[index];
		}
		
		

		
		/// <summary>
		/// Scans the rows in order and returns the first with a matching sid, or null if none
		/// matches.
		/// </summary>
		public static Weapon getBySid(int sid)
		{
			foreach(Weapon weapon in s_table )
			{
				if(weapon.Sid == sid)
				{
					return weapon;
				}
			}
			return null;
		}
		

		
		public static int getSid(int index)
		{
			Weapon theBase = s_table[index];
			// The null check only covers null rows; new int() gives 0.
			return theBase != null ? theBase.m_sid : new int();
		}
		
		public static string getName(int index)
		{
			Weapon theBase = s_table[index];
			return theBase != null ? theBase.m_name : string.Empty;
		}
		
		public static int getPickRate(int index)
		{
			Weapon theBase = s_table[index];
			return theBase != null ? theBase.m_pickRate : new int();
		}
		
		public static string getPropIcon(int index)
		{
			Weapon theBase = s_table[index];
			return theBase != null ? theBase.m_propIcon : string.Empty;
		}
		
		public static string getPropMod(int index)
		{
			Weapon theBase = s_table[index];
			return theBase != null ? theBase.m_propMod : string.Empty;
		}
		
		public static string getPropDsc(int index)
		{
			Weapon theBase = s_table[index];
			return theBase != null ? theBase.m_propDsc : string.Empty;
		}
		
		
		
		public static Weapon getInstance()
		{
			if (_instance == null)
			{
				_instance = new Weapon(false);
			}
			return _instance;
		}
		/// <summary>
		/// Must be called on the getInstance object after its reader is open, because every row
		/// reads through _instance.s_reader.
		/// </summary>
		public void initData()
		{
			s_dataCount = readShort();
			s_table = new List<Weapon>(s_dataCount);
			for(int i = 0; i < s_dataCount; i++)
			{
				Weapon theBase = new Weapon(true);
				// All rows share the singleton's reader, so each row continues where the previous
				// one stopped.
				theBase.s_reader = _instance.s_reader;
				theBase.readConfig();
				s_table.Add(theBase);
			}
			closeFile();
		}
		#endregion
		
		
		#region constructor构造函数
		public Weapon(bool isRead = true)
		{
			if(isRead)
			{
				
			}
		}
		/// <summary>
		/// The read order must match the file layout: int, string, int, then three strings.
		/// </summary>
		private void readConfig()
		{
			this.m_sid = readInt();
			this.m_name = readString();
			this.m_pickRate = readInt();
			this.m_propIcon = readString();
			this.m_propMod = readString();
			this.m_propDsc = readString();
		}
		#endregion
		
		
		#region 数据成员
		protected int m_sid = new int();
		public int Sid
		{
			get
			{
				return m_sid;
			}
		}
		protected string m_name = string.Empty;
		public string Name
		{
			get
			{
				return m_name;
			}
		}
		protected int m_pickRate = new int();
		public int PickRate
		{
			get
			{
				return m_pickRate;
			}
		}
		protected string m_propIcon = string.Empty;
		public string PropIcon
		{
			get
			{
				return m_propIcon;
			}
		}
		protected string m_propMod = string.Empty;
		public string PropMod
		{
			get
			{
				return m_propMod;
			}
		}
		protected string m_propDsc = string.Empty;
		public string PropDsc
		{
			get
			{
				return m_propDsc;
			}
		}
		#endregion
		
		
		#region 输出 toString
		/// <summary>
		/// It is declared without override, so it runs only when called through a Weapon-typed
		/// reference.
		/// </summary>
		public string ToString()
        {
            return "{ " +
				"sid = " + m_sid +			" " + 
				"name = " + m_name +			" " + 
				"pickRate = " + m_pickRate +			" " + 
				"propIcon = " + m_propIcon +			" " + 
				"propMod = " + m_propMod +			" " + 
				"propDsc = " + m_propDsc +			" }";
        }
		#endregion
	}
}
