/*
 * Holds the generator's options as plain fields behind properties, and each setter stores the
 * given value unchanged with no validation. Every property carries a Description, the "Advanced"
 * category and a DefaultValue, which designers such as a PropertyGrid read to label the option and
 * to decide whether its value shows as changed from the default.
 */
namespace Vallevan.AddIns.SmartDeviceGenerator
{
    using System.Drawing.Design;
    using System.Windows.Forms.Design;
    using System.ComponentModel;
    using System.Windows.Forms;

	public class WinSettings
	{
		/// <summary>
		/// Each field initializer matches its property's DefaultValue attribute, so if one is
		/// changed without the other, the grid will flag the value as modified or reset it wrongly.
		/// </summary>
		private bool useDataBinding = false;
		private bool useDataSet = false;
		private bool generateForWindowsCE = false;
		private bool addPrintingSupport=false;
		private bool useListView=true;
        bool useCSharpComponents = true;
        private string projectNamespace = "";

		/// <summary>
		/// Does nothing, because every default comes from the field initializers.
		/// </summary>
		public WinSettings()
		{
		}

		[
			DefaultValue(false),
			Description("Use DataBinding in Form Controls."),
			Category("Advanced"),
		]
		public bool UseDataBindingInForm 
		{
			get { return this.useDataBinding; }
			set { this.useDataBinding=value; }
		}
		[
			Description("Use ListView in WorkWith/Providers."),
			Category("Advanced"),
			DefaultValue(true),
		]
		public bool UseListView
		{
			get { return this.useListView; }
			set { this.useListView=value; }
		}

		[
			Description("Use DataSet in ListView."),
			DefaultValue(false),
			Category("Advanced"),
		]
		public bool UseDataSet 
		{
			get { return this.useDataSet; }
			set { this.useDataSet=value; }
		}

        [
			DefaultValue(true),
			Category("Advanced"),
            Description("Use C# components in VB .net ")
        ]
        public bool UseCSharpComponents
        {
            get { return this.useCSharpComponents; }
            set { this.useCSharpComponents= value; }
        }

        [
        Category("Advanced"),
        DefaultValue(""),
        Description("Project Namespace. If the value is blank project name is used.")
        ]
        public string ProjectNamespace
        {
            get { return this.projectNamespace; }
            // Null is stored as is and is not turned into the blank default.
            set { this.projectNamespace = value; }
        }

        [
        Category("Advanced"),
        Description("Generate For Windows CE."),
        DefaultValue(false)
        ]
		public bool GenerateForWindowsCE
		{
			get { return this.generateForWindowsCE; }
			set { this.generateForWindowsCE=value;}
		}

		#region Printing related items
		[
		Description("Add Support for printing using a IPrinterApi interface. Vallevan include an example using PrintPocketCE Api."),
		DefaultValue(false),
		Category("Advanced"),
		]
		public bool AddPrintingSupport
		{
			// Like the other flags, this only records the choice, and nothing in this class acts
			// on it.
			get { return this.addPrintingSupport; }
			set { this.addPrintingSupport=value; }
		}
	    #endregion
		
	}


}
