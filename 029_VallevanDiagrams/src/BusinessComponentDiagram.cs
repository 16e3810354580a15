/*
 * Shows business components as shapes on a graph canvas, reads their relations from a data
 * provider and draws links between them. The selection commands (ShowRelated, ShowSuperordinated,
 * ShowSubordinated) and dragging shapes onto the canvas all go through AddRelations. AddRelations
 * places any missing related components in a column to the right of the source and links each pair
 * through AddInferredRelation, which skips pairs already joined in either direction. SetAccessor
 * must run before any relation lookup, because it is the only place the provider is set. Opening
 * or reloading a saved diagram runs CheckDeleted and then RestoreLinks, which replays AddRelations
 * with ForceLinks on so that links are redrawn even for shapes already processed.
 */
using Vallevan.AbstractRepresentation;
using Vallevan.AbstractRepresentation.BC;
using Vallevan.Diagrams.AbstractRepresentation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Vallevan.Diagrams
{


	public class BusinessComponentDiagram : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Do we create links or just hide resources 
		/// that may not belong to the system
		/// </summary>
		private bool forceLinks;
		private ShowType showType;

		/// <summary>
		/// The layer bearing tables
		/// </summary>
		Netron.GraphLib.GraphLayer tableLayer = new Netron.GraphLib.GraphLayer("TableLayer");

		/// <summary>
		/// Determines if the layer bearing tables can be viewed
		/// </summary>
		public bool TablesShowed
		{
			get { return tableLayer.Visible; }
			set { tableLayer.Visible = value; }
		}

		/// <summary>
		/// Contextual menus raised
		/// </summary>
		public event MouseEventHandler OnContextMenu;

		public ShowType ShowType
		{
			get { return showType; }
			set { showType = value; }
		}

		private System.ComponentModel.IContainer components;
		private Vallevan.Diagrams.AbstractRepresentation.VallevanGraph graphControl;
		/// <summary>
		/// Maps level names to the shapes created by AddBusinessComponent; shapes loaded from a
		/// file are not added here, so lookups scan the canvas through GetBCShape instead.
		/// </summary>
		Dictionary<string, Shapes.BusinessComponentShape> Shapes = new Dictionary<string, Shapes.BusinessComponentShape>();

		/// <summary>
		/// Builds the diagram control
		/// </summary>
		public BusinessComponentDiagram()
		{
			InitializeComponent();

			graphControl.Click += new EventHandler(graphControl_Click);
			
			graphControl.ImportEntities(System.Reflection.Assembly.GetExecutingAssembly().Location);
			graphControl.LoadLibraries();

			graphControl.OnContextMenu += new MouseEventHandler(graphControl_OnContextMenu);

			// The stamper panel is hidden by default and shown or hidden by ToogleStamper.
			stamper1.GraphControl = this.graphControl;


			graphControl.ShapesDragged += new EventHandler<Vallevan.Diagrams.AbstractRepresentation.ShapesEventArgs>(graphControl_ShapesDragged);
			graphControl.ShapeSelected += new Netron.GraphLib.UI.ShapeSelectedHandler(graphControl_ShapeSelected);

			// The table layer is added here and starts hidden; Open adds it again if loading a
			// file left the canvas with no layers.
			graphControl.Layers.Add(tableLayer);
			tableLayer.LayerColor = Color.SandyBrown;
			tableLayer.Visible = false;
		}

		/// <summary>
		/// Selecting a component shape also selects each table reached through the first connection
		/// of its connectors; other shape types are ignored.
		/// </summary>
		void graphControl_ShapeSelected(object sender, Netron.GraphLib.Shape shape)
		{
			Shapes.BusinessComponentShape s = shape as Shapes.BusinessComponentShape;

			if (s != null)
			{
				foreach(Netron.GraphLib.Connector c in s.Connectors)
				{
					if (c.Connections != null && c.Connections.Count > 0)
					{
						Shapes.TableShape table = c.Connections[0].To.BelongsTo as Shapes.TableShape;

						if (table != null)
						{
							table.IsSelected = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// ForceLinks is on during the drop so AddRelations neither changes the dropped shape's
		/// status nor skips neighbours that were already processed. Passing onlyIfExistRelated as
		/// true links the shape only to components already on the canvas and creates no new shapes.
		/// </summary>
		void graphControl_ShapesDragged(object sender, Vallevan.Diagrams.AbstractRepresentation.ShapesEventArgs e)
		{

			ForceLinks = true;

			foreach (Netron.GraphLib.Shape s in e.Shapes)
			{
				Shapes.BusinessComponentShape bc = s as Shapes.BusinessComponentShape;

				if (bc != null)
				{
					bc.AddTables();

					AddRelations(bc, false, 2, true);
				}
			}
			ForceLinks = false;
		}

		/// <summary>
		/// Toggles the visibility of the stamper window
		/// </summary>
		public void ToogleStamper()
		{
			this.stamper1.Visible = !this.stamper1.Visible;
		}

		/// <summary>
		/// Determines whether the stamper must be shown.
		/// </summary>
		public bool StamperVisible
		{
			get
			{
				return stamper1.Visible;
			}
		}

		/// <summary>
		/// Notify of raised events on the diagram
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void graphControl_OnContextMenu(object sender, MouseEventArgs e)
		{
			// Checking for subscribers avoids a NullReferenceException when nobody listens; the
			// event is re-raised with this control as the sender.
			if (OnContextMenu != null)
			{
				OnContextMenu(this, e);
			}
		}

		void graphControl_Click(object sender, EventArgs e)
		{
		}


		/// <summary>
		/// Shows the business components related to the selected level on the diagram.
		/// </summary>
		public void ShowRelated(bool recursive)
		{
			// Kind 2 asks for every relation; with recursive set, the walk continues into each
			// neighbour not yet processed.
			foreach (Netron.GraphLib.Shape s in this.graphControl.SelectedShapes)
			{
				Shapes.BusinessComponentShape bc = s as Shapes.BusinessComponentShape;
				if (bc != null)
				{
					AddRelations(bc, recursive, 2, false);
				}
			}
		}


		public bool ForceLinks
		{
			get { return forceLinks; }
			set { forceLinks = value; }
		}

		/// <summary>
		/// Adds relationships between BC diagram nodes.
		/// </summary>
		/// <param name="bcShape">The selected shape on the diagram</param>
		/// <param name="recursive">if true repeat for existent relations</param>
		/// <param name="kind">The kind of relationships we want to see</param>
		private void AddRelations(Shapes.BusinessComponentShape bcShape, bool recursive, int kind, bool onlyIfExistRelated)
		{
			if (bcShape == null) return;

			// Painting stays stopped until ContinuePainting at the end; the null return above
			// happens before this call, so the two calls stay paired.
			this.GraphControl.StopPainting();

			// Needs the provider from SetAccessor.
			System.Collections.ArrayList relations = this.provider.GetRelationsFor(bcShape.Level.Name);

			if (!this.ForceLinks) bcShape.ChangeStatus(kind);

			// Marking the shape as processed stops the recursion below from visiting it again,
			// which keeps cycles in the relation graph finite.
			bcShape.Procesed = true;

			
			// New shapes start 3 units below the source's bottom and 50 units right of it. For
			// example, a source at X=100, Width=80, Y=20, height 40 gives x=230, y=63.
			float y = bcShape.Y + bcShape.Rectangle.Height + 3;
			
			float x = bcShape.X + bcShape.Width + 50;

			foreach (Relation r in relations)
			{
				Level bc = provider.GetNode(r.TargetName) as Level;

				// stand by nodes can be queried too (not needed to create them at this time)
				if (bc == null) continue;

				// 0: subordinated, 1: superordinated, 2: all related
				if (r.Kind == kind || kind == 2)
				{
					Shapes.BusinessComponentShape newBCShape = this.GetBCShape(bc.Name);
					if (newBCShape == null)
					{
						if (onlyIfExistRelated) continue;

						newBCShape = AddBusinessComponent(x, y, bc);
						
						newBCShape.CollapseState = CollapseStates.Marked | CollapseStates.Normal | CollapseStates.Selected | CollapseStates.Inactive;
					}

					// y moves down past every related shape, including ones already on the canvas;
					// a new shape of height 40 placed at y=63 sets the next y to 106.
					y = newBCShape.Y + newBCShape.Height + 3;

					// Already processed neighbours are linked only when ForceLinks is on, which
					// the drag handler and RestoreLinks use.
					if (!newBCShape.Procesed || ForceLinks)
					{
						// Kinds 1 and 5 draw the link from the related shape to the source, and
						// all other kinds draw it from the source. Kinds 1 and 0 end in an arrow,
						// while kind 5 and any other kind end in a diamond.
						if (r.Kind == 1 || r.Kind == 5)
						{
							AddInferredRelation(newBCShape, bcShape, "", "", r.Kind != 1);
						}
						else
						{
							AddInferredRelation(bcShape, newBCShape, "", "", r.Kind != 0);
						}

						// The recursive call keeps the same kind and may create shapes, whatever
						// this call's onlyIfExistRelated is.
						if (recursive)
						{
							AddRelations(newBCShape, recursive, kind, false);
						}
					}
				}
			}
			this.GraphControl.ContinuePainting();
		}

		/// <summary>
		/// Gets the business component on the diagram (not in the system)
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public Shapes.BusinessComponentShape GetBCShape(string name)
		{
			// Linear scan of the canvas returning the first component whose ObjectName matches, or
			// null when none does.
			foreach (Netron.GraphLib.Shape s in graphControl.Shapes)
			{
				Shapes.BusinessComponentShape bc = s as Shapes.BusinessComponentShape;

				if (bc != null && bc.ObjectName == name)
				{
					return bc;
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the table shape on the diagram (not in the system)
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public Shapes.TableShape GetTable(string name)
		{
			// Same scan as GetBCShape, but for table shapes.
			foreach (Netron.GraphLib.Shape s in graphControl.Shapes)
			{
				Shapes.TableShape bc = s as Shapes.TableShape;

				if (bc != null && bc.ObjectName == name)
				{
					return bc;
				}
			}
			return null;
		}

		public VallevanGraph GraphControl
		{
			get { return this.graphControl; }
		}


		public void Initialize(Graph<Level,string> graph)
		{
			// Each call adds two more colour layers to the canvas.
			Netron.GraphLib.GraphLayer redLayer = new Netron.GraphLib.GraphLayer("Red layer", Color.WhiteSmoke, 26);
			redLayer.UseColor = true;

			graphControl.Layers.Add(redLayer);

			Netron.GraphLib.GraphLayer blueLayer = new Netron.GraphLib.GraphLayer("Blue layer", Color.DarkBlue, 46);
			blueLayer.UseColor = true;

			graphControl.Layers.Add(blueLayer);
		}
		public Shapes.BusinessComponentShape AddBusinessComponent(float x, float y, Level bc)
		{
			// An existing shape is selected and returned, and x and y are ignored; only a new
			// shape is placed at the given point and gets its tables.
			Shapes.BusinessComponentShape shape = GetBCShape(bc.Name);
			
			// Get it from the existent in the diagram if this is the case.
			if (shape != null)
			{
				shape.IsSelected = true;
				return shape;
			}

			// Create a new shape
			Shapes.BusinessComponentShape bcShape = new Shapes.BusinessComponentShape(bc);
			this.Shapes[bc.Name] = bcShape;
			this.graphControl.AddShape(bcShape, new PointF(x, y));
			
			bcShape.AddTables();

			return bcShape;
		}

		/// <summary>
		/// Adds a relation based on an inferred relation.
		/// </summary>
		public void AddInferredRelation(Shapes.BusinessComponentShape bc1, Shapes.BusinessComponentShape bc2, string superAtt, string subAtt, bool manyToMany)
		{
			// Because ExistConnection checks both directions, A to B and B to A count as one link.
			// Each new link gets its own new connector at the top of both shapes, named
			// "first:second" after the two ObjectNames.
			if (!ExistConnection(bc1, bc2))
			{
				Netron.GraphLib.Connector bc1Connector = new Netron.GraphLib.Connector(bc1, bc1.ObjectName + ":" + bc2.ObjectName, false);
				bc1Connector.BelongsTo = bc1;
				bc1Connector.ConnectorLocation = Netron.GraphLib.ConnectorLocation.Top;
				bc1.Connectors.Add(bc1Connector);

				Netron.GraphLib.Connector bc2Connector = new Netron.GraphLib.Connector(bc2, bc1.ObjectName + ":" + bc2.ObjectName, false);
				bc2Connector.BelongsTo = bc2;
				bc2Connector.ConnectorLocation = Netron.GraphLib.ConnectorLocation.Top;
				bc2.Connectors.Add(bc2Connector);

				Netron.GraphLib.Connection c = this.graphControl.AddConnection(bc1Connector, bc2Connector);
				// The user cannot delete these links; they are rebuilt from the provider.
				c.CanDelete = false;
				
				// Callers in this control pass empty strings, so these links carry no label.
				c.Text = subAtt + superAtt;
				c.LinePath = "Rectangular";
				c.LineEnd = manyToMany ? Netron.GraphLib.ConnectionEnd.Diamond : Netron.GraphLib.ConnectionEnd.Arrow;
			}
		}

		private bool ExistConnection(Shapes.BusinessComponentShape bc1, Shapes.BusinessComponentShape bc2)
		{
			foreach (Netron.GraphLib.Connection c in graphControl.Connections)
			{
				// Only connections whose two ends both belong to component shapes count, so links
				// to tables are ignored. Shapes are matched by ObjectName, not by reference.
				Shapes.BusinessComponentShape bcfrom = c.From.BelongsTo as Shapes.BusinessComponentShape;
				Shapes.BusinessComponentShape bcto = c.To.BelongsTo as Shapes.BusinessComponentShape;

				if (bcfrom != null && bcto != null)
				{
					if ((bcfrom.ObjectName == bc2.ObjectName && bcto.ObjectName == bc1.ObjectName)
						|| (bcfrom.ObjectName == bc1.ObjectName && bcto.ObjectName == bc2.ObjectName))
					{
						return true;
					}
				}
			}
			return false;
		}

		bool graphControl_OnConnectionAdded(object sender, Netron.GraphLib.ConnectionEventArgs e)
		{
			return false;
		}

		public void PrintPreview()
		{
			PrintDocument pDoc = new PrintDocument();

			pDoc.PrintPage += new PrintPageEventHandler(graphControl.PrintCanvas);

			PrintPreviewDialog preview = new PrintPreviewDialog();
			preview.Document = pDoc;
			preview.ShowDialog(this);
		}

		private void trackBar1_ValueChanged(object sender, EventArgs e)
		{
			// The trackbar's default value of 5 maps to zoom 1, and each step changes it by 0.2,
			// so a value of 7 gives 1.4. A value of 0 would give zoom 0, so the check below leaves
			// the zoom unchanged.
			int val = trackBar1.Value - 5;
			if (1 + val * 0.2f > 0)
			{
				this.graphControl.Zoom = 1 + val * 0.2f;
			}
		}

		/// <summary>
		/// Links or assigns a data accessor component for the current diagram.
		/// </summary>
		/// <param name="accessor"></param>
		public void SetAccessor(IDiagramDataProvider accessor)
		{
			// The same provider is handed to the canvas so that both use one source of data.
			this.provider = accessor;
			this.GraphControl.SetProvider(accessor);
		}
		private IDiagramDataProvider provider;

		public void Save(string fileName)
		{
			graphControl.SaveNMLAs(fileName);
		}
		public void Open(string fileName)
		{
			this.GraphControl.StopPainting();
			// The font is set before loading so the loaded shapes use it.
			this.GraphControl.Font = new Font("Verdana", 7.8f);
			this.GraphControl.OpenNML(fileName);

			if (this.GraphControl.Layers.Count == 0)
			{
				this.GraphControl.Layers.Add(this.tableLayer);
			}

			// Stale shapes are removed before links are restored, so no link is rebuilt for a
			// component that is gone.
			CheckDeleted();
			RestoreLinks();
			this.GraphControl.ContinuePainting();
			// Cleanup and link restoration change the canvas, so the diagram is marked clean only
			// after both finish.
			this.GraphControl.Dirty = false;
		}

		public bool Dirty
		{
			get
			{
				return graphControl.Dirty;
			}
			set
			{
				graphControl.Dirty = value;
			}
		}

		private void RestoreLinks()
		{
			forceLinks = true;

			if (provider != null)
			{
				// Shapes are copied first because AddRelations adds connectors and connections
				// while this loop runs.
				List<Netron.GraphLib.Shape> shapes = new List<Netron.GraphLib.Shape>();

				foreach (Netron.GraphLib.Shape s in graphControl.Shapes)
				{
					shapes.Add(s);
				}

				foreach (Netron.GraphLib.Shape s in shapes)
				{
					Shapes.BusinessComponentShape bc = s as Shapes.BusinessComponentShape;

					if (bc != null && bc.Procesed)
					{
						// The shape's recorded status kind is replayed first when it is
						// non-negative, and then every relation kind is added. onlyIfExistRelated
						// keeps both passes from adding new shapes.
						if (bc.ProcessStatus >= 0) AddRelations(bc, false, bc.ProcessStatus, true);
						AddRelations(bc, false, 2, true);
					}
				}
			}
			// forceLinks is reset even when no provider is set.
			forceLinks = false;
		}


		private void CheckDeleted()
		{
			List<Netron.GraphLib.Shape> toDelete = new List<Netron.GraphLib.Shape>();

			List<Netron.GraphLib.Shape> shapesInLayer = new List<Netron.GraphLib.Shape>();

			foreach (Netron.GraphLib.Shape s in graphControl.Shapes)
			{
				if (s is Shapes.TableShape)
				{
					// Loaded tables are moved onto the table layer so that ToogleTables and
					// TablesShowed control them.
					s.SetLayer("TableLayer");
				}

				shapesInLayer.Add(s);
			}

			foreach (Netron.GraphLib.Shape s in shapesInLayer)
			{
				Shapes.BusinessComponentShape bc = s as Shapes.BusinessComponentShape;

				if (bc != null)
				{
					// If any saved component had its tables shown, the whole table layer is made
					// visible.
					if (bc.SerializedShowTables) TablesShowed = true;

					bool found = false;

					try
					{
						// A component is kept only if the provider still knows it by name; when
						// found, its level is refreshed and its tables are re-added.
						Level l = provider.GetNode(bc.ObjectName) as Level;

						if (l != null)
						{
							bc.SetLevel(l);
							bc.AddTables();
						}

						found = l != null;
					}
					catch (System.Runtime.InteropServices.COMException ex)
					{
						// A COM failure is logged, and the shape is then treated as missing and
						// deleted.
						System.Diagnostics.Trace.TraceError(ex.Message);
					}

					if (!found)
					{
						toDelete.Add(bc);
					}
				}
				else
				{
					Shapes.TableShape t = s as Shapes.TableShape;

					// check if it does not contain connections
					bool del = true;
					foreach (Netron.GraphLib.Connector c in t.Connectors)
					{
						if (c.Connections.Count > 0)
						{
							del = false;
							break;
						}
					}

					// A table with no connection on any of its connectors is removed.
					if (del) toDelete.Add(t);

				}
			}
			// Deletion waits until both loops finish, so the canvas collection is not changed
			// while it is being read.
			foreach (Netron.GraphLib.Shape s in toDelete)
			{
				s.Delete();
			}
		}

		public void ZoomOut()
		{
			graphControl.ZoomOut();
		}

		public void ZoomIn()
		{
			graphControl.ZoomIn();
		}



		private void trackBar1_Scroll(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Show superordinate concepts from a selected business component in the diagram.
		/// </summary>
		/// <param name="p"></param>
		public void ShowSuperordinated(bool p)
		{
			foreach (Netron.GraphLib.Shape s in this.graphControl.SelectedShapes)
			{
				Shapes.BusinessComponentShape b = s as Shapes.BusinessComponentShape;
				if (b != null)
				{
					// Kind 1 selects superordinated relations, and p decides whether the walk
					// recurses.
					AddRelations(b, p, 1, false);
				}
			}
		}

		/// <summary>
		/// Show subordinated concepts from a selected business component in the diagram.
		/// </summary>
		/// <param name="p"></param>
		public void ShowSubordinated(bool p)
		{
			foreach (Netron.GraphLib.Shape s in this.graphControl.SelectedShapes)
			{
				Shapes.BusinessComponentShape b = s as Shapes.BusinessComponentShape;
				// Kind 0 selects subordinated relations; a selection that is not a component gives
				// null, and AddRelations returns at once for null.
				AddRelations(b, p, 0, false);

			}
		}

		public void ToogleTables()
		{
			this.tableLayer.Visible = !tableLayer.Visible;
		}

		/// <summary>
		/// Removes missing nodes and restore links between the nodes
		/// </summary>
		public void Reload()
		{
			this.GraphControl.StopPainting();
			// All connections are cleared first so ExistConnection sees none and RestoreLinks
			// rebuilds every link from the provider. Unlike Open, this does not reset Dirty.
			this.GraphControl.Connections.Clear();
			CheckDeleted();
			RestoreLinks();
			this.GraphControl.ContinuePainting();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.trackBar1 = new System.Windows.Forms.TrackBar();
			graphControl = new Vallevan.Diagrams.AbstractRepresentation.VallevanGraph();
			this.stamper1 = new Netron.GraphLib.UI.Stamper();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
			this.SuspendLayout();
			// 
			// trackBar1
			// 
			this.trackBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.trackBar1.AutoSize = false;
			this.trackBar1.BackColor = System.Drawing.Color.LightSlateGray;
			this.trackBar1.Location = new System.Drawing.Point(402, 327);
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Size = new System.Drawing.Size(101, 23);
			this.trackBar1.TabIndex = 2;
			this.trackBar1.Value = 5;
			this.trackBar1.Visible = false;
			this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
			this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
			// 
			// graphControl
			// 
			this.graphControl.AllowAddConnection = false;
			this.graphControl.AllowAddShape = true;
			this.graphControl.AllowDeleteShape = true;
			this.graphControl.AllowDrop = true;
			this.graphControl.AllowMoveShape = true;
			this.graphControl.AutomataPulse = 10;
			this.graphControl.AutoScroll = true;
			this.graphControl.BackgroundColor = System.Drawing.Color.White;
			this.graphControl.BackgroundImagePath = null;
			this.graphControl.BackgroundType = Netron.GraphLib.CanvasBackgroundType.Solid;
			this.graphControl.DefaultConnectionEnd = Netron.GraphLib.ConnectionEnd.None;
			this.graphControl.DefaultConnectionPath = "Default";
			this.graphControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.graphControl.DoTrack = false;
			this.graphControl.EnableContextMenu = true;
			this.graphControl.EnableLayout = false;
			this.graphControl.FileName = null;
			this.graphControl.GradientBottom = System.Drawing.Color.White;
			this.graphControl.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			this.graphControl.GradientTop = System.Drawing.Color.White;
			this.graphControl.GraphLayoutAlgorithm = Netron.GraphLib.GraphLayoutAlgorithms.TopDown;
			this.graphControl.GridSize = 20;
			this.graphControl.Location = new System.Drawing.Point(0, 0);
			this.graphControl.Name = "graphControl";
			this.graphControl.RestrictToCanvas = false;
			this.graphControl.ShowGrid = false;
			this.graphControl.Size = new System.Drawing.Size(503, 353);
			this.graphControl.Snap = false;
			this.graphControl.TabIndex = 1;
			this.graphControl.Zoom = 1F;
			this.graphControl.OnConnectionAdded += new Netron.GraphLib.ConnectionInfo(this.graphControl_OnConnectionAdded);
			// 
			// stamper1
			// 
			this.stamper1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.stamper1.AutoScroll = true;
			this.stamper1.BackColor = System.Drawing.Color.White;
			this.stamper1.Location = new System.Drawing.Point(349, 0);
			this.stamper1.Name = "stamper1";
			this.stamper1.Size = new System.Drawing.Size(154, 155);
			this.stamper1.TabIndex = 3;
			this.stamper1.Visible = false;
			this.stamper1.Zoom = 0.2F;
			// 
			// BusinessComponentDiagram
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.stamper1);
			this.Controls.Add(this.trackBar1);
			this.Controls.Add(this.graphControl);
			this.Name = "BusinessComponentDiagram";
			this.Size = new System.Drawing.Size(503, 353);
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// The zoom trackbar starts hidden at value 5, which is zoom 1.
		/// </summary>
		private TrackBar trackBar1;
		private Netron.GraphLib.UI.Stamper stamper1;
	}
}
