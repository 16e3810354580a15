/*
 * Makes a push button that the layout editor can place, select and tag with metadata. Selecting it
 * hands a property adapter over a fixed list of property names to the caller. Metadata is a plain
 * string field, and storing it through SetMetadata raises PropertyChanged. The type tag and icon
 * let metadata and toolbox code recognise the control.
 */
using System;
using Vallevan.Patterns;
using Vallevan.AddIns.Definition;
using System.Windows.Forms;
using Vallevan.LayoutEditor.Controls;
using Jalnora.Common.Properties;
using Interop.Vallevan;

namespace Vallevan.Editors.Layout.Controls
{
	public class ButtonControl : Button, ISelectableControl, ISupportMetadata, ISupportMetadataUI
	{
		public ButtonControl()
		{
			// AutoSize lets the button resize to its Text when the Text is edited through the
			// selection adapter.
			AutoSize = true;
			UseVisualStyleBackColor = true;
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
			// The adapter is limited to these four names, so a property view built from the
			// selection offers only them.
			return new PropertyAdapter( this, new string[] { "Name", "Text", "ColumnSpan", "RowSpan" } );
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

		/// <summary>
		/// The metadata name is always the control's Name, so renaming the control renames its
		/// metadata entry.
		/// </summary>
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
			pVal = "BUTTONCONTROL";
		}

		public void SetMetadata( string metadata, int globalInfo, int converting )
		{
			Metadata = metadata;
			// Handlers receive this control as sender and null as the event args, so they must not
			// read the args.
			OnPropertyChanged( this, null );
		}

		public System.Drawing.Image GetIcon()
		{
			// The icon resource is asked for at 16 by 16 pixels before it is converted to a
			// bitmap.
			return new System.Drawing.Icon( Vallevan.Layouts.Resources.Images.ButtonControl, 16, 16 ).ToBitmap();
		}
      
		public event EventHandler PropertyChanged;
		private void OnPropertyChanged( object sender, EventArgs args )
		{
			// The null check skips raising the event when no handler is subscribed.
			if( PropertyChanged != null )
				PropertyChanged( sender, args );
		}

		#endregion
   }
}
