/*
 * Holds four edge distances and their per-axis sums as a mutable value type.
 */
using Vallevan.Metadata;

namespace Vallevan.Metadata.Forms
{
	public struct Insets
	{
		#region Fields

		public static Insets Empty = new Insets(0,0,0,0);

		int m_Bottom;
		int m_Left;
		int m_Right;
		int m_Top;

		#endregion

		#region Constructors

		/// <summary>
		/// Arguments run left, top, right, bottom.
		/// </summary>
		public Insets(int left, int top, int right, int bottom)
		{ 
			m_Left = left;
			m_Top = top; 
			m_Right = right;
			m_Bottom = bottom;
		}

		#endregion

		#region Properties

		public int Bottom
		{ 
			get { return m_Bottom; }
			set { m_Bottom = value; }
		}
		
		public int Left
		{ 
			get { return m_Left; }
			set { m_Left = value; }
		}

		public int Right
		{ 
			get { return m_Right; }
			set { m_Right = value; }
		}
		
		public int Top
		{ 
			get { return m_Top; }
			set { m_Top = value; }
		}
		
		public int Height
		{ 
			// Vertical total: top 3 and bottom 5 give 8.
			get { return m_Top + m_Bottom; }
		}
		
		public int Width
		{ 
			// Horizontal total: left 2 and right 4 give 6.
			get { return m_Left + m_Right; }
		}
		
		#endregion

		#region Methods

		public override string ToString()
		{ 
			// Insets(1,2,3,4) prints "[l=1,t=2,r=3,b=4]".
			return string.Format("[l={0},t={1},r={2},b={3}]", Left, Top, Right, Bottom);
		}

		#endregion
	}
}
