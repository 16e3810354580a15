// Stand-in for Infragistics' toolbars (Infragistics.Win.UltraWinToolbars): a tool with its key, shared and per-instance properties; only the members this project calls.
using System;

namespace Infragistics.Win.UltraWinToolbars
{
	public abstract partial class ToolBase
	{
		private string key;
		/// <summary>
		/// Each tool gets its own SharedProps here. Infragistics shares one set among every
		/// instance with the same key, which this stub imitates only where the manager looks up its
		/// tool by key.
		/// </summary>
		private SharedProps sharedProps = new SharedProps();
		private InstanceProps instanceProps = new InstanceProps();

		protected ToolBase(string key)
		{
			this.key = key;
		}

		public string Key
		{
			get { return key; }
		}

		public SharedProps SharedProps
		{
			get { return sharedProps; }
			internal set { sharedProps = value; }
		}

		public InstanceProps InstanceProps
		{
			get { return instanceProps; }
		}
	}

	public class ButtonTool : ToolBase
	{
		public ButtonTool(string key) : base(key)
		{
		}
	}

	public class LabelTool : ToolBase
	{
		public LabelTool(string key) : base(key)
		{
		}
	}

	/// <summary>
	/// A drop-down whose Text is the chosen value.
	/// </summary>
	public class ComboBoxTool : ToolBase
	{
		private ValueList valueList;
		private string text = "";

		public ComboBoxTool(string key) : base(key)
		{
		}

		public ValueList ValueList
		{
			get { return valueList; }
			set { valueList = value; }
		}

		public string Text
		{
			get { return text; }
			set { text = value; }
		}
	}

	public partial class SharedProps
	{
		private string caption = "";
		/// <summary>
		/// DisplayStyle is only stored; the dock area always shows captions without images.
		/// </summary>
		private ToolDisplayStyle displayStyle;
		private ToolAppearances appearancesLarge = new ToolAppearances();
		private ToolAppearances appearancesSmall = new ToolAppearances();

		public string Caption
		{
			get { return caption; }
			set { caption = value; }
		}

		public ToolDisplayStyle DisplayStyle
		{
			get { return displayStyle; }
			set { displayStyle = value; }
		}

		public ToolAppearances AppearancesLarge
		{
			get { return appearancesLarge; }
		}

		public ToolAppearances AppearancesSmall
		{
			get { return appearancesSmall; }
		}
	}

	/// <summary>
	/// Looks of a tool, kept but not drawn.
	/// </summary>
	public class ToolAppearances
	{
		public Appearance Appearance;
		public Appearance AppearanceOnToolbar;
		public Appearance AppearanceOnMenu;
		public Appearance HotTrackAppearanceOnToolbar;
		public Appearance PressedAppearance;
		public Appearance PressedAppearanceOnMenu;
		public Appearance PressedAppearanceOnToolbar;
	}

	public class InstanceProps
	{
		private int width;
		private bool isFirstInGroup;

		public int Width
		{
			get { return width; }
			set { width = value; }
		}

		public bool IsFirstInGroup
		{
			get { return isFirstInGroup; }
			set { isFirstInGroup = value; }
		}
	}

	public class ToolEventArgs : EventArgs
	{
		private ToolBase tool;

		public ToolEventArgs(ToolBase tool)
		{
			this.tool = tool;
		}

		public ToolBase Tool
		{
			get { return tool; }
		}
	}

	public class ToolClickEventArgs : ToolEventArgs
	{
		public ToolClickEventArgs(ToolBase tool) : base(tool)
		{
		}
	}

	public delegate void ToolEventHandler(object sender, ToolEventArgs e);

	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);
}
