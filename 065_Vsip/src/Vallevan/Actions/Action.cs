using System;
using Interop.Vallevan;
using Vallevan.AddIns.Definition;
using Microsoft.VisualStudio.Shell.Interop;
using System.Drawing;

namespace Vallevan.Actions
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Action : ISupportMetadata, ISupportMetadataUI, IProvidePropertyBuilder
    {
        #region Private Fields

        private string applyToField;

        private string imageField;

        private string descriptionField;

        private string typeField;

        private string nameField;

        private bool useInSetField;

        string metadata;

        #endregion

        #region Properties

        /// <remarks/>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.ComponentModel.BrowsableAttribute(false)]
        public string ApplyTo {
            get {
                return this.applyToField;
            }
            set {
                this.applyToField = value;
            }
        }

        /// <remarks/>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.ComponentModel.BrowsableAttribute(true)]
        public string ImagePath {
            get {
                return this.imageField;
            }
            set {
                this.imageField = value;
            }
        }

        /// <remarks/>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.ComponentModel.BrowsableAttribute(false)]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        /// <remarks/>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.ComponentModel.BrowsableAttribute(false)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [System.ComponentModel.BrowsableAttribute(false)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool UseInSet {
            get {
                return this.useInSetField;
            }
            set {
                this.useInSetField = value;
            }
        }

        [System.ComponentModel.BrowsableAttribute(false)]
        public string Metadata {
            get {
                return this.metadata;
            }
            set {
                this.metadata = value;
            }
        }

        #endregion

        #region Events

        public event EventHandler ActionChanged;

        private void OnActionChanged()
        {
            if (ActionChanged != null)
                ActionChanged(this, null);
        }

        #endregion

        #region ISupportMetadata Members

        public object GetBuiltInProperties()
        {
            throw new NotSupportedException();
        }

        public object GetCustomProperties()
        {
            throw new NotSupportedException();
        }

        public string GetMetadata()
        {
            return this.metadata;
        }

        public void GetMetadataName(ref string newName)
        {
            newName = this.Name;
        }

        public void GetMetadataOwner(ref Interop.Vallevan.ISupportMetadata ppParent)
        {
            throw new NotSupportedException();
        }

        public void GetMetadataType(ref string pVal)
        {
            pVal = "ACTION";
        }

        public void SetMetadata(string metadata, int globalInfo, int converting)
        {
            this.metadata = metadata;
            this.OnActionChanged();
            this.OnPropertyChanged(this, null);
        }

        #endregion

        #region ISupportMetadataUI Members

        public Image GetIcon()
        {
            return Vsip.CalviZo.Icons.event256.ToBitmap();
        }

        #endregion

        #region ISupportProperties Members

        public event EventHandler PropertyChanged;

        private void OnPropertyChanged(object sender, EventArgs args)
        {
            if (PropertyChanged != null)
                PropertyChanged(sender, args);
        }

        #endregion

        #region IProvidePropertyBuilder Members

        public int ExecuteBuilder(int dispid, string bstrGuidBldr, object pdispApp, IntPtr hwndBldrOwner, ref object pvarValue, out bool pfRetVal)
        {

            throw new Exception("The method or operation is not implemented.");

        }

        public int MapPropertyToBuilder(int dispid, ref int pdwCtlBldType, ref string pbstrGuidBldr, out bool pfRetVal)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
