/*
 * Packs a module name and a row into one global token number. Push starts a new module at the
 * highest token handed out so far, and later rows are offset from that base. Name and Row reverse
 * the mapping by finding the last base below the token. All bookkeeping is static, so every
 * Location shares one numbering.
 */
using System.Collections;

namespace Jalnora.TemplateEngine
{
	public struct Location
	{
		public int token;
		private int m_Column;
		private static Hashtable m_map;
		private static ArrayList m_list;
		private static int m_GlobalCount;
		private static int m_ModuleBase;

		static Location()
		{
			m_map=new Hashtable();
			m_list=new ArrayList();
			m_GlobalCount=0;
			m_ModuleBase=0;
		}

		public static void Push(string name)
		{
			// Removing first lets a second Push at the same count replace the name instead of
			// making Hashtable.Add throw.
			m_map.Remove(m_GlobalCount);
			m_map.Add(m_GlobalCount,name);
			m_list.Add(m_GlobalCount);
			m_ModuleBase=m_GlobalCount;
		}

		public Location(int row)
		{
			if (row<0) 
				token=-1;
			else
			{
				token=m_ModuleBase+row;
				if (m_GlobalCount<token)
					m_GlobalCount=token;
			}
			m_Column=0;
		}

		public Location(int row, int column)
		{
			if (row<0) 
				token=-1;
			else
			{
				token=m_ModuleBase+row;
				if (m_GlobalCount<token)
					m_GlobalCount=token;
			}
			m_Column=column;
		}

		public override string ToString()
		{
			return Name+": ("+Row+")";
		}

		public static bool IsNull(Location l)
		{
			return l.token==-1;
		}

		public static Location Null
		{
			get{return new Location(-1);}
		}

		public string Name
		{
			get
			{
				int moduleBase=0;
				if (token < 0) 
					return "Internal";

				// Example: Push("A") sets base 0 and Location(5) gives token 5; Push("B") then
				// sets base 5, so Location(3) gives token 8, which reads back as B, row 3. Token 5
				// still maps to A, row 5, because the test is strictly greater.
				foreach (int modBase in m_list)
				{
					if (token>modBase)
					{
						moduleBase=modBase; 
					}
				}
				return (string)(m_map[moduleBase]);
			}
		}

		public int Row
		{
			get
			{
				int moduleBase=0;
				if (token < 0) 
					return 1;

				foreach (int modBase in m_list)
				{
					if (token>modBase)
					{
						moduleBase=modBase; 
					}
				}
				
				return token-moduleBase;
			}
		}

		public int Column
		{
			get
			{
				if (m_Column<0)
					return 1;
				return m_Column;
			}
		}
	}

}
