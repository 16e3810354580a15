/*
 * Defines a warning with a message, an integer level and its own list of fixes, plus typed
 * CollectionBase wrappers for warnings and for warning fixes.
 */
using Jalnora.ReverseEngineering.Core;
using Jalnora.ReverseEngineering.Core.Warnings;

namespace Jalnora.ReverseEngineering.Core.Warnings
{
	/// <summary>
	/// Representation of a Warning
	/// </summary>
	public class Warning
	{
		private int level;
		private string message;
		private WarningFixCollection fixes;

		#region Constructor
		public Warning()
		{
			// Every constructor chains down to this one, so each warning starts at MIN with a
			// non-null, empty Fixes list; Warning(msg, wrnLevel) then overrides the level.
			this.level = (int) LEVEL.MIN;
			this.fixes = new WarningFixCollection();
		}

		/// <summary>
		/// The level is a plain int, so values outside LEVEL's 0 to 2 range are accepted unchanged.
		/// </summary>
		public int Level
		{
			get
			{
				return this.level;
			}
			set
			{
				this.level = value;
			}
		}
		public Warning(string msg) : this()
		{
			this.message = msg;
		}

		public Warning(string msg, int wrnLevel) : this(msg)
		{
			this.level = wrnLevel;
		}
		#endregion

		#region Properties

		public string Message
		{
			get
			{
				return this.message;
			}
			set
			{
				this.message = value;
			}
		}

		public WarningFixCollection Fixes
		{
			get
			{
				return fixes;
			}
			set
			{
				fixes = value;
			}
		}


		#endregion

		public enum LEVEL {MIN = 0, MEDIUM = 1, MAX = 2};
	}

	/// <summary>
	/// Collection of warnings
	/// </summary>
	public class WarningCollection : System.Collections.CollectionBase
	{
		public WarningCollection()
		{
		}

		public void Add(Warning wrn)
		{
			List.Add(wrn);
		}
	
		/// <summary>
		/// Appends the items of coll in order; a null coll adds nothing.
		/// </summary>
		public void AddRange(WarningCollection coll)
		{
			if(coll != null)
			{
				foreach(Warning wrn in coll)
				{
					List.Add(wrn);
				}
			}
		}

		public Warning this[int index]
		{
			get
			{
				return (Warning)List[index];
			}
			set
			{
				List[index] = value;
			}
		}
	}

	/// <summary>
	/// Collection of WarningFixes
	/// </summary>
	public class WarningFixCollection : System.Collections.CollectionBase
	{
		public WarningFixCollection()
		{
		}

		public void Add(WarningFix wrnFix)
		{
			List.Add(wrnFix);
		}
	
		/// <summary>
		/// A null argument adds nothing, so a null warningFixes restored in StateToSystem leaves
		/// the live list unchanged.
		/// </summary>
		public void AddRange(WarningFixCollection coll)
		{
			if(coll != null)
			{
				foreach(WarningFix wrnFix in coll)
				{
					List.Add(wrnFix);
				}
			}
		}

		public WarningFix this[int index]
		{
			get
			{
				return (WarningFix)List[index];
			}
			set
			{
				List[index] = value;
			}
		}
	}
}
