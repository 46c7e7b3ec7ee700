using System.IO;
namespace DataBase
{
	/// <summary>
	/// Table file: short row count, then each row's columns in readConfig order; short and int
	/// little-endian, string as BinaryReader.ReadString (7-bit length, UTF-8), int[] as short count
	/// then the ints. tools/TableBuilder writes them from tab-separated text.
	/// </summary>
	public class DBBase
	{
		public BinaryReader s_reader;

		protected short readShort()
		{
			return s_reader.ReadInt16();
		}

		protected int readInt()
		{
			return s_reader.ReadInt32();
		}

		protected string readString()
		{
			return s_reader.ReadString();
		}

		protected int[] readIntArray()
		{
			int[] arr = new int[readShort()];
			for (int i = 0; i < arr.Length; i++)
			{
				arr[i] = readInt();
			}
			return arr;
		}

		protected void closeFile()
		{
			s_reader.Close();
		}
	}
}
