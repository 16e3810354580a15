/*
 * A Windows Forms user control that places two DBObjectsTree instances side by side, a metadata
 * tree on the left and a selection tree on the right, with a column of buttons between them.
 * Buttons, ObjectSelected events and drag-drop events move DBObject entries between the two trees.
 * Each move adds the objects to the target tree and then removes them from the source tree. Reload
 * refills the metadata tree from DVGSystemClass.Instance.DBObjects only while FirstTimeLoading is
 * true, and rebinds the selection tree on every call. The tree that last lost focus records its
 * selected objects for the Add Related button.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.Win.Misc;
using Jalnora.ReverseEngineering.Core;
using Jalnora.ReverseEngineering.Core.DB;

namespace Jalnora.ReverseEngineering.Controls
{
	/// <summary>
	/// Lets the user move database objects between the metadata tree and the selection tree.
	/// </summary>
	public class DBObjectsSelector : System.Windows.Forms.UserControl
	{
		private UltraButton SelectOneBtn;
		private UltraButton SelectAllBtn;
		private UltraButton UnSelectAllBtn;
		private UltraButton UnSelectOneBtn;

		private DBObjectsTree		dbObjectsTree;
		private DBObjectsTree		selectedObjectsTree;

		/// <summary>
		/// Carries the selection tree's collection to SelectionFinished subscribers.
		/// </summary>
		public class SelectionFinishedEventArgs : System.EventArgs
		{
			private DBObjectCollection selectedObjects;

			public SelectionFinishedEventArgs(DBObjectCollection selObjs)
			{
				this.selectedObjects = selObjs;
			}

			public DBObjectCollection SelectedObjects
			{
				get{return this.selectedObjects;}
			}
		}

		public delegate void SelectionFinishedEventHandler(object sender,SelectionFinishedEventArgs e);
		private SelectionFinishedEventHandler	selectionFinished;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel panel3;
		/// <summary>
		/// Holds the selected objects of whichever tree last lost focus, or null; it is set only by
		/// Tree_FocusLost and read by RelatedBtn_Click.
		/// </summary>
		private Jalnora.ReverseEngineering.Core.DB.DBObjectCollection currentTempSelection;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// When true, Reload rebuilds the metadata tree from the full object list; when false,
		/// Reload leaves the metadata tree as it is.
		/// </summary>
		private bool fFirstTimeLoading;

		private UltraButton RelatedBtn;
		private UltraButton loadSetBtn;
		private UltraButton saveSelBtn;
		private System.Windows.Forms.OpenFileDialog openFileDlg;
		private System.Windows.Forms.SaveFileDialog saveFileDlg;


		public DBObjectsSelector()
		{
			// design support.
			this.InitializeComponent();
			this.fFirstTimeLoading = true;

			// Both trees share one focus-lost handler, which uses the sender to decide whose
			// selection to remember.
			this.dbObjectsTree.FocusLost += new DBObjectsTree.FocusLostEventHandler(this.Tree_FocusLost);
			this.selectedObjectsTree.FocusLost += new DBObjectsTree.FocusLostEventHandler(this.Tree_FocusLost);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.SelectOneBtn = new UltraButton();
			this.SelectAllBtn = new UltraButton();
			this.UnSelectAllBtn = new UltraButton();
			this.UnSelectOneBtn = new UltraButton();
			this.dbObjectsTree = new Jalnora.ReverseEngineering.Controls.DBObjectsTree();
			this.selectedObjectsTree = new Jalnora.ReverseEngineering.Controls.DBObjectsTree();
			this.panel1 = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel2 = new System.Windows.Forms.Panel();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panel3 = new System.Windows.Forms.Panel();
			this.saveSelBtn = new Infragistics.Win.Misc.UltraButton();
			this.loadSetBtn = new Infragistics.Win.Misc.UltraButton();
			this.RelatedBtn = new Infragistics.Win.Misc.UltraButton();
			this.openFileDlg = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDlg = new System.Windows.Forms.SaveFileDialog();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// SelectOneBtn
			// 
			this.SelectOneBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
			this.SelectOneBtn.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXpCommandButton;
			this.SelectOneBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.SelectOneBtn.Location = new System.Drawing.Point(6, 8);
			this.SelectOneBtn.Name = "SelectOneBtn";
			this.SelectOneBtn.ShowFocusRect = false;
			this.SelectOneBtn.Size = new System.Drawing.Size(64, 23);
			this.SelectOneBtn.TabIndex = 8;
			this.SelectOneBtn.Text = ">";
			this.SelectOneBtn.Click += new System.EventHandler(this.SelectOneBtn_Click);
			// 
			// SelectAllBtn
			// 
			this.SelectAllBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
			this.SelectAllBtn.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXpCommandButton;
			this.SelectAllBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.SelectAllBtn.Location = new System.Drawing.Point(6, 48);
			this.SelectAllBtn.Name = "SelectAllBtn";
			this.SelectAllBtn.ShowFocusRect = false;
			this.SelectAllBtn.Size = new System.Drawing.Size(64, 23);
			this.SelectAllBtn.TabIndex = 7;
			this.SelectAllBtn.Text = ">>";
			this.SelectAllBtn.Click += new System.EventHandler(this.SelectAllBtn_Click);
			// 
			// UnSelectAllBtn
			// 
			this.UnSelectAllBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
			this.UnSelectAllBtn.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXpCommandButton;
			this.UnSelectAllBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.UnSelectAllBtn.Location = new System.Drawing.Point(6, 88);
			this.UnSelectAllBtn.Name = "UnSelectAllBtn";
			this.UnSelectAllBtn.ShowFocusRect = false;
			this.UnSelectAllBtn.Size = new System.Drawing.Size(64, 23);
			this.UnSelectAllBtn.TabIndex = 5;
			this.UnSelectAllBtn.Text = "<<";
			this.UnSelectAllBtn.Click += new System.EventHandler(this.UnSelectAllBtn_Click);
			// 
			// UnSelectOneBtn
			// 
			this.UnSelectOneBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
			this.UnSelectOneBtn.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXpCommandButton;
			this.UnSelectOneBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.UnSelectOneBtn.Location = new System.Drawing.Point(6, 128);
			this.UnSelectOneBtn.Name = "UnSelectOneBtn";
			this.UnSelectOneBtn.ShowFocusRect = false;
			this.UnSelectOneBtn.Size = new System.Drawing.Size(64, 23);
			this.UnSelectOneBtn.TabIndex = 6;
			this.UnSelectOneBtn.Text = "<";
			this.UnSelectOneBtn.Click += new System.EventHandler(this.UnSelectOneBtn_Click);
			// 
			// dbObjectsTree
			// 
			this.dbObjectsTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dbObjectsTree.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dbObjectsTree.IsSelectionTree = false;
			this.dbObjectsTree.Location = new System.Drawing.Point(2, 2);
			this.dbObjectsTree.Name = "dbObjectsTree";
			this.dbObjectsTree.RootNodeName = "Metadata";
			this.dbObjectsTree.SelectRelatedObjects = false;
			this.dbObjectsTree.ShowAttributes = false;
			this.dbObjectsTree.Size = new System.Drawing.Size(238, 338);
			this.dbObjectsTree.TabIndex = 10;
			this.dbObjectsTree.ObjectsDroped += new Jalnora.ReverseEngineering.Controls.DBObjectsTree.ObjectsDropedEventHandler(this.dbObjectsTree_ObjectsDroped);
			this.dbObjectsTree.ObjectSelected += new Jalnora.ReverseEngineering.Controls.DBObjectsTree.ObjectSelectionEventHandler(this.dbObjectsTree_ObjectSelected);
			// 
			// selectedObjectsTree
			// 
			this.selectedObjectsTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.selectedObjectsTree.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.selectedObjectsTree.IsSelectionTree = true;
			this.selectedObjectsTree.Location = new System.Drawing.Point(0, 2);
			this.selectedObjectsTree.Name = "selectedObjectsTree";
			this.selectedObjectsTree.RootNodeName = "Selected Objects";
			this.selectedObjectsTree.SelectRelatedObjects = false;
			this.selectedObjectsTree.ShowAttributes = false;
			this.selectedObjectsTree.Size = new System.Drawing.Size(246, 338);
			this.selectedObjectsTree.TabIndex = 11;
			this.selectedObjectsTree.ObjectsDroped += new Jalnora.ReverseEngineering.Controls.DBObjectsTree.ObjectsDropedEventHandler(this.selectedObjectsTree_ObjectsDroped);
			this.selectedObjectsTree.ObjectSelected += new Jalnora.ReverseEngineering.Controls.DBObjectsTree.ObjectSelectionEventHandler(this.selectedObjectsTree_ObjectSelected);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.dbObjectsTree);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(240, 342);
			this.panel1.TabIndex = 12;
			// 
			// splitter1
			// 
			this.splitter1.Enabled = false;
			this.splitter1.Location = new System.Drawing.Point(240, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 342);
			this.splitter1.TabIndex = 13;
			this.splitter1.TabStop = false;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.selectedObjectsTree);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel2.Location = new System.Drawing.Point(322, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(248, 342);
			this.panel2.TabIndex = 14;
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter2.Enabled = false;
			this.splitter2.Location = new System.Drawing.Point(319, 0);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(3, 342);
			this.splitter2.TabIndex = 15;
			this.splitter2.TabStop = false;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.saveSelBtn);
			this.panel3.Controls.Add(this.loadSetBtn);
			this.panel3.Controls.Add(this.RelatedBtn);
			this.panel3.Controls.Add(this.SelectOneBtn);
			this.panel3.Controls.Add(this.SelectAllBtn);
			this.panel3.Controls.Add(this.UnSelectAllBtn);
			this.panel3.Controls.Add(this.UnSelectOneBtn);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(243, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(76, 342);
			this.panel3.TabIndex = 16;
			// 
			// saveSelBtn
			// 
			this.saveSelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
			this.saveSelBtn.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXpCommandButton;
			this.saveSelBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.saveSelBtn.Location = new System.Drawing.Point(6, 286);
			this.saveSelBtn.Name = "saveSelBtn";
			this.saveSelBtn.ShowFocusRect = false;
			this.saveSelBtn.Size = new System.Drawing.Size(64, 32);
			this.saveSelBtn.TabIndex = 12;
			this.saveSelBtn.Text = "Save Selection";
			this.saveSelBtn.Click += new System.EventHandler(this.saveSelBtn_Click);
			// 
			// loadSetBtn
			// 
			this.loadSetBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
			this.loadSetBtn.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXpCommandButton;
			this.loadSetBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.loadSetBtn.Location = new System.Drawing.Point(6, 246);
			this.loadSetBtn.Name = "loadSetBtn";
			this.loadSetBtn.ShowFocusRect = false;
			this.loadSetBtn.Size = new System.Drawing.Size(64, 32);
			this.loadSetBtn.TabIndex = 11;
			this.loadSetBtn.Text = "Load Selection";
			this.loadSetBtn.Click += new System.EventHandler(this.loadSetBtn_Click);
			// 
			// RelatedBtn
			// 
			this.RelatedBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
			this.RelatedBtn.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXpCommandButton;
			this.RelatedBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.RelatedBtn.Location = new System.Drawing.Point(6, 204);
			this.RelatedBtn.Name = "RelatedBtn";
			this.RelatedBtn.ShowFocusRect = false;
			this.RelatedBtn.Size = new System.Drawing.Size(64, 32);
			this.RelatedBtn.TabIndex = 10;
			this.RelatedBtn.Text = "Add &Related";
			this.RelatedBtn.Click += new System.EventHandler(this.RelatedBtn_Click);
			// 
			// openFileDlg
			// 
			this.openFileDlg.DefaultExt = "sel";
			this.openFileDlg.Filter = "DBRet selection (*.sel)|*.sel";
			this.openFileDlg.RestoreDirectory = true;
			this.openFileDlg.Title = "Load selection";
			// 
			// saveFileDlg
			// 
			this.saveFileDlg.DefaultExt = "sel";
			this.saveFileDlg.Filter = "DBRet selection (*.sel)|*.sel";
			this.saveFileDlg.RestoreDirectory = true;
			this.saveFileDlg.Title = "Save selection";
			// 
			// DBObjectsSelector
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.splitter2);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panel1);
			this.Name = "DBObjectsSelector";
			this.Size = new System.Drawing.Size(570, 342);
			this.Resize += new System.EventHandler(this.DBObjectsSelector_Resize);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Explicit accessors store subscribers in the private selectionFinished delegate, which
		/// DoSelectionFinished invokes.
		/// </summary>
		public event SelectionFinishedEventHandler SelectionFinished
		{
			add{this.selectionFinished += value;}
			remove{this.selectionFinished -= value;}
		}

		private void DoSelectionFinished()
		{
			if (this.selectionFinished != null)
			{
				this.selectionFinished(this,new SelectionFinishedEventArgs(this.selectedObjectsTree.DBObjects));
			}			
		}

		public DBObjectCollection SelectedObjects
		{
			get{return this.selectedObjectsTree.DBObjects;}
		}

		public bool FirstTimeLoading
		{
			get{return this.fFirstTimeLoading;}
			set{this.fFirstTimeLoading=value;}
		}

		/*==================================================================*/
		private void SelectOneBtn_Click(object sender, System.EventArgs e)
		{
			// Sets tables from dbObjectsTree to selectedObjectsTree.
			this.selectedObjectsTree.AddRange(this.dbObjectsTree.GetSelectedObjects());
			// The highlighted objects are copied into the selection tree before they are removed
			// from the metadata tree.
			this.dbObjectsTree.RemoveSelectedObjects();

		}
		private void SelectAllBtn_Click(object sender, System.EventArgs e)
		{
			// Sets all tables from dbObjectsTree to selectedObjectsTree.
			if (DVGSystemClass.Product != DVGSystemClass.Products.AlmResolver)
				this.selectedObjectsTree.AddRange(DVGSystemClass.Instance.DBObjects);
			else  //PDR 34491
			{
				// For AlmResolver, only tables are moved, and they are added straight to the
				// collection. LoadTree must therefore be called to refresh the view.
				foreach(DBObject dbObj in DVGSystemClass.Instance.DBObjects)
				{
					if (dbObj.IsTable())
						selectedObjectsTree.DBObjects.Add(dbObj);
				}
				this.selectedObjectsTree.LoadTree();

			}
	
			// The metadata tree is emptied in both branches.
			this.dbObjectsTree.RemoveAllObjects();

		}
		private void UnSelectAllBtn_Click(object sender, System.EventArgs e)
		{
			// Sets all tables from selectedObjectsTree to dbObjectsTree.
			this.dbObjectsTree.AddRange(this.selectedObjectsTree.DBObjects);
			// The source tree is cleared only after its collection has been copied across.
			this.selectedObjectsTree.RemoveAllObjects();

		}
		private void UnSelectOneBtn_Click(object sender, System.EventArgs e)
		{

			this.dbObjectsTree.AddRange(this.selectedObjectsTree.GetSelectedObjects());
			this.selectedObjectsTree.RemoveSelectedObjects();

		}

		/// <summary>
		/// The event arguments already carry the chosen objects, so they move to the other tree
		/// just as the single-arrow buttons move them.
		/// </summary>
		private void dbObjectsTree_ObjectSelected(object sender, DBObjectsTree.ObjectSelectionEventArgs e)
		{
			this.selectedObjectsTree.AddRange(e.SelectedObjects);
			this.dbObjectsTree.RemoveSelectedObjects();
		}

		private void selectedObjectsTree_ObjectSelected(object sender, DBObjectsTree.ObjectSelectionEventArgs e)
		{
			this.dbObjectsTree.AddRange(e.SelectedObjects);
			this.selectedObjectsTree.RemoveSelectedObjects();
		}

		public void LoadMetadataTree()
		{
			this.dbObjectsTree.LoadTree();
		}

		public void Reload()
		{

			if (this.fFirstTimeLoading)
			{
				// The collection is cleared first, so repeating a first-time load does not add
				// duplicate entries. AlmResolver then receives tables only, matching
				// SelectAllBtn_Click.
				this.dbObjectsTree.DBObjects.Clear();
				if (DVGSystemClass.Product != DVGSystemClass.Products.AlmResolver)
					this.dbObjectsTree.DBObjects.AddRange(DVGSystemClass.Instance.DBObjects);
				else  
				{
					foreach(DBObject dbObj in DVGSystemClass.Instance.DBObjects)
					{
						if (dbObj.IsTable())
							dbObjectsTree.DBObjects.Add(dbObj);
					}
				}
				this.dbObjectsTree.LoadTree();
			}
			// The selection tree is reassigned from DVGSystemClass.Instance.SelectedObjects on
			// every call, whatever FirstTimeLoading is.
			this.selectedObjectsTree.DBObjects = DVGSystemClass.Instance.SelectedObjects;
			this.selectedObjectsTree.LoadTree();
			this.dbObjectsTree.SelectFirstNode();
		}

		private void DBObjectsSelector_Resize(object sender, System.EventArgs e)
		{
			int width = this.Width;
			int height = this.Height;
			// At the designed width of 570, each side panel gets 570/2 - 45 = 240. Integer
			// division means a width of 571 also yields 240.
			this.panel1.Width = width/2-45;
			this.panel2.Width = width/2-45;
			this.panel3.Width = 90;
		}

		/// <summary>
		/// Objects dropped here came from the selection tree, so they are removed there.
		/// </summary>
		private void dbObjectsTree_ObjectsDroped(object sender, System.Windows.Forms.DragEventArgs e)
		{
			this.selectedObjectsTree.RemoveSelectedObjects();
		}

		private void selectedObjectsTree_ObjectsDroped(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// An object dropped on the selection tree comes from the metadata tree, so it is
			// removed from there.
			this.dbObjectsTree.RemoveSelectedObjects();
		}

		private void RelatedBtn_Click(object sender, System.EventArgs e)
		{
			// If no tree has lost focus yet, the click does nothing.
			if(this.currentTempSelection != null)
			{
				DBObjectCollection addObjs = DVGSystemClass.Instance.GetRelatedObjects(this.currentTempSelection);

				// The collections are edited directly, so both trees are reloaded afterward to
				// show the change.
				this.dbObjectsTree.DBObjects.Remove(addObjs);
				this.selectedObjectsTree.DBObjects.AddRange(addObjs);

				this.dbObjectsTree.LoadTree();
				this.selectedObjectsTree.LoadTree();

			}
		}

		/*==========================================================================================*/
		private void Tree_FocusLost(object sender, System.EventArgs e)
		{
			// Reset first, so a sender matching neither tree leaves no stale selection.
			this.currentTempSelection = null;
			if (sender.Equals(this.dbObjectsTree))
			{
				this.currentTempSelection = this.dbObjectsTree.GetSelectedObjects();
			}
		
			if (sender.Equals(this.selectedObjectsTree))
			{
				this.currentTempSelection = this.selectedObjectsTree.GetSelectedObjects();
			}
		}

		private void loadSetBtn_Click(object sender, System.EventArgs e)
		{
			// The suggested file name is the database name followed by "Tables"; the dialog's
			// DefaultExt supplies the .sel extension.
			this.openFileDlg.FileName = DVGSystemClass.Instance.DatabaseName + "Tables";
			if (this.openFileDlg.ShowDialog() == DialogResult.OK)
			{
				ArrayList tables = DVGSystemClass.Instance.SelectionFromFile(this.openFileDlg.FileName);
				// The loaded entries are added to the selection tree with the metadata collection
				// passed alongside, and are then removed from the metadata tree.
				this.selectedObjectsTree.AddRange(tables,this.dbObjectsTree.DBObjects);
				this.dbObjectsTree.RemoveObjects(tables);
			}
		}

		private void saveSelBtn_Click(object sender, System.EventArgs e)
		{
			this.saveFileDlg.FileName = DVGSystemClass.Instance.DatabaseName + "Tables";
			if (this.saveFileDlg.ShowDialog() == DialogResult.OK)
			{
				// Only the file name is passed; SelectionToFile gets its content from
				// DVGSystemClass, not from the tree.
				DVGSystemClass.Instance.SelectionToFile(this.saveFileDlg.FileName);
			}
		}




		
	}
}
