/*
 * Shows a level of a business component as a labelled DataGridView preview inside the layout
 * editor. CreateGrid stores the level and optional level item, then rebuilds the grid's columns.
 * When a level item is given, its column names are turned into attributes through the stored
 * level. Otherwise every attribute item of the level becomes a column. Each column's type follows
 * the attribute's control type, and its width is the measured width of its description. The grid
 * is then widened to the sum of the column widths plus a margin.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Vallevan.Patterns;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using Vallevan.LayoutEditor.Controls;
using Jalnora.Common.Properties;
using Interop.Vallevan;

namespace Vallevan.Editors.Layout.Controls
{
	public class Grid : UserControl, ISelectableControl, IVisitable, ISupportMetadata
	{
		/// <summary>
		/// Pixels added to the summed column widths when the grid is resized; for example, columns
		/// of 120 and 80 give a grid width of 220.
		/// </summary>
		const int DATAGRID_MARGIN = 20;

		#region Public Properties
		List<Layouts.AbstractRepresentation.BoundedItem> columns = new List<Vallevan.Layouts.AbstractRepresentation.BoundedItem>();
		/// <summary>
		/// The getter returns the field's own list instance, so callers that change it change this
		/// grid's list.
		/// </summary>
		public List<Layouts.AbstractRepresentation.BoundedItem>	Columns	{
			get { return columns; }
		}
		#endregion

		#region Private Members
		Label lblLevelName;
		string levelName;
		Vallevan.AbstractRepresentation.BC.Level level;
		Vallevan.Layouts.AbstractRepresentation.LevelItem levelitem;
		DataGridView dataGridView2;
		DataGridViewTextBoxColumn Column1;
		#endregion

		public Grid()
		{
			InitializeComponent();
		}

		#region public Properties
		public string LevelName
		{
			get { return levelName; }
			// The setter also writes the label, so the caption always shows the latest level name.
			set
			{
				levelName		= value;
				lblLevelName.Text	= levelName;
			}
		}
		#endregion

		public void CreateGrid( Vallevan.AbstractRepresentation.BC.Level level, Vallevan.Layouts.AbstractRepresentation.LevelItem levelitem )
		{
			// Both fields must be set before the loops below, because AddGridColumn(string) reads
			// this.level to look up attributes.
			this.level		= level;
			this.levelitem	= levelitem;

			// Clearing first removes the designer's Column1 and any earlier columns, so a repeated
			// call rebuilds the grid instead of appending to it.
			dataGridView2.Columns.Clear();
			int	totalWidth	= 0;
			// A level item takes precedence, and only its listed columns are shown, in its order.
			if( levelitem != null )
			{
				foreach( Vallevan.Layouts.AbstractRepresentation.BoundedItem bi 
					in levelitem.Columns )
				{
					totalWidth	+= AddGridColumn( bi.Name ).Width;
				}
			}
			else
			{
				foreach( Vallevan.AbstractRepresentation.BC.IBusinessComponentItem bci 
					in level.Items )
				{
					// Items of the level that are not AttributeItem instances get no column.
					if( bci is Vallevan.AbstractRepresentation.BC.AttributeItem )
					{
						totalWidth	+= AddGridColumn( bci as Vallevan.AbstractRepresentation.BC.AttributeItem ).Width;
					}
				}
			}
			// The comparison uses the bare sum but the new width includes the margin: a sum of 560
			// against a width of 580 sets the width to 580, while a sum that already equals the
			// width leaves it unchanged.
			if( totalWidth != dataGridView2.Width )
			{
				dataGridView2.Width	= totalWidth+ DATAGRID_MARGIN;
			}
		}
		
		DataGridViewColumn AddGridColumn( string item )
		{
			Vallevan.AbstractRepresentation.BC.Level	dummy;
			Vallevan.AbstractRepresentation.BC.AttributeItem	att	= 
							level.GetAttribute( item, out dummy );
			return AddGridColumn( att );
		}

		DataGridViewColumn AddGridColumn( Vallevan.AbstractRepresentation.BC.AttributeItem	att )
		{
			string					editorName;
			Vallevan.Editors.Layout.Editor.Toolbox.ControlType	controlType	= 
							AttributeControl.GetControlType( att, out editorName );
			DataGridViewColumn	dgvc;
			// Check, Combo and Image map to the matching column kinds, and every other control
			// type falls back to a text box column.
			switch( controlType )
			{
				case Vallevan.Editors.Layout.Editor.Toolbox.ControlType.Check:
					dgvc	= new DataGridViewCheckBoxColumn();
					break;
				case Vallevan.Editors.Layout.Editor.Toolbox.ControlType.Combo:
					dgvc	= new DataGridViewComboBoxColumn();
					break;
				case Vallevan.Editors.Layout.Editor.Toolbox.ControlType.Image:
				dgvc	= new DataGridViewImageColumn();
					break;
				default:
					dgvc	= new DataGridViewTextBoxColumn();
					break;
			}
			Vallevan.Editors.Layout.Settings.UISettings	uiSettings	= 
						new Vallevan.Editors.Layout.Settings.UISettings();
			// The width comes from the Description measured in the field font, which is also the
			// header text, while Name holds att.Name as the column key.
			dgvc.Width		= uiSettings.GetStringWidth( att.Description, 
											uiSettings.FieldFont.Font );
			dgvc.Name		= att.Name;
			dgvc.HeaderText	= att.Description;
			dataGridView2.Columns.Add( dgvc );
			return dgvc;
		}
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 
				= new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = 
				new System.ComponentModel.ComponentResourceManager(typeof(Grid));
			this.lblLevelName = new System.Windows.Forms.Label();
			this.dataGridView2 = new System.Windows.Forms.DataGridView();
			this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
			this.SuspendLayout();
			// 
			// lblLevelName
			// 
			this.lblLevelName.AutoSize = true;
			this.lblLevelName.Location = new System.Drawing.Point(14, 7);
			this.lblLevelName.Name = "lblLevelName";
			this.lblLevelName.Size = new System.Drawing.Size(71, 13);
			this.lblLevelName.TabIndex = 0;
			this.lblLevelName.Text = "lblLevelName";
			// 
			// dataGridView2
			// 
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridView2.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1});
			this.dataGridView2.Location = new System.Drawing.Point(17, 34);
			this.dataGridView2.Name = "dataGridView2";
			this.dataGridView2.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			this.dataGridView2.RowHeadersWidth = 4;
			this.dataGridView2.ShowCellErrors = false;
			this.dataGridView2.ShowCellToolTips = false;
			this.dataGridView2.ShowEditingIcon = false;
			this.dataGridView2.ShowRowErrors = false;
			this.dataGridView2.Size = new System.Drawing.Size(580, 218);
			this.dataGridView2.TabIndex = 2;
			// 
			// Column1
			// 
			this.Column1.HeaderText = resources.GetString("Column1.HeaderText");
			this.Column1.Name = "Column1";
			this.Column1.Width = 335;
			// 
			// Grid
			// 
			this.AutoScroll = true;
			this.AutoSize = true;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.dataGridView2);
			this.Controls.Add(this.lblLevelName);
			this.MaximumSize = new System.Drawing.Size(750, 600);
			this.Name = "Grid";
			this.Size = new System.Drawing.Size(600, 284);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#region ISelectableControl Members

		/// <summary>
		/// Unlike the button and group adapters, Text is not offered here.
		/// </summary>
		public object GetSelection()
		{
			return new PropertyAdapter( this, new string[] { "Name", "RowSpan", "ColumnSpan" } );
		}

		#endregion

		#region IVisitable Members

		public void Accept( IVisitor visitor )
		{
			// The grid is visited as a single node, with no enter or leave calls and no children.
			visitor.Visit( this );
		}

		#endregion

		#region ISupportMetadata Members

		public object GetBuiltInProperties()
		{
			throw new Exception( "The method or operation is not implemented." );
		}

		public object GetCustomProperties()
		{
			throw new Exception( "The method or operation is not implemented." );
		}

		public string Metadata;
		public string GetMetadata()
		{
			return Metadata;
		}

		public void GetMetadataName(ref string NewName)
		{
			NewName = Name;
		}

		[CLSCompliant(false)]
		public void GetMetadataOwner(ref ISupportMetadata ppParent)
		{
			throw new Exception( "The method or operation is not implemented." );
		}

		public void GetMetadataType(ref string pVal)
		{
			pVal = "GRIDCONTROL";
		}

		public void SetMetadata(string metadata, int globalInfo, int converting)
		{
			// Unlike the button and group, storing metadata here raises no change notification.
			Metadata = metadata;
		}
		#endregion
	}   
}
