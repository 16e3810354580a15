/*
 * Provides a group box that the layout editor uses as a container holding one Table of child
 * controls. MainTable replaces everything inside the box with that table. Accept walks the box for
 * a visitor, announcing entry and exit around the visit of the box and of each visitable control
 * in the table. Metadata is a plain string field, and SetMetadata raises PropertyChanged after
 * storing it.
 */
using System;
using Vallevan.Patterns;
using System.Windows.Forms;
using Vallevan.LayoutEditor.Controls;
using System.Drawing;
using Jalnora.Common.Properties;
using Interop.Vallevan;
using Vallevan.AddIns.Definition;

namespace Vallevan.Editors.Layout.Controls
{
	public class Group : GroupBox, ISelectableControl, IVisitable, ISupportMetadata, ISupportMetadataUI
	{
		public Group()
		{
			// Starts at 400 by 300; AutoSize can still grow the box to fit its contents.
			AutoSize = true;
			Width = 400;
			Height = 300;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region ISelectableControl Members

		public object GetSelection()
		{
			return new PropertyAdapter( this, new string[] { "Name", "Text", "ColumnSpan", "RowSpan" } );
		}

		#endregion

		#region IVisitable Members

		public void Accept( IVisitor visitor )
		{
			// Entering before and leaving after the children lets the visitor track how deeply
			// containers are nested.
			visitor.EnterVisitor( this );
			visitor.Visit( this );
			if( Controls.Count > 0 )
			{
				// The first child is read as a Table, which matches the single control that
				// MainTable adds.
				Table tb = Controls[0] as Table;
				foreach( Control ctrl in tb.Controls )
				{
					// Child controls that do not implement IVisitable are skipped.
					IVisitable vis = ctrl as IVisitable;
					if( vis != null )
						vis.Accept( visitor );
				}
			}
			visitor.LeaveVisitor( this );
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

		public void GetMetadataName( ref string NewName )
		{
			NewName = Name;
		}

		[CLSCompliant( false )]
		public void GetMetadataOwner( ref ISupportMetadata ppParent )
		{
			throw new Exception( "The method or operation is not implemented." );
		}

		public void GetMetadataType( ref string pVal )
		{
			pVal = "GROUPCONTROL";
		}

		public void SetMetadata( string metadata, int globalInfo, int converting )
		{
			Metadata = metadata;
			// Handlers receive this group as sender and null as the event args.
			OnPropertyChanged( this, null );
		}

		public System.Drawing.Image GetIcon()
		{
			// This icon resource is converted to a bitmap at its own size, with no size requested.
			return Vallevan.Layouts.Resources.Images.GroupControl.ToBitmap();
		}


		public event EventHandler PropertyChanged;
		private void OnPropertyChanged( object sender, EventArgs args )
		{
			if( PropertyChanged != null )
				PropertyChanged( sender, args );
		}

		#endregion
		
		private Table table;
		public Table MainTable
		{
			get { return table; }
			set 
			{ 
				table = value;
				
				// Clearing before adding keeps the table as the only child, which is what Accept
				// reads as Controls[0].
				Controls.Clear();
				Controls.Add( value );
				// Fill docking makes the table take up the whole client area of the group box.
				table.Dock = DockStyle.Fill;
				table.BackColor = Color.MistyRose;
				table.Width = 400;
				table.Height = 300;
			}
		}
	}
}
