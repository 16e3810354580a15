/*
 * Shows a GX object collection as a tree grouped under a project root node, and reports each
 * selection through the ObjectSelected event. The caller assigns GXOjects and then calls LoadTree.
 * LoadTree rebuilds every node and applies the current filter, which FilterChanged sets before it
 * reloads. LoadTree uses the product from DVGSystemClass to decide which group nodes appear and
 * which icon each node gets. Each selection stores the node key in selectedNodeKey. During a
 * re-analysis, LoadTree reselects that key, or falls back to a node with warnings.
 */
namespace Jalnora.ReverseEngineering.Controls
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Infragistics.Win.UltraWinTree;
	
	using Jalnora.ReverseEngineering.Core;
	using Jalnora.ReverseEngineering.Core.GX;
	using Jalnora.ReverseEngineering.Config.Util;
	using Jalnora.ReverseEngineering.Core.Util;
	
	/// <summary>
	/// Summary description for GXObjectsTree.
	/// </summary>
	public class GXObjectsTree : System.Windows.Forms.UserControl
	{
		private ImageList imageList;
		/// <summary>
		/// The filter is set by FilterChanged and applied to each object in CanLoadObject; as the
		/// first enum value, All is the default until FilterChanged runs.
		/// </summary>
		private enum Filter {All, Warnings, Errors}
		private Filter currentFilter;
		/// <summary>
		/// Set from ProductData.Project on each LoadTree that has objects; until then it stays
		/// null.
		/// </summary>
		private string rootNodeName;
		private UltraTree dvgTree;
		private GXObjectCollection gxObjects;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// LoadTree recreates these group nodes each time; the fields are kept so the next load can
		/// read their Expanded state and so selection fallbacks can reach their children.
		/// </summary>
		private UltraTreeNode rootNode;
		private UltraTreeNode objectsNode;
		private UltraTreeNode transactionsNode;
		private UltraTreeNode dataviewsNode;
		private UltraTreeNode subtypeGroupsNode;
		private UltraTreeNode tablesNode;
		private System.Windows.Forms.Panel bottomPanel;

		/// <summary>
		/// Holds the key of the last selected node, or "" before any selection; LoadTree reads it
		/// only while DVGSystemClass reports a re-analysis.
		/// </summary>
		private string selectedNodeKey;
		
		//used to know which nodes have been loaded, to avoid keys duplications.
		private StringCollection loadedNodesKeys;
		
		public GXObjectsTree()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
			
			selectedNodeKey = "";
			loadedNodesKeys = new StringCollection();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GXObjectsTree));
			Infragistics.Win.UltraWinTree.UltraTreeColumnSet ultraTreeColumnSet1 = new Infragistics.Win.UltraWinTree.UltraTreeColumnSet();
			Infragistics.Win.UltraWinTree.Override _override1 = new Infragistics.Win.UltraWinTree.Override();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.dvgTree = new Infragistics.Win.UltraWinTree.UltraTree();
			this.bottomPanel = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.dvgTree)).BeginInit();
			this.bottomPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// dvgTree
			// 
			this.dvgTree.ColumnSettings.RootColumnSet = ultraTreeColumnSet1;
			this.dvgTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dvgTree.ImageList = this.imageList;
			this.dvgTree.Location = new System.Drawing.Point(0, 0);
			this.dvgTree.Name = "dvgTree";
			_override1.Sort = Infragistics.Win.UltraWinTree.SortType.None;
			this.dvgTree.Override = _override1;
			this.dvgTree.Size = new System.Drawing.Size(288, 352);
			this.dvgTree.TabIndex = 0;
			this.dvgTree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.dvgTree_AfterSelect);
			// 
			// bottomPanel
			// 
			this.bottomPanel.Controls.Add(this.dvgTree);
			this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.bottomPanel.Location = new System.Drawing.Point(0, 0);
			this.bottomPanel.Name = "bottomPanel";
			this.bottomPanel.Size = new System.Drawing.Size(288, 352);
			this.bottomPanel.TabIndex = 2;
			// 
			// GXObjectsTree
			// 
			this.Controls.Add(this.bottomPanel);
			this.Name = "GXObjectsTree";
			this.Size = new System.Drawing.Size(288, 352);
			((System.ComponentModel.ISupportInitialize)(this.dvgTree)).EndInit();
			this.bottomPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Setting the collection does not rebuild the tree; LoadTree must be called afterwards.
		/// </summary>
		public GXObjectCollection GXOjects
		{
			get
			{
				return gxObjects;
			}
			set
			{
				gxObjects = value;
			}
		}

		public string RootNodeName
		{
			get
			{
				return rootNodeName;
			}
		}

		/// <summary>
		/// Rebuilds the whole tree from gxObjects. Group nodes keep their expanded state across
		/// reloads, each object node is placed in a group by its type, and then a node is selected.
		/// </summary>
		public void LoadTree()
		{
			// The group nodes are about to be replaced, so their Expanded flags are copied first;
			// on the first load the nodes are null and every group starts collapsed.
			bool transactionsExpanded = false;
			bool dataviewsExpanded = false;
			bool tablesExpanded = false;
			bool subtypeGroupsExpanded = false;
			
			if (transactionsNode != null)
			{
				transactionsExpanded = transactionsNode.Expanded;
			}

			if (dataviewsNode != null)
			{
				dataviewsExpanded = dataviewsNode.Expanded;
			}

			if (tablesNode != null)
			{
				tablesExpanded = tablesNode.Expanded;
			}

			if (subtypeGroupsNode != null)
			{
				subtypeGroupsExpanded = subtypeGroupsNode.Expanded;
			}

			// FixNodeKey checks against this list, so it must be emptied together with the tree,
			// or keys from the old tree would force suffixes onto the new ones.
			loadedNodesKeys.Clear();
			
			dvgTree.Nodes.Clear();
			
			// With no collection, the tree is left empty and no selection is made.
			if (gxObjects != null)
			{
				rootNodeName = ProductData.Project;
				rootNode = new UltraTreeNode(rootNodeName, rootNodeName);
				if (DVGSystemClass.Product != DVGSystemClass.Products.Widen)
				{
					rootNode.LeftImages.Add(dvgTree.ImageList.Images[0]);
				}
				else
				{
					rootNode.LeftImages.Add(dvgTree.ImageList.Images[15]);
				}
				
				dvgTree.Nodes.Add(rootNode);
				rootNode.Expanded = true;
				
				objectsNode = new UltraTreeNode("Objects");
				// The group label is the product's term from ProductData with an "s" added.
				transactionsNode = new UltraTreeNode(ProductData.Transaction + "s");
				transactionsNode.Expanded = transactionsExpanded;

				dataviewsNode = new UltraTreeNode(ProductData.Dataview + "s");
				dataviewsNode.Expanded = dataviewsExpanded;

				objectsNode.LeftImages.Add(dvgTree.ImageList.Images[1]);
				transactionsNode.LeftImages.Add(dvgTree.ImageList.Images[1]);
				dataviewsNode.LeftImages.Add(dvgTree.ImageList.Images[1]);
				// Jalnora nests dataviews and transactions under Objects, and Widen puts them
				// directly under the root. For other products neither group is added to the tree.
				if (DVGSystemClass.Product != DVGSystemClass.Products.Widen)
				{
					if (DVGSystemClass.Product == DVGSystemClass.Products.Jalnora)
					{
						objectsNode.Nodes.Add(dataviewsNode);
						objectsNode.Nodes.Add(transactionsNode);
						objectsNode.Expanded = true;
						rootNode.Nodes.Add(objectsNode);
					}
				}
				else
				{
					rootNode.Nodes.Add(dataviewsNode);
					rootNode.Nodes.Add(transactionsNode);
				}
				
				subtypeGroupsNode = new UltraTreeNode("Subtype Groups");
				subtypeGroupsNode.Expanded = subtypeGroupsExpanded;
				subtypeGroupsNode.LeftImages.Add(dvgTree.ImageList.Images[2]);
				// Subtype Groups are shown for every product except Elderen.
				if (DVGSystemClass.Product != DVGSystemClass.Products.Elderen)
				{
					rootNode.Nodes.Add(subtypeGroupsNode);
				}
				
				tablesNode = new UltraTreeNode(ProductData.Table + "s");
				tablesNode.Expanded = tablesExpanded;
				tablesNode.LeftImages.Add(dvgTree.ImageList.Images[3]);
				rootNode.Nodes.Add(tablesNode);
				
				UltraTreeNode node;
				GXObject currObject;
				
				// Each object becomes at most one node. The four type checks below are separate
				// ifs, and only the one matching the object adds the node to a group.
				IEnumerator gxObjEnumerator = gxObjects.GetEnumerator();
				while (gxObjEnumerator.MoveNext())
				{
					currObject = (GXObject)gxObjEnumerator.Current;
					
					if (CanLoadObject(currObject))
					{
						// The key is the object preffix + the object name.
						node = new UltraTreeNode(currObject.ObjPreffix + currObject.Name, currObject.Name);
						// Tag holds the object itself; GetSelectedObject and
						// SelectNextNodeWithWarnings read it back from the node.
						node.Tag = currObject;
						
						if (currObject.IsTransaction())
						{
							if (DVGSystemClass.Product != DVGSystemClass.Products.Widen)
							{
								node.LeftImages.Add(dvgTree.ImageList.Images[4]);
							}
							else
							{
								node.LeftImages.Add(dvgTree.ImageList.Images[11]);
							}
							
							// The key is made unique just before the node is added, because
							// UltraTree node keys within the tree must be distinct.
							node.Key = FixNodeKey(node.Key);
                            transactionsNode.Nodes.Add(node);
						}
						
						if (currObject.IsDataView())
						{
							if (DVGSystemClass.Product != DVGSystemClass.Products.Widen)
							{
								if (currObject.HasWarnings)
								{
									node.LeftImages.Add(dvgTree.ImageList.Images[8]);
								}
								else
								{
									node.LeftImages.Add(dvgTree.ImageList.Images[5]);
								}
									
								// For Elderen, only dataviews with the max-level warning are
								// shown. They go under Tables, with their first image replaced by
								// the error image.
								if (DVGSystemClass.Product == DVGSystemClass.Products.Elderen)
								{
									// ERROR: Too much subtype levels.
									if (currObject.HasMaxLevelWarning())
									{
										// Removes the image added just above, so the node shows
										// only image 9, the same image used for tables with
										// warnings.
										node.LeftImages.RemoveAt(0);
										node.LeftImages.Add(dvgTree.ImageList.Images[9]);
                                        node.Key = FixNodeKey(node.Key);
										tablesNode.Nodes.Add(node);
									}
								}
								else
								{
                                    node.Key = FixNodeKey(node.Key);
									dataviewsNode.Nodes.Add(node);
								}
							}
							else
							{
								// Under Widen, a dataview is shown only if its associated table
								// name is blank or it has the max-level warning; any other
								// dataview gets a node that is never added.
								if (((GXDataView)currObject).AssociatedTableName.Trim().Equals(""))
								{
									node.LeftImages.Add(dvgTree.ImageList.Images[14]);
	                                node.Key = FixNodeKey(node.Key);
									dataviewsNode.Nodes.Add(node);
								}
									
								// ERROR: Too much subtype levels.
								else if (currObject.HasMaxLevelWarning())
								{
									node.LeftImages.Add(dvgTree.ImageList.Images[14]);
	                                node.Key = FixNodeKey(node.Key);
									dataviewsNode.Nodes.Add(node);
								}
								
							}
						}
						
						if (currObject.IsSubTypeGroup())
						{
							if (DVGSystemClass.Product != DVGSystemClass.Products.Widen)
							{
								node.LeftImages.Add(dvgTree.ImageList.Images[6]);
							}
							else
							{
								node.LeftImages.Add(dvgTree.ImageList.Images[12]);
							}
							
							node.Key = FixNodeKey(node.Key);
							subtypeGroupsNode.Nodes.Add(node);
						}
						
						if (currObject.IsTable())
						{
							if (DVGSystemClass.Product != DVGSystemClass.Products.Widen)
							{
								if (currObject.HasWarnings)
								{
									node.LeftImages.Add(dvgTree.ImageList.Images[9]);
								}
								else
								{
									node.LeftImages.Add(dvgTree.ImageList.Images[7]);
								}
							}
							else
							{
								node.LeftImages.Add(dvgTree.ImageList.Images[13]);
							}

							node.Key = FixNodeKey(node.Key);
						    tablesNode.Nodes.Add(node);
						}
						
						// The key is recorded even when the node went into no group, so a later
						// object with the same key still gets a suffix.
						loadedNodesKeys.Add(node.Key);
					}
				}
				
				if (DVGSystemClass.Instance.ReAnalyzing)
				{
					// Select the previous tree item.
					if (!selectedNodeKey.Equals(""))
					{
						// GetNodeByKey returns null when the old key is not in the new tree, for
						// example when the filter now hides that object.
						UltraTreeNode objectNode = dvgTree.GetNodeByKey(selectedNodeKey);
						if (objectNode != null)
						{
							SelectNode(objectNode);
						}
						else
						{
							// If no node was selected before, the empty key skips this block and
							// nothing is selected.
							SelectNextNodeWithWarnings();
						}
					}
				}
				else
				{
					// On a first load, non-Elderen products select the first dataview, or else the
					// first transaction. Elderen selects the first table.
					if (DVGSystemClass.Product != DVGSystemClass.Products.Elderen)
					{
						if (dataviewsNode != null) 
						{
							if (dataviewsNode.Nodes.Count > 0)
							{
								dataviewsNode.Expanded = true;
								SelectNode(dataviewsNode.Nodes[0]);
							}
							else
							{
								if (transactionsNode != null) 
								{
									if (transactionsNode.Nodes.Count > 0)
									{
										transactionsNode.Expanded = true;
										SelectNode(transactionsNode.Nodes[0]);
									}
								}
							}
						}
					}
					else
					{
						if (tablesNode != null)
						{
							if (tablesNode.Nodes.Count > 0)
							{
								tablesNode.Expanded = true;
								SelectNode(tablesNode.Nodes[0]);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Appends the loop counter until the key is unused. Suffixes add up rather than replace
		/// each other. Example: if "A" and "A1" are both taken, "A" becomes "A1" and then "A12".
		/// </summary>
		private string FixNodeKey(string key)
		{
			int i = 0;
			while (loadedNodesKeys.Contains(key))
			{
				i++;
				key = key + i.ToString();
			}
			
			return key;
		}
		
		/// <summary>
		/// Under Warnings, an object loads only if HasWarnings is true. Under Errors, it loads only
		/// if HasMaxLevelWarning() is true. The two checks are independent, so one object can pass
		/// one filter and fail the other.
		/// </summary>
		private bool CanLoadObject(GXObject currObject)
		{
			if (currentFilter == Filter.All)
			{
				return true;
			}
			else
			{
				if ((currentFilter == Filter.Warnings) && (currObject.HasWarnings))
				{
					return true;
				}
				else
				{
					if ((currentFilter == Filter.Errors) && (currObject.HasMaxLevelWarning()))
					{
						return true;
					}
				}
			}

			return false;
		}
		
		/// <summary>
		/// Focus goes to the tree first, and then the node is both selected and made the active
		/// node, so it shows as highlighted and current.
		/// </summary>
		private void SelectNode(UltraTreeNode node)
		{
			dvgTree.Focus();
			node.Selected = true;
			dvgTree.ActiveNode = node;
		}
		
		/// <summary>
		/// Fallback when the previously selected key is gone. It takes the first dataview with
		/// warnings, then the first table with warnings, then the first node of the group matching
		/// the old key's prefix, and finally the root. Transactions are never searched for
		/// warnings.
		/// </summary>
		private void SelectNextNodeWithWarnings()
		{
			GXObject currObject;
			
			foreach (UltraTreeNode node in dataviewsNode.Nodes)
			{
				currObject = (GXObject)node.Tag;
				if (currObject.HasWarnings)
				{
					SelectNode(node);
					return;
				}
			}
			
			foreach (UltraTreeNode node in tablesNode.Nodes)
			{
				currObject = (GXObject)node.Tag;
				if (currObject.HasWarnings)
				{
					SelectNode(node);
					return;
				}
			}
			
			// This means the previous object selected no longer exists.
			if (!selectedNodeKey.Equals(""))
			{
				// The old key is the object prefix plus its name, so its leading letters tell
				// which group the missing object belonged to.
				if ((selectedNodeKey.StartsWith("TBL"))&&(tablesNode.Nodes.Count > 0))
				{
					SelectNode(tablesNode.Nodes[0]);
					return;
				}
				else
				{
					if ((selectedNodeKey.StartsWith("DV"))&&(dataviewsNode.Nodes.Count > 0))
					{
						SelectNode(dataviewsNode.Nodes[0]);
						return;
					}
					else
					{
						if ((selectedNodeKey.StartsWith("TRN"))&&(transactionsNode.Nodes.Count > 0))
						{
							SelectNode(transactionsNode.Nodes[0]);
							return;
						}
					}
				}
			}
			
			SelectNode(rootNode);
		}
		
		/// <summary>
		/// Raised after every tree selection, including selections of group or root nodes.
		/// </summary>
		public delegate void ObjectSelectionEventHandler(object sender, ObjectSelectionEventArgs e);
		// Declare an event handler for the events fired by GXTree.
		public event ObjectSelectionEventHandler ObjectSelected;

		/// <summary>
		/// SelectedObject is null when the selected node carries no GX object.
		/// </summary>
		public class ObjectSelectionEventArgs : EventArgs
		{
			private GXObject selectedObject;
			
			public ObjectSelectionEventArgs(GXObject selObj)
			{
				selectedObject = selObj;
			}
			
			public GXObject SelectedObject
			{
				get
				{
					return selectedObject;
				}
			}
		}
		
		/// <summary>
		/// Reads only the first selected node. Group and root nodes have no Tag, so for them it
		/// returns null.
		/// </summary>
		private GXObject GetSelectedObject()
		{
			if (dvgTree.SelectedNodes.Count > 0)
			{
				object selObj = dvgTree.SelectedNodes[0].Tag;
				if (IsGXObject(selObj))
				{
					return (GXObject)selObj;
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Compares exact runtime types, so an instance of a subclass of these four types is not
		/// recognised.
		/// </summary>
		private bool IsGXObject(object selObj)
		{
			return ((selObj != null) && ((selObj.GetType().Equals(typeof(GXTransaction)))
				||(selObj.GetType().Equals(typeof(GXDataView)))
				||(selObj.GetType().Equals(typeof(GXTable)))
				||(selObj.GetType().Equals(typeof(GXSubTypeGroup)))));
		}

		/// <summary>
		/// The key is saved before the event is raised, so a handler that calls LoadTree during a
		/// re-analysis gets this node reselected.
		/// </summary>
		private void DoObjectSelected()
		{
			if (dvgTree.SelectedNodes.Count > 0)
			{
				// Save the previous node key.
				selectedNodeKey = dvgTree.SelectedNodes[0].Key;
			}
			
			if (ObjectSelected != null)
			{
				ObjectSelected(this, new ObjectSelectionEventArgs(GetSelectedObject()));
			}	
		}

		/// <summary>
		/// Every AfterSelect, whether from a user click or from SelectNode, goes through
		/// DoObjectSelected.
		/// </summary>
		private void dvgTree_AfterSelect(object sender, SelectEventArgs e)
		{
			DoObjectSelected();
		}
		
		/// <summary>
		/// Matches the exact labels "All", "Only warnings" and "Only errors". Any other string
		/// keeps the previous filter, but the tree is still reloaded.
		/// </summary>
		public void FilterChanged(string newFilter)
		{
			if (newFilter.Equals("All"))
			{
				currentFilter = Filter.All;
			}
			
			if (newFilter.Equals("Only warnings"))
			{
				currentFilter = Filter.Warnings;
			}
			
			if (newFilter.Equals("Only errors"))
			{
				currentFilter = Filter.Errors;
			}
			
			LoadTree();
		}
	}
}
