// Stand-in for the Composite UI Application Block (Microsoft.Practices.CompositeUI): the application
// that builds the root work item, its services and shell, loads the modules and starts.
using System;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
	public abstract class CabApplication<TWorkItem> where TWorkItem : WorkItem, new()
	{
		private TWorkItem m_RootWorkItem;

		public TWorkItem RootWorkItem
		{
			get { return m_RootWorkItem; }
		}

		/// <summary>
		/// Services, then the root work item's own start (the shell), then the modules of the
		/// catalog, then Run of the root work item, then Start.
		/// </summary>
		public void Run()
		{
			AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
			Builder builder = new Builder();
			AddBuilderStrategies(builder);
			m_RootWorkItem = new TWorkItem();
			m_RootWorkItem.InitializeRootWorkItem(builder);
			AddRequiredServices();
			AddServices();
			OnRootWorkItemInitialized();
			LoadModules();
			m_RootWorkItem.Run();
			Start();
		}

		protected virtual void AddBuilderStrategies(Builder builder)
		{
			builder.Strategies.AddNew<CommandStrategy>(BuilderStage.Initialization);
			builder.Strategies.AddNew<StateStrategy>(BuilderStage.Initialization);
		}

		protected virtual void AddRequiredServices()
		{
			m_RootWorkItem.Services.AddNew<CommandAdapterMapService, ICommandAdapterMapService>();
			m_RootWorkItem.Services.AddNew<UIElementAdapterFactoryCatalog, IUIElementAdapterFactoryCatalog>();
			m_RootWorkItem.Services.AddNew<FileCatalogModuleEnumerator, IModuleEnumerator>();
			m_RootWorkItem.Services.AddNew<ModuleLoaderService, IModuleLoaderService>();
		}

		protected virtual void AddServices()
		{
		}

		protected virtual void OnRootWorkItemInitialized()
		{
		}

		private void LoadModules()
		{
			IModuleEnumerator enumerator = m_RootWorkItem.Services.Get<IModuleEnumerator>(true);
			m_RootWorkItem.Services.Get<IModuleLoaderService>(true).Load(m_RootWorkItem, enumerator.EnumerateModules());
		}

		protected abstract void Start();

		public virtual void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
		}
	}

	public abstract class CabShellApplication<TWorkItem, TShell> : CabApplication<TWorkItem>
		where TWorkItem : WorkItem, new()
	{
		private TShell m_Shell;

		public TShell Shell
		{
			get { return m_Shell; }
		}

		/// <summary>
		/// The shell is built in the root work item, so its workspaces and dependencies join it.
		/// </summary>
		protected override void OnRootWorkItemInitialized()
		{
			BeforeShellCreated();
			m_Shell = RootWorkItem.Items.AddNew<TShell>();
			AfterShellCreated();
		}

		protected virtual void BeforeShellCreated()
		{
		}

		protected virtual void AfterShellCreated()
		{
		}
	}
}
