// Stand-in for Infragistics' grid (Infragistics.Win.UltraWinGrid): the layout of a grid, its bands and its add-row box; only the members this project calls.
using System.Collections;
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridLayout
	{
		private AddNewBox addNewBox = new AddNewBox();
		private ArrayList bands = new ArrayList();
		private Color rowConnectorColor;
		private ViewStyle viewStyle;

		public AddNewBox AddNewBox
		{
			get { return addNewBox; }
		}

		public ArrayList BandsSerializer
		{
			get { return bands; }
		}

		public BandsCollection Bands
		{
			get { return new BandsCollection(bands); }
		}

		public Color RowConnectorColor
		{
			get { return rowConnectorColor; }
			set { rowConnectorColor = value; }
		}

		public ViewStyle ViewStyle
		{
			get { return viewStyle; }
			set { viewStyle = value; }
		}
	}

	public partial class BandsCollection
	{
		private ArrayList bands;

		internal BandsCollection(ArrayList bands)
		{
			this.bands = bands;
		}

		public UltraGridBand this[int index]
		{
			get { return (UltraGridBand)bands[index]; }
		}
	}

	/// <summary>
	/// Hidden and Prompt are only stored and no box is drawn, unlike Infragistics, which shows add
	/// buttons when Hidden is false.
	/// </summary>
	public class AddNewBox
	{
		private bool hidden = true;
		private string prompt = "";

		public bool Hidden
		{
			get { return hidden; }
			set { hidden = value; }
		}

		public string Prompt
		{
			get { return prompt; }
			set { prompt = value; }
		}
	}

	public enum ViewStyle {SingleBand, MultiBand}
}
