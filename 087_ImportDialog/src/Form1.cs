using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ImportDialog
{
	/// <summary>
	/// Asks the user to confirm the import of the objects in List: Yes imports, No does not.
	/// </summary>
	public class Form1 : Form
	{
		private ListView objectsList;
		private Button yesBtn;
		private Button noBtn;
		private ArrayList list = new ArrayList();

		public Form1()
		{
			objectsList = new ListView();
			objectsList.View = View.Details;
			objectsList.FullRowSelect = true;
			objectsList.Columns.Add("Object", 220);
			objectsList.Columns.Add("Type", 100);
			objectsList.Location = new Point(8, 8);
			objectsList.Size = new Size(360, 220);
			objectsList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			yesBtn = new Button();
			yesBtn.Text = "&Yes";
			yesBtn.DialogResult = DialogResult.Yes;
			yesBtn.Location = new Point(212, 236);
			yesBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			noBtn = new Button();
			noBtn.Text = "&No";
			noBtn.DialogResult = DialogResult.No;
			noBtn.Location = new Point(292, 236);
			noBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			Text = "Import these objects?";
			ClientSize = new Size(376, 268);
			StartPosition = FormStartPosition.CenterScreen;
			AcceptButton = yesBtn;
			CancelButton = noBtn;
			Controls.Add(objectsList);
			Controls.Add(yesBtn);
			Controls.Add(noBtn);
		}

		/// <summary>
		/// The objects to show; a null entry, for a name not found, is left out.
		/// </summary>
		public ArrayList List
		{
			get { return list; }
			set
			{
				list = value;
				objectsList.Items.Clear();
				foreach (GXObject obj in list)
				{
					if (obj != null)
						objectsList.Items.Add(new ListViewItem(new string[] {obj.Name, obj.Class.ToString()}));
				}
			}
		}
	}
}
