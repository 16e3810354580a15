/*
 * Loads a typed DataSet through a data adapter that is chosen by type name, and exposes each of
 * its tables as a view for ASP.NET data-bound controls. The adapter type is resolved through
 * BuildManager, or else through a factory type whose "Get" methods return adapter instances.
 * Reload builds an argument array (DataSet first, then the values of the Parameters collection,
 * then the start row and maximum row count when paging) and invokes the selected fill method by
 * reflection. When view state is enabled, the DataSet survives postbacks in view state; when it is
 * disabled, the DataSet is kept in session under a GUID that travels in control state. Setting
 * DataAdapterType to a different type clears the cached adapter, DataSet and fill method, so each
 * of these is rebuilt lazily from the new type.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Design;
using System.Threading;
using System.Web.UI;
using System.Web.UI.Design.WebControls;
using System.Reflection;
using System.Web.UI.WebControls;
using System.Collections;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Security.Permissions;
using System.Web.Compilation;
using System.Collections.Generic;
using Vallevan.Web.DataSource.Design;
using Vallevan.Web.DataSource;

namespace Vallevan.Web.DataSource
{
    /// <summary>
    /// Signature of the Selecting event, which is raised with the evaluated parameter values before
    /// each fill in Reload and before each record count taken through the DataSourceSelectArguments
    /// overload of GetTotalRowCount.
    /// </summary>
    public delegate void VallevanDataSourceSelectingEventHandler(object sender, ObjectDataSourceSelectingEventArgs e);
    /// <summary>
    /// ParseChildren(true) with PersistChildren(false) makes nested markup parse as properties,
    /// which is how the inner Parameters element is read.
    /// </summary>
    [AspNetHostingPermission(SecurityAction.LinkDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    [ToolboxBitmap(typeof(ObjectDataSource))]
    [DefaultProperty("TypeName")]
    [Designer("Vallevan.Web.DataSource.Design.VallevanDataSourceDesigner, Vallevan.Web.DataSource.Design")]
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class VallevanDataSource : DataSourceControl
    {
        public event VallevanDataSourceSelectingEventHandler Selecting;
        /// <summary>
        /// Cache of views keyed by table name. GetView adds an entry only when the DataSet has a
        /// table with that name.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, DataSourceView> m_DataSourceViews
            = new System.Collections.Generic.Dictionary<string, DataSourceView>();
        /// <summary>
        /// Created lazily by the DataSet getter from the adapter's DataSet type, or restored from
        /// view state in LoadViewState or from session in the Load handler.
        /// </summary>
        private DataSet m_DataSet;
        private IDataAdapter m_DataAdapter;
        /// <summary>
        /// Resolved from m_FillMethodName by GetFillMethod, and reset to null whenever
        /// DataAdapterType changes.
        /// </summary>
        private FillMethod m_FillMethod;
        private string m_FillMethodName;
        private Type m_DataAdapterType;
		private bool m_Updatable;
        /// <summary>
        /// Type name of a factory that GetDataAdapterFromFactory instantiates and calls for "Get"
        /// plus an adapter name.
        /// </summary>
        private string m_VallevanDataAdapterFactory;
        /// <summary>
        /// Adapter-specific ordering objects built by SortExpressionToOrderArray and passed to the
        /// adapter's Order property.
        /// </summary>
        private ArrayList m_Order;
        private string m_Filter;
        private bool m_AllowPaging = true;
        /// <summary>
        /// Session key for the DataSet when view state is disabled; it round-trips in control
        /// state.
        /// </summary>
        private string m_DataSourceId;
        /// <summary>
        /// Row count of the root table from the most recent GetTotalRowCount call that concerned
        /// the root table.
        /// </summary>
        private int lastRootRecordCount;
        private bool m_UpdateDatabase;


        /// <summary>
        /// The DataSet has to be restored from session before use and stored again after rendering,
        /// so the control hooks its own Load and Unload events.
        /// </summary>
        public VallevanDataSource()
        {
            base.Unload += new EventHandler(VallevanDataSource_Unload);
            base.Load += new EventHandler(VallevanDataSource_Load);
        }

        /// <summary>
        /// LoadControlState runs before Load on a postback, so m_DataSourceId already holds the
        /// session key here. On the first request there is no key yet, so a new GUID is created and
        /// the DataSet stays null until it is built lazily.
        /// </summary>
        private void VallevanDataSource_Load(object sender, EventArgs e)
        {
            if ((!this.DesignMode) && (!this.EnableViewState))
            {
                if (m_DataSourceId != null)
                {
                    m_DataSet = (DataSet)this.Context.Session[m_DataSourceId];
                }
                else
                {
                    m_DataSourceId = Guid.NewGuid().ToString();
                }
            }
        }

        /// <summary>
        /// Writes the DataSet back under the same key on every request, storing null when none was
        /// created.
        /// </summary>
        private void VallevanDataSource_Unload(object sender, EventArgs e)
        {
            if ((!this.DesignMode) && (!this.EnableViewState))
            {
                this.Context.Session[m_DataSourceId] = m_DataSet;
            }
        }

        /// <summary>
        /// Evaluates the parameters after the page has loaded. A changed value raises
        /// ParametersChanged, which reaches OnParametersChanged and then makes every view raise its
        /// changed event.
        /// </summary>
        private void OnPageLoadComplete(object sender, EventArgs e)
        {
            Parameters.UpdateValues(this.Context, this);
        }

        protected override void OnInit(EventArgs e)
        {
            // Registering for control state is required for SaveControlState and LoadControlState
            // to be called, and those two carry the session key.
            this.Page.LoadComplete += new EventHandler(OnPageLoadComplete);
            this.Page.RegisterRequiresControlState(this);
            base.OnInit(e);
        }


        /// <summary>
        /// Sets or gets the value which indicates if rows can be inserted, updated and deleted.
        /// </summary>
        [Category("ValleVan")]
        public bool Updatable {
            get {
                return m_Updatable;
            }
            set {
                m_Updatable = value;
            }
        }

        /// <summary>
        /// Sets or gets the type name of the factory used to create data adapters.
        /// </summary>
        public string VallevanDataAdapterFactory {
            get {
                return m_VallevanDataAdapterFactory;
            }
            set {
                m_VallevanDataAdapterFactory = value;
            }
        }

        /// <summary>
        /// Returns null when the factory type cannot be resolved. Otherwise it creates the factory
        /// with its parameterless constructor and calls its public, parameterless method "Get" +
        /// className; for example, "OrdersAdapter" calls GetOrdersAdapter.
        /// </summary>
        private object GetDataAdapterFromFactory(string className) {
            object dataAdapter = null;
            Type factory = BuildManager.GetType(m_VallevanDataAdapterFactory, false);

            if (factory != null) {
                object factoryInstance = Activator.CreateInstance(factory);
                dataAdapter = factory.GetMethod("Get" + className).Invoke(factoryInstance, null);
            }
                            
            return dataAdapter;
        
        }

        /// <summary>
        /// Sets or gets the full type name of the data adapter.
        /// </summary>
        [Category("ValleVan")]
        [Editor(typeof(Vallevan.Web.DataSource.Design.DataAdapterTypeEditor), typeof(UITypeEditor))]
        public string VallevanComponent {
            get {

                // Null when no adapter type is set; otherwise the value is the type's full name,
                // without an assembly qualifier.
                if (m_DataAdapterType == null) {
                        return null;
                    }
                
                return m_DataAdapterType.FullName;
            }
            set {
                // Assigning null clears the adapter type, which also clears the cached adapter,
                // DataSet and fill method.
                if (value == null) {
                        DataAdapterType = null;
                    }
                else {

                    // BuildManager is tried first, without throwing; the factory is used only when
                    // the type is not found and a factory name is set.
                    DataAdapterType = BuildManager.GetType(value, false);
                    if (DataAdapterType == null && m_VallevanDataAdapterFactory != null) {
                        // Strips any assembly part and keeps the last dotted segment, e.g.
                        // "My.Data.OrdersAdapter, MyAssembly" gives "My.Data.OrdersAdapter" and
                        // then "OrdersAdapter".
                        string typeName = value.Split(new char[] {','})[0];
                        string dataAdapterName = typeName.Split(new char[] { '.' })[typeName.Split(new char[] { '.' }).Length -1];

                        object dataAdapter = GetDataAdapterFromFactory (dataAdapterName);
                       
                        if (dataAdapter != null) {
                            // The type has to be assigned before m_DataAdapter, because changing
                            // DataAdapterType nulls m_DataAdapter; in this order, the DataAdapter
                            // getter later returns the factory's instance instead of creating a
                            // new one through Activator.
                            DataAdapterType = dataAdapter.GetType();
                            m_DataAdapter = (IDataAdapter)dataAdapter;
                        }
                    }              
                }
            }
        }

        /// <summary>
        /// Sets or gets the name of the fill method used to load the data.
        /// </summary>
        [Category("ValleVan")]
        [Editor(typeof(Vallevan.Web.DataSource.Design.FillMethodTypeEditor), typeof(UITypeEditor))]
        public string FillMethodName
        {
            get
            {
                return m_FillMethodName;
            }
            set
            {
                m_FillMethodName = value;
                if (m_FillMethodName != null) {
                        // GetFillMethod returns null while no DataSet or adapter is available, in
                        // which case the FillMethod getter tries again on a later access.
                        m_FillMethod = GetFillMethod();
                }
            }
        }


        /// <summary>
        /// Gets the fill method that matches FillMethodName.
        /// </summary>
        [Browsable(false)]
        public FillMethod FillMethod {
            get
            {
                // Lazy retry for a name that was assigned before the adapter type, or that was
                // reset by a change of adapter type.
                if (m_FillMethod == null && !string.IsNullOrEmpty(m_FillMethodName)) {
                    m_FillMethod = GetFillMethod();
                }
                return m_FillMethod;
            }
        }


        /// <summary>
        /// Relies on the adapter declaring a nested enum "Attribute" of columns and a nested
        /// "OrderAttribute" with an (Attribute, bool) constructor. For "Name DESC, Id" it yields
        /// Order(Name, false) and Order(Id, true). Field names that do not parse into the enum
        /// (case-insensitive) are skipped by the empty catch. The direction comparison is
        /// case-sensitive, so only an uppercase "DESC" sorts descending. The list is empty when
        /// there is no nested Attribute type.
        /// </summary>
        private ArrayList SortExpressionToOrderArray(string expression) {
            ArrayList ret = new ArrayList();
            Type dataAdapterType = DataAdapter.GetType();
            Type attribute = dataAdapterType.GetNestedType("Attribute");

            if (attribute != null) {
                Type orderAttr = dataAdapterType.GetNestedType("OrderAttribute");
                ConstructorInfo ctor = orderAttr.GetConstructor(new Type[] { attribute, typeof(bool) });

                foreach (string foo in expression.Split(new char[] { ',' })) {
                    string currentField = foo.Trim();
                    string[] fieldParts = currentField.Split(new char[] { ' ' });
                    string attrName = fieldParts[0];
                    string sortOrder = fieldParts.Length > 1 ? fieldParts[1] : "ASC";
                    bool ascending = sortOrder != "DESC";

                    try {
                        object column = Enum.Parse(attribute, attrName, true);
                        object order = ctor.Invoke(new object[] { column, ascending });
                        ret.Add(order);		
                    } catch {}
                }
            }
            return ret;
        }


        /// <summary>
        /// Fills the DataSet through the adapter. Throws when no adapter type or no fill method
        /// name is set, raises Selecting, chooses between the paged and the plain fill method,
        /// pushes Filter and Order onto the adapter, invokes the fill, and sets TotalRowCount when
        /// the caller asked for it.
        /// </summary>
        internal void Reload(DataSourceSelectArguments arguments, bool paging, DataTable dataTable)
        {
            // Reading Parameters creates the collection when needed, and keeping it in _parameters
            // lets the GetTotalRowCount overload that takes DataSourceSelectArguments evaluate it
            // later.
            _parameters = Parameters;
            if (m_DataAdapterType == null)
            {
                throw new ArgumentNullException("Error in DataSource: VallevanComponent was not specified");
            }
            if (String.IsNullOrEmpty(m_FillMethodName))
            {
                throw new ArgumentNullException("Error in DataSource: FillMethodName was not specified.");
            }
            // Evaluates each parameter against the current request; the keys are parameter names,
            // and GetParameterValues matches them to the fill method's parameter names.
            IOrderedDictionary parameterValues = _parameters.GetValues(this.Context, this);

            if (Selecting != null) {
                    Selecting(this, new ObjectDataSourceSelectingEventArgs(parameterValues, arguments, arguments.RetrieveTotalRowCount));
            }

		    // Reading DataAdapter creates the adapter from m_DataAdapterType if it does not exist
		    // yet.
		    Type dataAdapterType = DataAdapter.GetType();

            // only allow paging if the FillMethod Provides semantics for it
            paging &= (FillMethod.GetRecordCount != null) && AllowPaging && paging;

            // Only the root table is paged; a child table is filled unpaged, since its count comes
            // from its loaded rows.
            if (dataTable != null && dataTable.TableName != Util.GetRootTable(DataSet).TableName) {
                paging = false;
            }

            // determine the method to invoke: "Fill" or "FillPaged"
            string methodName = paging ? m_FillMethod.FillPage.Name : m_FillMethod.Fill.Name;

            //Convert params into object array
            object[] parameterValueArray = GetParameterValues(false, paging, arguments.StartRowIndex, arguments.MaximumRows, m_FillMethod.Parameters, parameterValues);
            GetParameterTypes(false, paging, arguments.StartRowIndex, arguments.MaximumRows, m_FillMethod.Parameters, parameterValues);

            // convert sort expression into ordering criteria
            if (!String.IsNullOrEmpty(arguments.SortExpression)) {
                    // A replacement only happens with a non-empty sort expression; otherwise Order
                    // keeps whatever it held before.
                    Order = SortExpressionToOrderArray(arguments.SortExpression);
            }

            // append filter and ordering criteria
            if (dataAdapterType.GetProperty("Filter") != null && !string.IsNullOrEmpty(Filter)) {
                // Filter and Order are set only when the adapter has a property of that name, and
                // they are set before the fill method runs so that the fill can use them.
                dataAdapterType.InvokeMember("Filter", BindingFlags.NonPublic | BindingFlags.SetProperty | BindingFlags.Instance, null, DataAdapter, new object[] { Filter }, Thread.CurrentThread.CurrentCulture);
            }

            if (dataAdapterType.GetProperty("Order") != null && Order != null && Order.Count > 0) {
                dataAdapterType.InvokeMember("Order", BindingFlags.NonPublic | BindingFlags.SetProperty | BindingFlags.Instance, null, DataAdapter, new object[] { Order }, Thread.CurrentThread.CurrentCulture);
            }

		    // invoke the fill method
		    dataAdapterType.InvokeMember(methodName,
			    BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod,
			    null, DataAdapter, parameterValueArray, Thread.CurrentThread.CurrentCulture);

            if (arguments.RetrieveTotalRowCount) {
                    // This goes through the same counting path as ExecuteSelect when there are
                    // pending changes, so lastRootRecordCount is refreshed here too.
                    arguments.TotalRowCount = GetTotalRowCount(dataTable, parameterValues);
            }
	    }

        public int GetLastRootRecordCount() {
                return lastRootRecordCount;
        }

        /// <summary>
        /// Returns 0 when no parameter collection exists yet, as happens before Parameters is first
        /// read. Otherwise it raises Selecting so handlers can adjust the values, then counts.
        /// </summary>
        internal int GetTotalRowCount(DataTable dataTable, DataSourceSelectArguments arguments) {
            if (_parameters == null) {
                    return 0;
            }

            IOrderedDictionary parameterValues = _parameters.GetValues(this.Context, this);

            if (Selecting != null) {
                    Selecting(this, new ObjectDataSourceSelectingEventArgs(parameterValues, arguments, arguments.RetrieveTotalRowCount));
            }

            return GetTotalRowCount(dataTable, parameterValues);

        }


        /// <summary>
        /// The count comes from one of three sources: the loaded rows of a child table; the root
        /// table's loaded rows when the fill method has no record-count method; or the record-count
        /// method, invoked with only the fill parameters, e.g. [customerId] instead of [DataSet,
        /// customerId].
        /// </summary>
        internal int GetTotalRowCount(DataTable dataTable, IOrderedDictionary parameterValues)
        {
            int rowCount;

            if (dataTable != null && dataTable.TableName != Util.GetRootTable(DataSet).TableName) {
                rowCount = dataTable.Rows.Count;
            }
            else if (FillMethod.GetRecordCount == null) {
                rowCount = Util.GetRootTable(DataSet).Rows.Count;
            }
            else {
                rowCount = (Int32)DataAdapter.GetType().InvokeMember(m_FillMethod.GetRecordCount.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, DataAdapter,
                    GetParameterValues(true, false, 0, 0, m_FillMethod.Parameters, parameterValues), Thread.CurrentThread.CurrentCulture);
            }

            // Only counts for the root table are cached for GetLastRootRecordCount; a null
            // dataTable stands for the root table.
            if (dataTable == null || dataTable.TableName == Util.GetRootTable(DataSet).TableName) {
                lastRootRecordCount = rowCount;
            }

            return rowCount;
        }

		/// <summary>
		/// Specifies if the DataAdapter should write the changes into the database, or not.
		/// </summary>
		public bool UpdateDatabase {
			// When true, the views call Update after each insert, update or delete.
			get { return m_UpdateDatabase; }
			set { m_UpdateDatabase = value; }
		}

        /// <summary>
        /// Specifies whether or not paging support for the FillMethod
        /// </summary>
        public bool AllowPaging {
            get { return m_AllowPaging; }
            set { m_AllowPaging = value; }
        }

        [Browsable(false)]
        public ArrayList Order {
            // Holds the objects built by SortExpressionToOrderArray; Reload passes the list on
            // only when it is non-empty.
            get { return m_Order; }
            set { m_Order = value; }
        }

        [Browsable(false)]
        public string Filter {
            // Passed unchanged to the adapter's Filter property by Reload when it is non-empty.
            get { return m_Filter; }
            set { m_Filter = value; }
        }

        /// <summary>
        /// Gets the DataSet filled by the data adapter, creating it when needed.
        /// </summary>
        [Browsable(false)]
        public DataSet DataSet {
            // Null when no adapter exists or when Util.GetDataSetType finds no DataSet type;
            // otherwise the instance is created once and kept until the adapter type changes.
            get {
                if (m_DataSet == null && DataAdapter != null) {
                    Type t = Util.GetDataSetType(DataAdapter);

                    if (t != null) {
                        m_DataSet = (DataSet)Activator.CreateInstance(t);
                    }
                }
                return m_DataSet;
            }
        }

        /// <summary>
        /// Sets or gets the whole Type name of the TableAdapter.
        /// If the current is changed, we must set to null all related properties.
        /// </summary>
        [Browsable(false)]
        public Type DataAdapterType {
            get {
                return m_DataAdapterType;
            }
            internal set {
                // Assigning the same type keeps the cached adapter, DataSet and fill method; only
                // a different type clears them.
                if (value != m_DataAdapterType) {
                    m_DataAdapter = null;
                        m_DataSet = null;
                    m_FillMethod = null;
                }
                m_DataAdapterType = value;
            }
        }


        /// <summary>
        /// Writes the changes of the DataSet through the data adapter.
        /// </summary>
        public void Update() {
	        // If Update throws InvalidOperationException, the adapter type recorded in the
	        // DataSet's "NameSpace" and "DataAdapterName" extended properties is used, e.g.
	        // "My.Data" + "." + "OrdersAdapter". When that differs from the current adapter, it is
	        // created through BuildManager or else the factory and used for the update. Otherwise,
	        // or if neither source yields an adapter, the exception is rethrown.
	        try {
                DataAdapter.Update(DataSet);
            }
            catch (InvalidOperationException) {
                string dataAdapterType = DataSet.ExtendedProperties["NameSpace"].ToString() + "." + DataSet.ExtendedProperties["DataAdapterName"].ToString();
                if (DataAdapter.GetType().FullName != dataAdapterType) {
                    
                    Type old = BuildManager.GetType(dataAdapterType, false);
                    if (old != null) {
                        IDataAdapter dataAdapter = (IDataAdapter)Activator.CreateInstance(old);
                        dataAdapter.Update(DataSet);
                    }
                    else {
                        object dataAdapter = GetDataAdapterFromFactory(DataSet.ExtendedProperties["DataAdapterName"].ToString());
                            
                        if (dataAdapter != null) {
                            IDataAdapter dataAdapterDNET = (IDataAdapter)dataAdapter;
                            dataAdapterDNET.Update(DataSet);
                        }
                        else {
                            throw;
                        }
                    }
                
                }
                else {
                    throw;
                }
            }


        }

        /// <summary>
        /// Public way to set the adapter type, since the DataAdapterType setter is internal; the
        /// same reset of cached objects applies.
        /// </summary>
        public void SetDataAdapterType(Type dataAdapterType) {
            DataAdapterType = dataAdapterType;
        }

        /// <summary>
        /// Gets the data adapter to use.
        /// Returns null if none TableAdapter name is set.
        /// </summary>
        internal IDataAdapter DataAdapter {
            // Created with the type's parameterless constructor on first access and reused until
            // the type changes, unless the VallevanComponent setter already stored a factory
            // instance.
            get {
                if (m_DataAdapter == null && m_DataAdapterType != null) {
                    m_DataAdapter = (IDataAdapter)Activator.CreateInstance(m_DataAdapterType);
                }
                return m_DataAdapter;
            }
        }


        internal void RaiseChangedEvent() {
            // Calling GetView for each table also creates and caches a view for any table that has
            // none yet.
            if (DataSet != null) {
                foreach (DataTable table in DataSet.Tables) {
                    ((VallevanDataSourceView)GetView(table.TableName)).RaiseChangedEvent();
                }
            }
        }

        [Browsable(false)]
        public string DefaultView
        {
            get {
                // The root table, as chosen by Util.GetRootTable, is the view used when a control
                // asks for no view name.
                return (DataSet != null ? Util.GetRootTable(DataSet).TableName : string.Empty);
            }
        }

        /// <summary>
        /// An empty name means the root table. Without a DataSet, a fresh, uncached view with no
        /// table name is returned. An unknown table name returns null.
        /// </summary>
        protected override DataSourceView GetView(string viewName)
        {
            DataSourceView view = null;

            if (string.IsNullOrEmpty(viewName)) {
                viewName = DefaultView;
            }

            if (DataSet == null) {
                return new VallevanDataSourceView(this, null);
            }
            else
            {
                if (!m_DataSourceViews.ContainsKey(viewName))
                {
                    if (DataSet.Tables[viewName] != null)
                    {
                        view = new VallevanDataSourceView(this, viewName);
                        m_DataSourceViews.Add(viewName, view);
                    }
                }
                else
                    view = m_DataSourceViews[viewName];

                return view;
            }
        }

        public System.Collections.ICollection GetViewNamesInternal()
        {
            return GetViewNames();
        }

        /// <summary>
        /// One entry per table, in the DataSet's table order; it reads DataSet.Tables, so it needs
        /// a DataSet.
        /// </summary>
        protected override System.Collections.ICollection GetViewNames()
        {
            String[] viewNames = new String[DataSet.Tables.Count];
            int i = 0;

            foreach (DataTable item in DataSet.Tables)
            {
                viewNames[i++] = item.TableName;
            }

            return viewNames;
        }


        /// <summary>
        /// Expects the Pair(base state, parameter state) produced by SaveViewState. The parameter
        /// state is loaded before the base state. When the control is updatable with view state on,
        /// the DataSet stored under UniqueID replaces the current one.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            object baseState = null;
            if (savedState != null)
            {
                // Load the base state, which contains the
                // view state information that should be restored.
                // This includes any parameter state.
                Pair pair = (Pair)savedState;
                baseState = pair.First;
                if (pair.Second != null)
                    ((IStateManager)Parameters).LoadViewState(pair.Second);
            }

            base.LoadViewState(baseState);

            if (m_Updatable && EnableViewState) {
                DataSet tableSet = (DataSet)ViewState[UniqueID];

                if (tableSet != null) {
                    m_DataSet = tableSet;
                }
            }
        }


        /// <summary>
        /// With view state off, control state carries only the session key; otherwise the base
        /// control state is used.
        /// </summary>
        protected override object SaveControlState() {
            if (!this.EnableViewState) {
                return m_DataSourceId;
            }
            return base.SaveControlState();
        }


        /// <summary>
        /// Mirrors SaveControlState: the saved object is read as the session key only when view
        /// state is off.
        /// </summary>
        protected override void LoadControlState(object savedSate) {
            
            if (savedSate != null && !this.EnableViewState) {
                m_DataSourceId = (string)savedSate;
            }
        }


        /// <summary>
        /// For an updatable control with view state on, the DataSet itself is put into ViewState
        /// under UniqueID; this happens before base.SaveViewState so it gets included. With view
        /// state off, only a session key is ensured. Null is returned when neither the base nor the
        /// parameters have state.
        /// </summary>
        protected override object SaveViewState()
        {
            if (m_Updatable)
            {
                if (this.EnableViewState)
                    this.ViewState[this.UniqueID] = m_DataSet;
                else
                {
                    if (m_DataSourceId == null)
                        m_DataSourceId = Guid.NewGuid().ToString();

                    ViewState["dataSourceId"] = m_DataSourceId;
                }
            }

            
            object baseState = base.SaveViewState();            
            object parametersState = null;

            if (_parameters != null)
            {
                parametersState = ((IStateManager)_parameters).SaveViewState();
            }

            // Save the base state and any parameter state.
            if (baseState != null || parametersState != null)
                return new Pair(baseState, parametersState);
            else
                return null;
        }

        /// <summary>
        /// The parameter collection is tracked together with the control so that its later changes
        /// are saved; the Parameters getter does the same for a collection created after tracking
        /// began.
        /// </summary>
        protected override void TrackViewState()
        {
            base.TrackViewState();
            if (_parameters != null)
            {
                ((IStateManager)_parameters).TrackViewState();
            }
        }




		/// <summary>
		/// Linear search by exact, case-sensitive name; returns null when nothing matches or when
		/// GetFillMethods returns an empty array.
		/// </summary>
		internal FillMethod GetFillMethod() {
			foreach (FillMethod fillMethod in GetFillMethods()) {
				if (fillMethod.Name == m_FillMethodName) {
					return fillMethod;
				}
			}
			return null;
		}


		public FillMethod[] GetFillMethods() {
            // An empty array rather than null, so callers can enumerate without checking.
            if (DataSet == null || DataAdapter == null)
                return new FillMethod[0];
            return FillMethod.CreateFillMethods(DataAdapterType, DataSet);
        }


        /// <summary>
        /// Makes the Parameters collection match m_FillMethod's parameters, so the fill method must
        /// already be resolved. Missing parameters are added with a TypeCode from
        /// Util.GetTypeCodeForType. Extra parameters are first collected and then removed, so the
        /// collection is not changed while it is being enumerated. Adding uses the collection's
        /// name indexer, while removal compares names case-insensitively.
        /// </summary>
        public void MergeParameters()
        {
            bool found;
            IList<Parameter> toRemove;

            // make sure all the fill method parameters exist in our collection
            foreach (ParameterInfo par in m_FillMethod.Parameters)
            {
                if (Parameters[par.Name]== null)
                {
                    Parameters.Add(new Parameter(par.Name, Util.GetTypeCodeForType(par.ParameterType)));
                }
            }

            // find parameters that have no corresponding fill method parameter
            toRemove = new List<Parameter>();
            foreach (Parameter par in Parameters)
            {
                found = false;
                foreach (ParameterInfo parInfo in m_FillMethod.Parameters)
                {
                    if (par.Name.ToLower() == parInfo.Name.ToLower())
                    {
                        found = true;
                        break;
                    }
                }
                if (found == false)
                {
                    toRemove.Add(par);
                }
            }

            // and remove them
            foreach (Parameter par in toRemove)
            {
                Parameters.Remove(par);
            }
        }

        /// <summary>
        /// Re-raises parameter changes as view changes, so bound controls rebind.
        /// </summary>
        private void OnParametersChanged(object sender, EventArgs e)
        {
            RaiseChangedEvent();
        }



		/// <summary>
		/// Value passed for a fill parameter that has no value, e.g. 0 for int, "" for string or
		/// Guid.Empty; any type not listed gets null.
		/// </summary>
		private static object GetEmptyValue(Type type) {
			if (type == typeof(short)) {
				return (short)0;
			} else if (type == typeof(int)) {
				return (int)0;
			} else if (type == typeof(long)) {
				return (long)0;
			} else if (type == typeof(float)) {
				return (float)0;
			} else if (type == typeof(double)) {
				return (double)0;
			} else if (type == typeof(decimal)) {
				return new decimal(0);
			} else if (type == typeof(string)) {
				return "";
			} else if (type == typeof(DateTime)) {
				return DateTime.MinValue;
			} else if (type == typeof(Guid)) {
				return Guid.Empty;
			}
			return null;
		}

        /// <summary>
        /// Lays out the reflection argument array. For a fill with parameters (customerId, status)
        /// and paging, this gives [DataSet, customerId, status, start, max], length 5. For a record
        /// count it gives [customerId, status], with no DataSet slot and no paging slots.
        /// </summary>
        private object[] GetParameterValues(bool recordCount, bool fillPage, int start, int max, ParameterInfo[] methodParameters, IOrderedDictionary parameterValues)
		{
            int collectionSize = methodParameters.Length;
            int paramCount = (recordCount) ? 0 : 1;
            object[] ret = new object[collectionSize + paramCount + (fillPage ? 2 : 0)];
			int offset = recordCount ? 0 : 1;

            // parameter array - first from the supplied methodParameters array
            foreach (ParameterInfo info in methodParameters)
            {
                // Looks the value up first with the name's first letter capitalized ("customerId"
                // becomes "CustomerId") and falls back to the name as declared.
                string name = info.Name.Substring(0, 1).ToUpper() + info.Name.Substring(1);
                if (parameterValues.Contains(name) == false)
                    name = info.Name;

                if (parameterValues.Contains(name) && parameterValues[name] != null)
                {
					// Conversions are tried in order: case-insensitive enum parse, exact type
					// match, Guid from a string, and finally Convert.ChangeType, which throws when
					// the value cannot be converted.
					if (info.ParameterType.IsEnum && parameterValues[name] != null) {
						ret[offset++] = Enum.Parse(info.ParameterType, parameterValues[name].ToString(), true);
					} else if (parameterValues[name].GetType() == info.ParameterType) {
						ret[offset++] = parameterValues[name];
					} else if (info.ParameterType == typeof(Guid) && parameterValues[name] is string) {
						ret[offset++] = new Guid((string)parameterValues[name]);
					} else {
                        object newVal = Convert.ChangeType(parameterValues[name], info.ParameterType);
						ret[offset++] = newVal;
					}
                }
                else
                {
					ret[offset++] = GetEmptyValue(info.ParameterType);
                }
            }

            // Slot 0 was skipped by the offset, so the DataSet fills it here.
            if (!recordCount) {
                    ret[0] = DataSet;
            }

			// The start row and maximum rows always occupy the last two slots, after all method
			// parameters.
			if (fillPage) {
				ret[ret.Length - 2] = start;
				ret[ret.Length - 1] = max;
			}

			return ret;
        }


		/// <summary>
		/// Produces the types for the same layout as GetParameterValues, slot for slot.
		/// </summary>
		private Type[] GetParameterTypes(bool recordCount, bool fillPage, int start, int max, ParameterInfo[] methodParameters, IOrderedDictionary parameterValues) {
            int collectionSize = methodParameters.Length;
            int paramCount = (recordCount) ? 0 : 1;
			Type[] ret = new Type[collectionSize + paramCount + (fillPage ? 2 : 0)];
			int offset = recordCount ? 0 : 1;

			foreach (ParameterInfo info in methodParameters) {
				ret[offset++] = info.ParameterType;
			}

			if (!recordCount) {
				ret[0] = DataSet.GetType();
			}

			if (fillPage) {
				ret[ret.Length - 2] = typeof(int);
				ret[ret.Length - 1] = typeof(int);
			}

			return ret;
		}


        /// <summary>
        /// Gets the parameters passed to the fill method.
        /// </summary>
        [MergableProperty(false)]
        [Editor(typeof(ParameterCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue(null)]
        [Category("Data")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ParameterCollection Parameters {
            // Created on first access and subscribed to ParametersChanged; if the control is
            // already tracking view state, the new collection starts tracking at once.
            get {
                if (_parameters == null) {
                    _parameters = new ParameterCollection();
                    _parameters.ParametersChanged += OnParametersChanged;

                    if (IsTrackingViewState)
                        ((IStateManager)_parameters).TrackViewState();
                }
                return _parameters;
            }
        }
        private ParameterCollection _parameters;




    }
}
