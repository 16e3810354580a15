namespace Vallevan.AddIns.AddInsInterface
{
	using System;
	using Vallevan.Metadata;
	using Vallevan.AddIns.Definition;
    using Vallevan.AddIns.Helper;


	/// <summary>
	/// This class contains all the fields that can be needed in the generation process.
	/// </summary>
	[Serializable]
	public class Settings
	{
		/// <summary>
		/// Kept parameterless so serialization and callers can build an empty instance and fill
		/// fields afterwards.
		/// </summary>
		public Settings()
		{
		}
		public BusinessFramework BusinessFramework;

		public FrameworkObject[] SelectedObjects;

		public AddInsInfo AddInsInfo;

		public IProject DataAdaptersProject;

		public IProject DataSetsProject;

		public AddInDefinition AddInDefinition;

		public Jalnora.Helper.PropertyTable PropertyBag;

		public string TemplatesPath;

		/// <summary>
		/// Typed as Object, so plug-ins must cast it themselves.
		/// </summary>
		public Object RunnerContext;

		public IProject VallevanProject;

		/// <summary>
		/// Defaults to true: the field initializer runs on every construction, so a plug-in sees
		/// true unless the workbench explicitly sets it false.
		/// </summary>
		public bool UseVSProjectManager = true;
	}
}
