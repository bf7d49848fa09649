/*
 * Lets the user pick, edit and save named filter schemes for one or more report data sources, and
 * hands the chosen condition, filter, column, sort and advanced settings back to the caller. The
 * caller sets ParseFiltrate or ParseFiltrates, plus flags such as UseStatus and UseFilterGrid,
 * before the form loads. On Load, InitData trims the tab set to each tab's visibility, creates the
 * condition and advanced editors by reflection, fills the scheme grid from the IConditionOfSelect
 * service and focuses a default scheme. Each focus change rebuilds _outParseFiltrates from the
 * stored scheme row and binds the editors. A data-source switch captures the editors
 * (EditValueChanging) and then rebinds them (EditValueChanged). Saving, renaming, deleting and
 * publishing go through the service and refresh the grid, while OK validates every tab and exposes
 * the first collected output through the ParseFiltrate getter.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Kingdee.K3.HR.ClientCommon.FactoryService;
using Kingdee.K3.HR.ClientCommon.Public;
using Kingdee.K3.HR.Common;
using Kingdee.K3.HR.Common.Resource;
using Kingdee.K3.HR.HRControl.Property;
using Kingdee.K3.HR.HRControl.UserControl;
using Kingdee.K3.HR.BusinessFacade.Interface;

namespace Kingdee.K3.HR.ClientCommon.ReportCase
{
    /// <summary>
    /// 条件选择器
    /// </summary>
    public partial class FrmConditionOfSelect : DevExpress.XtraEditors.XtraForm
    {
        #region private fields

        /// <summary>
        /// Backing value for OwnerMenuID; the setter also copies it into filtrateSelector1.
        /// </summary>
        System.Guid _ownerMenuID = System.Guid.Empty;

        /// <summary>
        /// Returned by the read-only reportSql property; starts as an empty string and no method
        /// here assigns it.
        /// </summary>
        private String _reportSql = String.Empty;
        #endregion

        #region public property

        /// <summary>
        /// 当前用户ID
        /// </summary>
        private Guid _currentUserID;

        /// <summary>
        /// Data-source key last read from lookDataSource by InitDataBySchemaName.
        /// </summary>
        private String _schemaName;

        /// <summary>
        /// Remoting proxy for the scheme store, created in the constructor. Every scheme read or
        /// write goes through it: list, create, update, drop, default flag, public flag and status
        /// flags. SetPublic replaces it with a fresh proxy.
        /// </summary>
        private IConditionOfSelect _iCondition;

        /// <summary>
        /// 归属菜单ID
        /// </summary>
        public Guid OwnerMenuID
        {
            // The setter writes through to filtrateSelector1, so the form and the filter editor
            // hold the same menu id. The getter reads only the form field.
            set
            {
                _ownerMenuID = value;
                filtrateSelector1.OwnerMenuID = _ownerMenuID;
            }
            get
            {
                return _ownerMenuID;
            }
        }

        /// <summary>
        /// Editor hosted in pnlAdvance, seen through IAdvanceTab. It is null until a visible
        /// advanced tab creates one, and also when the created control does not implement the
        /// interface, because of the as-cast.
        /// </summary>
        private IAdvanceTab _iAdvanceTab;
        /// <summary>
        /// Same role for the control hosted in pnlCondition. UpdateCase, SaveOtherCase and
        /// GetOutData skip its checks when it is null.
        /// </summary>
        private IAdvanceTab _conditionTable;

        /// <summary>
        /// Copied from chkDefualtCase.Checked each time a scheme is bound, saved or made public.
        /// </summary>
        private bool _isSetDefualt = false;

        /// <summary>
        /// Input description of the data source being edited. Tab visibility and the editors'
        /// column sets are read from it, and InintSchemaData and InitDataBySchemaName replace it
        /// when the source changes.
        /// </summary>
        private ParseFiltrate _parseFiltrate = null;

        /// <summary>
        /// Output handed back by the ParseFiltrate getter. It is set to item 0 of
        /// _outParseFiltrates on the OK paths and reset to an empty instance whenever grid focus
        /// moves to a row.
        /// </summary>
        private ParseFiltrate _outParseFiltrate = null;

        /// <summary>
        /// 设置时为输入的筛选条件类，读取时为输出的筛选条件类
        /// </summary>
        public ParseFiltrate ParseFiltrate
        {
            // Get and set touch different fields. Assigning stores the input, reading returns the
            // output, so a read right after an assignment does not return the assigned object.
            get { return _outParseFiltrate; }
            set { _parseFiltrate = value; }
        }

        /// <summary>
        /// While true, both lookDataSource handlers do nothing. InitData sets EditValue before
        /// clearing this flag, so its initial source selection triggers no capture or rebind. The
        /// flag stays true when there is only one data source.
        /// </summary>
        private bool isFirstLoad = true;

        /// <summary>
        /// Input collection, one entry per data source. InitData builds it from _parseFiltrate when
        /// the caller supplied only a single input.
        /// </summary>
        private ParseFiltrates _parseFiltrates = null;

        /// <summary>
        /// Output collection keyed by each entry's schemaName (the data source). Every capture
        /// removes the existing entry with the same key and adds the new snapshot, so it holds at
        /// most one snapshot per source.
        /// </summary>
        private ParseFiltrates _outParseFiltrates = null;
        /// <summary>
        /// 设置时为输入的全部筛选方案数据源的集合类，读取时为输出的集合类
        /// </summary>
        public ParseFiltrates ParseFiltrates
        {
            // Same split as ParseFiltrate: assigning sets the input collection, reading returns
            // the output collection.
            get { return _outParseFiltrates; }
            set { _parseFiltrates = value; }
        }

        /// <summary>
        /// When true, OK, Cancel and Exit assign DialogResult, which closes a modal dialog.
        /// InitData forces it to true whenever an input filter exists.
        /// </summary>
        private bool _isPopWind = false;

        /// <summary>
        /// 是否以窗口模式弹出
        /// </summary>
        public bool isPopWind
        {
            get { return _isPopWind; }
            set { _isPopWind = value; }
        }

        /// <summary>
        /// When true, InitData does not auto-focus a personal or default scheme.
        /// </summary>
        private bool _isDisplay = false;

        /// <summary>
        /// 只有方案情况选择
        /// </summary>
        public bool isDisplay
        {
            // Write-only. Only InitData reads the backing field.
            set { _isDisplay = value; }
        }

        /// <summary>
        /// Stored and returned as given; no method here reads it.
        /// </summary>
        private Hashtable _reportColumns;
        /// <summary>
        /// 传入的列头
        /// </summary>
        public Hashtable reportColumns
        {
            get { return _reportColumns; }
            set { _reportColumns = value; }
        }

        /// <summary>
        /// Besides the setter, GetCurOutParse overwrites this with projectTable1.projectDatas every
        /// time the column tab is visible during a capture.
        /// </summary>
        private ProjectDatas _reportDisaplyColumns;
        /// <summary>
        /// 生成的列头
        /// </summary>
        public ProjectDatas reportDisaplyColumns
        {
            get { return _reportDisaplyColumns; }
            set { _reportDisaplyColumns = value; }
        }
        /// <summary>
        /// Read by InitData in normal (non-status) mode. When true it shows btnSetPublic and the
        /// scheme-type column; otherwise both stay hidden.
        /// </summary>
        private bool containSetPublicFunction = false;
        /// <summary>
        /// 增加'设为公用'功能菜单
        /// </summary>
        public bool ContainSetPublicFunction
        {
            get { return containSetPublicFunction; }
            set { containSetPublicFunction = value; }
        }

        /// <summary>
        /// 主使用的报表
        /// </summary>
        public string reportSql
        {
            // Returns _reportSql unchanged.
            get { return _reportSql; }
        }

        private string _selectedSchemaName;
        /// <summary>
        /// 当前选择的方案
        /// </summary>
        public string SelectedSchemaName
        {
            get
            {
                // FocusedRowHandle is negative when the grid has no focused data row. In that case
                // the last stored value (possibly set by the caller) is returned.
                if (gridView1.FocusedRowHandle > -1)
                {
                    // Reading refreshes the field from the focused grid row. A name the caller set
                    // before loading therefore lasts only until a row gets focus, though InitData
                    // uses it once at the end to refocus.
                    _selectedSchemaName = gridView1.GetDataRow(gridView1.FocusedRowHandle)["SchemaNameText"].ToString();
                }
                return _selectedSchemaName;
            }
            set
            {
                _selectedSchemaName = value;
            }
        }

        /// <summary>
        /// Switches the form into status mode: InitData shows the Status checkbox column and hides
        /// OK/Cancel, and FormClosed writes every row's status back to the service.
        /// </summary>
        private bool _UseStatus;
        /// <summary>
        /// 是否使用方案状态
        /// </summary>
        public bool UseStatus
        {
            get { return _UseStatus; }
            set { _UseStatus = value; }
        }

        /// <summary>
        /// When true, schemes are listed with -1 instead of the user id, and type "2" schemes join
        /// type "1" as ones that cannot be renamed, deleted or updated in place. Load also passes
        /// it to filtrateSelector1.
        /// </summary>
        private bool _UseFilterGrid;
        /// <summary>
        /// 使用方案定制方式
        /// </summary>
        public bool UseFilterGrid
        {
            get { return _UseFilterGrid; }
            set { _UseFilterGrid = value; }
        }
        #endregion

        #region public method
        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmConditionOfSelect() : this(true) { }
        /// <summary>
        /// isDefaultIn decides whether InitData falls back to a type "1" scheme when the user has
        /// no personal default. The parameterless constructor passes true.
        /// </summary>
        public FrmConditionOfSelect(bool isDefaultIn)
        {
            // Must run first: the later assignments and the OwnerMenuID setter use controls that
            // it creates.
            InitializeComponent();
            _isDisplay = false;
            isFirstLoad = true;
            // The user id is captured once. It is used for listing, creating, defaulting and
            // publishing schemes for the whole life of the form.
            _currentUserID = ClientInfo.HRUser.HRUserID;
            _iCondition = RemotingHelper.CreateProxy<IConditionOfSelect>();
            // Stores the flag in the field declared at the end of the class.
            IsDefaultIn = isDefaultIn;
        }
        #endregion

        #region private method

        /// <summary>
        /// Runs once from Load. It normalises the input into a collection, builds the tab set,
        /// fills the scheme grid, picks the starting scheme and then lays out either normal mode or
        /// status mode.
        /// </summary>
        private void InitData()
        {
            // A single input is wrapped into a one-item collection so later code handles one and
            // many sources the same way. If both were supplied, the collection wins and its item 0
            // replaces the single input.
            if (_parseFiltrate != null && _parseFiltrates == null)
            {
                _parseFiltrates = new ParseFiltrates();
                _parseFiltrates.Add(_parseFiltrate);
            }
            if (_parseFiltrates != null)
            {
                _parseFiltrate = _parseFiltrates[0];
            }
            // The source picker is shown only when there are two or more data sources. With one,
            // lookDataSource keeps a null EditValue, so InintSchemaData and the lookup in
            // InitDataBySchemaName return or skip early.
            if (_parseFiltrates.Count > 1)
            {
                pnlDataSource.Visible = true;
                DataTable dt = ParseFiltrates.GetSourceNameList(_parseFiltrates);
                LookupEditDecorator Decorator = new LookupEditDecorator(lookDataSource, "SourceName", "", "SourceDisaplayName", "", "SourceDisaplayName", "", dt);
                // Selects the first source's SourceName. Because isFirstLoad is still true, the
                // change handlers ignore this assignment.
                lookDataSource.EditValue = dt.Rows[0]["SourceName"].ToString();
                // From here on, user changes in lookDataSource capture and rebind the editors.
                isFirstLoad = false;
            }
            if (_parseFiltrate == null)
            {
                return;
            }
            // Any form that gets this far behaves as a dialog, whatever the caller set on
            // isPopWind.
            _isPopWind = true;
            // A hidden condition tab is removed. Otherwise its editor is created from the type
            // name in ChildControlType.
            if (!_parseFiltrate.conditionTab.TabVisible)
            {
                xtraTabControl.TabPages.Remove(TabPageCondition);
            }
            else
            {
                // Type.GetType resolves an assembly-qualified name, or a plain name from the
                // calling assembly or mscorlib. If it returns null, CreateInstance throws, and the
                // type needs a public parameterless constructor.
                Type t = Type.GetType(_parseFiltrate.conditionTab.ChildControlType);
                // The cast requires the configured type to derive from XtraUserControl. Whether it
                // also implements IAdvanceTab only decides if _conditionTable is set.
                XtraUserControl child = (XtraUserControl)Activator.CreateInstance(t);
                pnlCondition.Controls.Add(child);
                _conditionTable = child as IAdvanceTab;
            }

            //筛选


            if (!_parseFiltrate.filtrateTab.TabVisible)
            {
                // The filter, column and sort pages are only ever removed, in InitData and in
                // InitTab. No code here adds them back.
                xtraTabControl.TabPages.Remove(TabPageFiltrate);
            }


            //栏目


            if (!_parseFiltrate.projectTab.TabVisible)
            {
                xtraTabControl.TabPages.Remove(TabPageProject);
            }


            //排序


            if (!_parseFiltrate.sortTab.TabVisible)
            {
                xtraTabControl.TabPages.Remove(TabPageSort);
            }


            //高级               
            if (!_parseFiltrate.advanceTab.TabVisible)
            {
                // The advanced page follows the same pattern as the condition page: removed when
                // hidden, otherwise given a reflected child control.
                xtraTabControl.TabPages.Remove(tabPageAdvance);
            }
            else
            {
                Type t = Type.GetType(_parseFiltrate.advanceTab.ChildControlType);
                // A separate instance from the condition editor, even if both tabs name the same
                // type.
                XtraUserControl child = (XtraUserControl)Activator.CreateInstance(t);
                pnlAdvance.Controls.Add(child);
                // Left null when the control does not implement IAdvanceTab. Later code that calls
                // _iAdvanceTab directly (such as InintSchemaData) relies on the configured type
                // implementing it.
                _iAdvanceTab = child as IAdvanceTab;
            }
            //是否启用     


            if (xtraTabControl.SelectedTabPage == TabPageFiltrate || xtraTabControl.SelectedTabPage == TabPageSort)
            {
                // Insert-line and delete-line act only on the filter and sort grids, so they are
                // enabled only while one of those pages is selected. The SelectedPageChanged
                // handler keeps this up to date afterwards.
                EnableToolBarControl(barCase, true);
            }
            else
            {
                EnableToolBarControl(barCase, false);
            }
            //显示方案名称


            BuildFiltrateCaseSource();

            // Checks sources in order and stops at the first hit. For each source, a personal
            // default (MyDefaultID not null) comes before a type "1" scheme. Example: if source A
            // has only a type "1" row and source B has a personal default, A's type "1" row is
            // chosen because A is checked first.
            if (!_isDisplay)
            {
                foreach (ParseFiltrate item in _parseFiltrates)
                {
                    DataRow[] myDrs = item.SchemaDt.Select("MyDefaultID IS NOT NULL");
                    if (myDrs.Length > 0)
                    {
                        // Moving grid focus runs gridView1_FocusedRowChanged, which binds the
                        // editors from that scheme. GetOutData then validates and captures
                        // whatever the editors hold.
                        SetRowFocused(myDrs[0]["SchemaNameText"].ToString());
                        GetOutData();
                        break;
                    }
                    else if (IsDefaultIn)
                    {
                        DataRow[] defaultDrs = item.SchemaDt.Select("SchemeType = 1");
                        if (defaultDrs.Length > 0)
                        {
                            SetRowFocused(defaultDrs[0]["SchemaNameText"].ToString());
                            GetOutData();
                            break;
                        }
                    }
                }
            }
            // No scheme is focused, for example when the list is empty. The editors are still
            // bound blank so the tabs show their column definitions.
            if (gridView1.FocusedRowHandle < 0)
            {
                BindChildCtrlData(null);
            }

            // Normal mode shows the default-scheme checkbox and the OK/Cancel panel and hides the
            // Status column. The publish button and scheme-type column depend on
            // ContainSetPublicFunction.
            if (!_UseStatus)
            {
                this.lblMessage.Visible = false;
                this.colUseScheme.Visible = false;
                this.chkDefualtCase.Visible = true;
                this.pnlButton.Visible = true;
                (this.gridFiltrateCase.MainView as GridView).BestFitColumns();
                if (containSetPublicFunction)
                {
                    btnSetPublic.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    colSchemeTypeName.Visible = true;
                }
                else
                {
                    btnSetPublic.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    colSchemeTypeName.Visible = false;
                }
            }
            else
            {
                // Status mode replaces the title, narrows the scheme list to 210 pixels and shows
                // the Status checkbox column. It hides the default checkbox, the OK/Cancel panel
                // and the publish button.
                this.Text = ResManager.LoadKDString("快速过滤设置", "005034055546");
                this.panelControl2.Width = 210;
                this.lblMessage.Visible = true;
                this.colUseScheme.Visible = true;
                this.chkDefualtCase.Visible = false;
                this.pnlButton.Visible = false;
                colSchemeTypeName.Visible = true;
                btnSetPublic.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }

            // A caller-supplied scheme name is applied last, so it overrides the default chosen
            // above when the name exists in the grid.
            if (!String.IsNullOrEmpty(_selectedSchemaName))
            {
                SetRowFocused(_selectedSchemaName);
            }

        }

        /// <summary>
        /// Rebuilds the tabs for a newly selected data source. Unlike InitData, it can re-add the
        /// condition and advanced pages, and it disposes their old editors before creating new
        /// ones. A null filtrate leaves the tabs unchanged.
        /// </summary>
        private void InitTab(ParseFiltrate filtrate)
        {
            if (filtrate == null)
            {
                return;
            }
            //条件表达式
            if (!filtrate.conditionTab.TabVisible)
            {
                // Contains is checked first because an earlier source may already have removed the
                // page.
                if (xtraTabControl.TabPages.Contains(TabPageCondition))
                {
                    xtraTabControl.TabPages.Remove(TabPageCondition);
                }
            }
            else
            {
                if (!xtraTabControl.TabPages.Contains(TabPageCondition))
                {
                    xtraTabControl.TabPages.Add(TabPageCondition);
                }
                // Disposing a WinForms control removes it from its parent's Controls, so disposing
                // index 0 repeatedly empties the panel and the loop ends.
                while (pnlCondition.Controls.Count > 0)
                {
                    pnlCondition.Controls[0].Dispose();
                }
                Type t = Type.GetType(filtrate.conditionTab.ChildControlType);
                XtraUserControl child = (XtraUserControl)Activator.CreateInstance(t);
                pnlCondition.Controls.Add(child);
                // Replaces the previous reference, which points at the control just disposed.
                _conditionTable = child as IAdvanceTab;
            }
            //筛选
            if (!filtrate.filtrateTab.TabVisible)
            {
                xtraTabControl.TabPages.Remove(TabPageFiltrate);
            }
            //栏目
            if (!filtrate.projectTab.TabVisible)
            {
                xtraTabControl.TabPages.Remove(TabPageProject);
            }
            //排序
            if (!filtrate.sortTab.TabVisible)
            {
                xtraTabControl.TabPages.Remove(TabPageSort);
            }
            //高级               
            if (!filtrate.advanceTab.TabVisible)
            {
                if (xtraTabControl.TabPages.Contains(tabPageAdvance))
                {
                    xtraTabControl.TabPages.Remove(tabPageAdvance);
                }
            }
            else
            {
                if (!xtraTabControl.TabPages.Contains(tabPageAdvance))
                {
                    xtraTabControl.TabPages.Add(tabPageAdvance);
                }
                // The old advanced editor is disposed the same way before the new source's editor
                // is created.
                while (pnlAdvance.Controls.Count > 0)
                {
                    pnlAdvance.Controls[0].Dispose();
                }
                Type t = Type.GetType(filtrate.advanceTab.ChildControlType);
                XtraUserControl child = (XtraUserControl)Activator.CreateInstance(t);
                pnlAdvance.Controls.Add(child);
                _iAdvanceTab = child as IAdvanceTab;
            }
            //是否启用     
            if (xtraTabControl.SelectedTabPage == TabPageFiltrate || xtraTabControl.SelectedTabPage == TabPageSort)
            {
                EnableToolBarControl(barCase, true);
            }
            else
            {
                EnableToolBarControl(barCase, false);
            }
        }

        /// <summary>
        /// Reacts to a data-source change in three steps: point _parseFiltrate at the new source,
        /// rebuild its tabs and bind the focused scheme's stored values. It then overlays any
        /// values captured for that source earlier, so edits made before switching away come back.
        /// </summary>
        private void InintSchemaData()
        {
            if (lookDataSource.EditValue == null)
            {
                return;
            }
            // Looks up the input entry by the selected SourceName key.
            ParseFiltrate filtrate = _parseFiltrates.GetParseFiltrate(lookDataSource.EditValue.ToString());

            _parseFiltrate = filtrate;

            InitTab(_parseFiltrate);

            // The focused scheme is kept by name across sources, because the grid merges all
            // sources' schemes by name.
            int focedRow = gridView1.FocusedRowHandle;
            string schemaName = "";
            if (focedRow >= 0)
            {
                DataRowView dr = (DataRowView)gridView1.GetRow(focedRow);
                schemaName = dr["SchemaNameText"].ToString();
            }
            DataTable dt = _parseFiltrate.SchemaDt;
            // Single quotes are doubled for the DataTable.Select string literal. For example,
            // O'Neil becomes 'O''Neil'. When no row is focused the name is empty and, unless a
            // scheme has an empty name, nothing matches and the editors are bound blank.
            DataRow[] drs = dt.Select("SchemaNameText='" + schemaName.Replace("'", "''") + "'");
            if (drs != null && drs.Length > 0)
            {
                BindChildCtrlData(drs[0]);
            }
            else
            {
                BindChildCtrlData(null);
            }

            // The snapshot stored by EditValueChanging, or by InitDataBySchemaName for a scheme
            // that exists in this source, replaces what was just bound from the stored row.
            ParseFiltrate outParseFiltrate = _outParseFiltrates.GetParseFiltrate(lookDataSource.EditValue.ToString());
            if (outParseFiltrate != null)
            {
                // BaseValue is shared across the branches below. Each branch after the filter
                // branch resets it when its stored value is null, so a value never carries over
                // from one tab to another.
                string BaseValue = "";
                if (_parseFiltrate.filtrateTab.TabVisible)
                {

                    if (outParseFiltrate.filtrateTab.BaseValue != null)
                    {
                        BaseValue = outParseFiltrate.filtrateTab.BaseValue;
                    }
                    // The filter editor is rebound from the snapshot's string, using the column
                    // set of the new source's input.
                    filtrateSelector1.SetGridDataBind(BaseValue, _parseFiltrate.filtrateTab.FiltrateColoumnsCol);
                }
                if (_parseFiltrate.sortTab.TabVisible)
                {
                    if (outParseFiltrate.sortTab.BaseValue != null)
                    {
                        BaseValue = outParseFiltrate.sortTab.BaseValue;
                    }
                    else
                    {
                        BaseValue = "";
                    }
                    sortTable1.SetGridDataBind(BaseValue, _parseFiltrate.sortTab.sortDatas);
                }
                if (_parseFiltrate.projectTab.TabVisible)
                {
                    BaseValue = "";
                    if (outParseFiltrate.projectTab.BaseValue != null)
                    {
                        BaseValue = outParseFiltrate.projectTab.BaseValue;
                    }
                    else
                    {
                        BaseValue = "";
                    }
                    projectTable1.SetGridDataBind(BaseValue, _parseFiltrate.projectTab.projectDatas);
                }
                if (_parseFiltrate.advanceTab.TabVisible)
                {
                    if (outParseFiltrate.advanceTab.BaseValue != null)
                    {
                        BaseValue = outParseFiltrate.advanceTab.BaseValue;
                    }
                    else
                    {
                        BaseValue = "";
                    }
                    // The second argument false is passed for both the advanced and the condition
                    // editors when restoring snapshots.
                    _iAdvanceTab.SetAdvanceTabValue(BaseValue, false);
                }
                if (_parseFiltrate.conditionTab.TabVisible)
                {
                    if (outParseFiltrate.conditionTab.BaseValue != null)
                    {
                        BaseValue = outParseFiltrate.conditionTab.BaseValue;
                    }
                    else
                    {
                        BaseValue = "";
                    }
                    _conditionTable.SetAdvanceTabValue(BaseValue, false);
                }
            }
        }


        /// <summary>
        /// Builds the grid's own six-column table and fills it from the service. Each source's full
        /// result is kept in its SchemaDt for later lookups by name.
        /// </summary>
        private void BuildFiltrateCaseSource()
        {
            DataTable dt = new DataTable();

            DataColumn col_0 = new DataColumn();
            col_0.DataType = System.Type.GetType("System.String");
            col_0.AllowDBNull = false;
            col_0.ColumnName = "SchemaNameText";

            DataColumn col_1 = new DataColumn();
            col_1.DataType = System.Type.GetType("System.String");
            col_1.AllowDBNull = false;
            col_1.ColumnName = "SchemeTypeName";

            DataColumn col_8 = new DataColumn();
            col_8.DataType = System.Type.GetType("System.String");
            col_8.AllowDBNull = true;
            col_8.ColumnName = "SchemeType";

            DataColumn col_2 = new DataColumn();
            col_2.DataType = System.Type.GetType("System.Boolean");
            col_2.AllowDBNull = true;
            col_2.ColumnName = "IsPublic";

            DataColumn col_3 = new DataColumn();
            col_3.DataType = System.Type.GetType("System.Boolean");
            col_3.AllowDBNull = true;
            col_3.ColumnName = "Status";

            DataColumn col_5 = new DataColumn();
            col_5.DataType = System.Type.GetType("System.Guid");
            col_5.AllowDBNull = true;
            col_5.ColumnName = "ID";

            dt.Columns.Add(col_0);
            dt.Columns.Add(col_1);
            dt.Columns.Add(col_8);
            dt.Columns.Add(col_2);
            dt.Columns.Add(col_3);
            dt.Columns.Add(col_5);

            // Rows from all sources are merged by SchemaNameText, so a scheme saved under the same
            // name for several sources shows once. Its type, public flag and ID come from the
            // first source that has it.
            if (_parseFiltrates != null)
            {
                foreach (ParseFiltrate item in _parseFiltrates)
                {
                    //取共享方案和个人方案构成的数据源
                    string paseFiltrateName = item.schemaName;
                    DataTable mem_dt = null;

                    // In filter-grid mode the list is requested with -1 instead of the current
                    // user id.
                    if (_UseFilterGrid)
                    {
                        mem_dt = _iCondition.GetPUBFilterSchemaDT(paseFiltrateName,-1);
                    }
                    else
                    {
                        mem_dt = _iCondition.GetPUBFilterSchemaDT(paseFiltrateName, _currentUserID);
                    }

                    //过滤方案表
                    item.SchemaDt = mem_dt;
                    // Only the columns shown or used by the list are copied. Conditions, Sorts,
                    // Projects, content and MyDefaultID stay in SchemaDt, where BindChildCtrlData
                    // reads them.
                    foreach (DataRow drv in mem_dt.Rows)
                    {
                        // Same quote doubling as elsewhere; it keeps a name containing an
                        // apostrophe from breaking the filter expression.
                        DataRow[] mem_drs = dt.Select("SchemaNameText='" + drv["SchemaNameText"].ToString().Replace("'", "''") + "'");
                        if (mem_drs.Length < 1)
                        {
                            DataRow dr = dt.NewRow();
                            dr["SchemaNameText"] = drv["SchemaNameText"];
                            dr["SchemeTypeName"] = drv["SchemeTypeName"];
                            dr["SchemeType"] = drv["SchemeType"];
                            dr["IsPublic"] = drv["IsPublic"];
                            // Status becomes true only for a non-null value that parses to 1. Null
                            // and any other number give false.
                            if (drv["Status"] != System.DBNull.Value && int.Parse(drv["Status"].ToString()) == 1)
                            {
                                dr["Status"] = true;
                            }
                            else
                            {
                                dr["Status"] = false;
                            }
                            dr["ID"] = drv["ID"];

                            dt.Rows.Add(dr);
                        }
                    }
                }
            }
            else
            {
                // Used only when no input collection exists. It reads the single input's schemes
                // with the current user id regardless of UseFilterGrid.
                string paseFiltrateName = _parseFiltrate.schemaName;
                DataTable mem_dt = _iCondition.GetPUBFilterSchemaDT(paseFiltrateName, _currentUserID);
                //过滤方案表
                _parseFiltrate.SchemaDt = mem_dt;
                foreach (DataRow drv in mem_dt.Rows)
                {
                    DataRow[] mem_drs = dt.Select("SchemaNameText='" + drv["SchemaNameText"].ToString().Replace("'", "''") + "'");
                    if (mem_drs.Length < 1)
                    {
                        DataRow dr = dt.NewRow();
                        dr["SchemaNameText"] = drv["SchemaNameText"];
                        dr["SchemeTypeName"] = drv["SchemeTypeName"];
                        dr["SchemeType"] = drv["SchemeType"];
                        dr["IsPublic"] = drv["IsPublic"];
                        dr["Status"] = int.Parse(drv["Status"].ToString()) == 1 ? true : false;
                        dr["ID"] = drv["ID"];

                        dt.Rows.Add(dr);
                    }
                }
            }
            // Replacing DataSource refreshes the grid, and the grid may then move focus, which
            // raises FocusedRowChanged.
            gridFiltrateCase.DataSource = dt;
        }

        /// <summary>
        /// Resets every editor and then, when a stored scheme row is given, fills them from it.
        /// Callers pass null to get blank editors, for example for Clear or when nothing is
        /// focused.
        /// </summary>
        private void BindChildCtrlData(DataRow dr)
        {
            string conditions = "";
            string sorts = "";
            string projects = "";

            //恢复初始的状态
            this.chkDefualtCase.Checked = false;
            // The default checkbox starts unchecked and is checked below only when the row carries
            // a personal default.
            _isSetDefualt = chkDefualtCase.Checked;
            if (_conditionTable != null)
            {
                _conditionTable.Reset();
            }

            if (_iAdvanceTab != null)
            {
                _iAdvanceTab.Reset();
                // After the reset, the advanced editor is seeded with the data source's schemaName
                // and true, before any stored value is applied.
                _iAdvanceTab.SetAdvanceTabValue(_parseFiltrate.schemaName, true);
            }

            if (dr != null)
            {
                // True only for a type "1" row without a personal default. It is passed as the
                // second argument when content is applied to the advanced and condition editors.
                bool isRightPublic = false;
                if (dr["MyDefaultID"] != System.DBNull.Value)
                {
                    this.chkDefualtCase.Checked = true;
                    _isSetDefualt = chkDefualtCase.Checked;
                }
                else if (dr["SchemeType"] != System.DBNull.Value && dr["SchemeType"].ToString() == "1")
                {
                    isRightPublic = true;
                }

                if (dr["Conditions"] != System.DBNull.Value)
                {
                    conditions = dr["Conditions"].ToString();
                }
                if (dr["Sorts"] != System.DBNull.Value)
                {
                    sorts = dr["Sorts"].ToString();
                }
                if (dr["Projects"] != System.DBNull.Value)
                {
                    projects = dr["Projects"].ToString();
                }
                // The content column holds XML that XmlSchemaBuild parses. The advanced part is
                // applied only when non-empty, while the condition part is always passed to the
                // condition editor.
                if (dr["content"] != System.DBNull.Value)
                {
                    XmlSchemaBuild xml = new XmlSchemaBuild();
                    xml.ParseContent(dr["content"].ToString());
                    if (xml.advance != "" && _iAdvanceTab != null)
                    {
                        _iAdvanceTab.SetAdvanceTabValue(xml.advance, isRightPublic);
                    }
                    if (_conditionTable != null)
                    {
                        _conditionTable.SetAdvanceTabValue(xml.strConditions, isRightPublic);
                    }
                }
                // The filter, sort and column editors read the separate Conditions, Sorts and
                // Projects columns, not the XML content, and only for tabs the current source
                // shows.
                if (_parseFiltrate.filtrateTab.TabVisible)
                {
                    filtrateSelector1.SetGridDataBind(conditions, _parseFiltrate.filtrateTab.FiltrateColoumnsCol);
                }
                if (_parseFiltrate.sortTab.TabVisible)
                {
                    sortTable1.SetGridDataBind(sorts, _parseFiltrate.sortTab.sortDatas);
                }
                if (_parseFiltrate.projectTab.TabVisible)
                {
                    projectTable1.SetGridDataBind(projects, _parseFiltrate.projectTab.projectDatas);
                }
            }
            else
            {
                // A null row binds empty strings, which gives blank editors that still carry the
                // source's column definitions.
                if (_parseFiltrate.filtrateTab.TabVisible)
                {
                    filtrateSelector1.SetGridDataBind(conditions, _parseFiltrate.filtrateTab.FiltrateColoumnsCol);
                }
                if (_parseFiltrate.sortTab.TabVisible)
                {
                    sortTable1.SetGridDataBind(sorts, _parseFiltrate.sortTab.sortDatas);
                }
                if (_parseFiltrate.projectTab.TabVisible)
                {
                    projectTable1.SetGridDataBind(projects, _parseFiltrate.projectTab.projectDatas);
                }
            }

        }

        #region About Save

        /// <summary>
        /// Every toolbar button except Help routes here. The switch compares the upper-cased
        /// designer Name, so renaming a button in the designer silently disables its case.
        /// </summary>
        private void bar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DevExpress.XtraBars.BarButtonItem button = e.Item as DevExpress.XtraBars.BarButtonItem;
            switch (button.Name.ToUpper())
            {
                case "BTNOTHERSAVE":
                    {
                        //另存为不需要判断是否可以操作该方案
                        SaveOtherCase(true);
                        break;
                    }
                case "BTNSAVE":
                    {
                        //修改保存，需要判断权限是否允许操作所选方案

                        UpdateCase(true);
                        break;
                    }
                case "BTNMODIFYNAME":
                    {
                        //修改名称，需要判断权限是否允许操作所选方案

                        RenameCase();
                        break;
                    }
                case "BTNDEL":
                    {
                        //删除方案，需要判断权限是否允许操作所选方案
                        DelCase();
                        break;
                    }
                case "BTNINSERTLINE":
                    {
                        InserLine();
                        break;
                    }
                case "BTNDELLINE":
                    {
                        DelLine();
                        break;
                    }
                case "BTNEXIT":
                    {
                        // Exit closes the form only in dialog mode; otherwise it does nothing.
                        if (_isPopWind)
                        {
                            this.DialogResult = DialogResult.Cancel;
                        }
                        break;
                    }
                case "BTNCLEAR":
                    {
                        // Clear only blanks the editors. The stored scheme and the grid are left
                        // untouched.
                        BindChildCtrlData(null);
                        break;
                    }
                case "BTNSETPUBLIC":
                    {
                        SetPublic();
                        break;
                    }
                default:
                    break;
            }

        }

        /// <summary>
        /// Adds a row to whichever of the filter or sort grids is on the selected page. It does
        /// nothing if the current source hides that tab.
        /// </summary>
        private void InserLine()
        {
            if (xtraTabControl.SelectedTabPage == TabPageFiltrate)
            {
                if (_parseFiltrate.filtrateTab.TabVisible)
                {
                    filtrateSelector1.InserLine();
                }
            }
            else if (xtraTabControl.SelectedTabPage == TabPageSort)
            {
                if (_parseFiltrate.sortTab.TabVisible)
                {
                    sortTable1.InserLine();
                }
            }
        }

        /// <summary>
        /// Mirror of InserLine for removing the current row.
        /// </summary>
        private void DelLine()
        {
            if (xtraTabControl.SelectedTabPage == TabPageFiltrate)
            {
                if (_parseFiltrate.filtrateTab.TabVisible)
                {
                    filtrateSelector1.DelLine();
                }
            }
            else if (xtraTabControl.SelectedTabPage == TabPageSort)
            {
                if (_parseFiltrate.sortTab.TabVisible)
                {
                    sortTable1.DelLine();
                }
            }
        }

        /// <summary>
        /// Renames the focused scheme. Type "1", and type "2" in filter-grid mode, are refused with
        /// a message before any dialog opens.
        /// </summary>
        private void RenameCase()
        {
            int focedRow = gridView1.FocusedRowHandle;
            bool isPublic = false;
            string schemaName = "";

            if (focedRow < 0)
            {
                return;
            }
            DataRowView dr = (DataRowView)gridView1.GetRow(focedRow);
            if (dr["SchemeType"] != System.DBNull.Value)
            {
                if (dr["SchemeType"].ToString() == "1")
                {
                    DialogFactory.ShowMessage(ResManager.LoadKDString("系统默认方案不允许进行该操作！", "005034000371"));
                    return;
                }
                else if(_UseFilterGrid && dr["SchemeType"].ToString() == "2")
                {
                    DialogFactory.ShowMessage(ResManager.LoadKDString("系统内置方案不允许进行该操作！", "005034055478"));
                    return;
                }
            }
            schemaName = dr["SchemaNameText"].ToString();
            // Convert.ToBoolean accepts the column's boolean and treats DBNull as false.
            isPublic = Convert.ToBoolean(dr["IsPublic"]);
            QueryName dlg = new QueryName();
            dlg.IsNewName = false;
            dlg.IsPublic = isPublic;

            // The current editor state is captured into _outParseFiltrates first. Their source
            // names are then passed to the dialog as ReportName.
            ParseFiltrate parseOut = GetCurOutParse();
            if (_outParseFiltrates == null)
            {
                _outParseFiltrates = new ParseFiltrates();
            }
            if (_outParseFiltrates.Contains(parseOut.schemaName))
            {
                ParseFiltrate outOld = _outParseFiltrates.GetParseFiltrate(parseOut.schemaName);
                _outParseFiltrates.Remove(outOld);
                _outParseFiltrates.Add(parseOut);
            }
            else
            {
                _outParseFiltrates.Add(parseOut);
            }

            string[] paraArr = new string[_outParseFiltrates.Count];
            int i = 0;
            foreach (ParseFiltrate item in _outParseFiltrates)
            {
                paraArr[i] = item.schemaName;
                i++;
            }
            dlg.ReportName = paraArr;
            dlg.SchemaName = schemaName;
            dlg.Text = ResManager.LoadKDString("修改方案名称", "005034000079");

            // On OK the new name is written into the grid row and into the first matching SchemaDt
            // row, across sources. The loop breaks after the first source that matches.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                if (focedRow >= 0)
                {
                    DataRowView selectedDr = (DataRowView)gridView1.GetRow(focedRow);
                    String newName = dlg.ReturnValue;

                    selectedDr["SchemaNameText"] = newName;
                    if (Convert.ToBoolean(selectedDr["IsPublic"])
                        && selectedDr["SchemeType"] != System.DBNull.Value
                        && Convert.ToInt32(selectedDr["SchemeType"]) != 1)
                    {
                        // A public scheme that is not type "1" gets the localized public suffix
                        // appended to its grid name only. The SchemaDt row gets the bare name.
                        selectedDr["SchemaNameText"] = selectedDr["SchemaNameText"] + ResManager.LoadKDString("（公用）", "005034015196");
                    }
                    foreach (ParseFiltrate item in _parseFiltrates)
                    {
                        DataTable dt = item.SchemaDt;
                        DataRow[] mem_drs = dt.Select("SchemaNameText='" + schemaName.Replace("'", "''") + "'");
                        if (mem_drs != null && mem_drs.Length > 0)
                        {
                            mem_drs[0]["SchemaNameText"] = newName;
                            break;
                        }
                    }
                    DialogFactory.ShowMessage(ResManager.LoadKDString("方案名称修改成功！", "005034000248"));
                }
            }
        }

        /// <summary>
        /// Deletes the focused scheme from every source that has a row with that name, after a
        /// confirmation. Protected types are refused first, like in RenameCase.
        /// </summary>
        private void DelCase()
        {
            int focedRow = gridView1.FocusedRowHandle;
            string schemaName = "";
            if (focedRow >= 0)
            {
                DataRowView dr = (DataRowView)gridView1.GetRow(focedRow);
                schemaName = dr["SchemaNameText"].ToString();
                if (dr["SchemeType"] != System.DBNull.Value)
                {
                    if (dr["SchemeType"].ToString() == "1")
                    {
                        DialogFactory.ShowMessage(ResManager.LoadKDString("系统默认方案不允许进行该操作！", "005034000371"));
                        return;
                    }
                    else if (_UseFilterGrid && dr["SchemeType"].ToString() == "2")
                    {
                        DialogFactory.ShowMessage(ResManager.LoadKDString("系统内置方案不允许进行该操作！", "005034055478"));
                        return;
                    }
                }
            }
            else
            {
                return;
            }

            string YesOrNo = ResManager.LoadKDString("你确认要删除所选的方案吗？", "005034000071");
            if (DialogFactory.ShowConfirmMessage(YesOrNo) != DialogResult.Yes)
            {
                return;
            }

            foreach (ParseFiltrate item in _parseFiltrates)
            {
                DataTable dt = item.SchemaDt;
                if (dt != null)
                {
                    // The grid merges schemes by name, so one grid row can stand for rows in
                    // several sources. Each match is dropped through the service by its own ID.
                    DataRow[] mem_drs = dt.Select("SchemaNameText='" + schemaName.Replace("'", "''") + "'");
                    if (mem_drs != null && mem_drs.Length > 0)
                    {
                        DataRow dr = mem_drs[0];

                        //删除               
                        _iCondition.Drop(new Guid(dr["ID"].ToString()));
                    }
                }
            }

            // Rebuilds the list, then rebinds the editors to whichever row now holds focus. With
            // no focused row, InitDataByFocusedRow does nothing.
            BuildFiltrateCaseSource();

            InitDataByFocusedRow();
        }

        /// <summary>
        /// Saves the editors over the focused scheme. It returns false only when a tab fails
        /// validation; declining the public prompt and redirecting to SaveOtherCase both return
        /// true. When isPrompt is false the public prompt, the list refresh and the success message
        /// are skipped.
        /// </summary>
        private bool UpdateCase(bool isPrompt)
        {
            bool isPublic = false;
            int focedRow = gridView1.FocusedRowHandle;
            string schemaName = "";
            if (focedRow >= 0)
            {
                DataRowView dr = (DataRowView)gridView1.GetRow(focedRow);
                if (dr["IsPublic"] != System.DBNull.Value)
                {
                    isPublic = Convert.ToBoolean(dr["IsPublic"]);
                }
                if (dr["SchemeType"] != System.DBNull.Value)
                {
                    // Type "1" schemes, and type "2" in filter-grid mode, cannot be updated in
                    // place, so the call becomes a save under a new name.
                    if (dr["SchemeType"].ToString() == "1" || (dr["SchemeType"].ToString() == "2" && _UseFilterGrid))
                    {
                        SaveOtherCase(false);
                        return true;
                    }
                }
                if (isPublic)
                {
                    if (isPrompt)
                    {
                        if (DialogFactory.ShowConfirmMessage(ResManager.LoadKDString("当前方案为公用方案，确认保存吗？", "005034015197")) != DialogResult.Yes)
                        {
                            return true;
                        }
                    }
                }
                schemaName = dr["SchemaNameText"].ToString();
            }
            else
            {
                // With no focused scheme there is nothing to update, so the user is asked for a
                // name instead.
                SaveOtherCase(false);
                return true;
            }

            string mystr;
            // Checks run in a fixed order: condition, filter, sort, advanced. The first non-empty
            // message is shown and its page selected, except for advanced, which has no page
            // switch.
            if (_conditionTable != null)
            {
                mystr = _conditionTable.CheckData();
                if (mystr != null && mystr != "")
                {
                    DialogFactory.ShowMessage(mystr);
                    xtraTabControl.SelectedTabPage = TabPageCondition;
                    return false;
                }
            }
            mystr = filtrateSelector1.CheckData();
            if (mystr != "")
            {
                DialogFactory.ShowMessage(mystr);
                xtraTabControl.SelectedTabPage = TabPageFiltrate;
                return false;
            }
            mystr = sortTable1.CheckData();
            if (mystr != "")
            {
                DialogFactory.ShowMessage(mystr);
                xtraTabControl.SelectedTabPage = TabPageSort;
                return false;
            }

            if (_iAdvanceTab != null)
            {
                mystr = _iAdvanceTab.CheckData();
                if (mystr != "")
                {
                    DialogFactory.ShowMessage(mystr);
                    return false;
                }
            }
            // The snapshot replaces any older entry for the current source, so the loop below sees
            // the latest editor values.
            ParseFiltrate parseOut = GetCurOutParse();
            if (_outParseFiltrates == null)
            {
                _outParseFiltrates = new ParseFiltrates();
            }
            if (_outParseFiltrates.Contains(parseOut.schemaName))
            {
                ParseFiltrate outOld = _outParseFiltrates.GetParseFiltrate(parseOut.schemaName);
                _outParseFiltrates.Remove(outOld);
                _outParseFiltrates.Add(parseOut);
            }
            else
            {
                _outParseFiltrates.Add(parseOut);
            }

            // Handles every captured source whose SchemaCaseName equals the current snapshot's,
            // that is, the same focused scheme name. Each gets its own content XML.
            foreach (ParseFiltrate item in _outParseFiltrates)
            {
                if (item.SchemaCaseName == parseOut.SchemaCaseName)
                {
                    string content = XmlSchemaBuild.CreateContent(item.conditionTab.outData, item.conditionTab.outStringValue, item.projectTab.BaseValue, item.filtrateTab.BaseValue, item.sortTab.BaseValue, item.advanceTab.outData);
                    Guid id = Guid.Empty;
                    bool isExist = false;
                    // The existing ID is looked up by name in that source's SchemaDt. If it is
                    // found the scheme is updated; otherwise a new scheme with a new Guid is
                    // created for that source under the same name.
                    foreach (ParseFiltrate infilter in _parseFiltrates)
                    {
                        if (infilter.schemaName == item.schemaName)
                        {
                            DataTable dt = infilter.SchemaDt;
                            if (dt != null)
                            {
                                DataRow[] mem_drs = dt.Select("SchemaNameText='" + schemaName.Replace("'", "''") + "'");
                                if (mem_drs != null && mem_drs.Length > 0)
                                {
                                    DataRow dr = mem_drs[0];
                                    id = new Guid(dr["ID"].ToString());
                                    isExist = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (isExist)
                    {
                        _iCondition.UpdateSchema(id, isPublic, false, false, content, item.filtrateTab.BaseValue,
                            item.sortTab.BaseValue, item.projectTab.BaseValue);
                    }
                    else
                    {
                        id = Guid.NewGuid();
                        _iCondition.CreateSchema(id, _currentUserID, item.SchemaCaseName, item.schemaName, false, false, false, content, item.filtrateTab.BaseValue,
                            item.sortTab.BaseValue, item.projectTab.BaseValue);
                    }
                    //修改个人默认选择状态
                    _iCondition.SetAsDefault(id, _currentUserID, item.schemaName, chkDefualtCase.Checked);
                }
            }
            _isSetDefualt = chkDefualtCase.Checked;

            // Only the prompted path refreshes the grid and refocuses. btnOk calls this with false
            // and then reads the output directly.
            if (isPrompt)
            {
                BuildFiltrateCaseSource();
                SetRowFocused(schemaName);
                DialogFactory.ShowMessage(ResManager.LoadKDString("方案修改保存成功！", "005034000252"));
            }
            return true;
        }

        /// <summary>
        /// 另存方案
        /// </summary>
        private void SaveOtherCase(bool isSaveAs)
        {
            // Validates the editors, asks for a new name and creates a new scheme for each
            // captured source whose SchemaCaseName matches the current snapshot. For example, with
            // scheme "A" focused and snapshots for two sources, the new name gets two CreateSchema
            // calls. isSaveAs only changes the dialog title and the success message.
            string mystr;
            if (_conditionTable != null)
            {
                mystr = _conditionTable.CheckData();
                if (mystr != null && mystr != "")
                {
                    DialogFactory.ShowMessage(mystr);
                    xtraTabControl.SelectedTabPage = TabPageCondition;
                    return;
                }
            }
            mystr = filtrateSelector1.CheckData();
            if (mystr != "")
            {
                DialogFactory.ShowMessage(mystr);
                xtraTabControl.SelectedTabPage = TabPageFiltrate;
                return;
            }
            mystr = sortTable1.CheckData();
            if (mystr != "")
            {
                DialogFactory.ShowMessage(mystr);
                xtraTabControl.SelectedTabPage = TabPageSort;
                return;
            }

            if (_iAdvanceTab != null)
            {
                mystr = _iAdvanceTab.CheckData();
                if (mystr != "")
                {
                    DialogFactory.ShowMessage(mystr);
                    return;
                }
            }
            // SchemaCaseName is the focused row's name, or empty when nothing is focused. Only
            // snapshots with that same value are saved.
            ParseFiltrate parseOut = GetCurOutParse();
            if (_outParseFiltrates == null)
            {
                _outParseFiltrates = new ParseFiltrates();
            }

            if (_outParseFiltrates.Contains(parseOut.schemaName))
            {
                ParseFiltrate outOld = _outParseFiltrates.GetParseFiltrate(parseOut.schemaName);
                _outParseFiltrates.Remove(outOld);
                _outParseFiltrates.Add(parseOut);
            }
            else
            {
                _outParseFiltrates.Add(parseOut);
            }

            QueryName dlg = new QueryName();
            dlg.IsNewName = true;
            // New schemes always start private; SetPublic is a separate step.
            dlg.IsPublic = false;
            if (isSaveAs)
            {
                dlg.Text = ResManager.LoadKDString("另存方案", "005034000140");
            }
            else
            {
                dlg.Text = ResManager.LoadKDString("保存方案", "005034000074");
            }
            string[] paraArr = new string[_outParseFiltrates.Count];
            int i = 0;
            foreach (ParseFiltrate item in _outParseFiltrates)
            {
                paraArr[i] = item.schemaName;
                i++;
            }
            dlg.ReportName = paraArr;
            // A service failure inside the dialog's OK branch is shown as a message, and the grid
            // is not refreshed.
            try
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    string schemaName = dlg.ReturnValue;
                    foreach (ParseFiltrate item in _outParseFiltrates)
                    {
                        if (item.SchemaCaseName == parseOut.SchemaCaseName)
                        {
                            Guid id = Guid.NewGuid();
                            string content = XmlSchemaBuild.CreateContent(item.conditionTab.outData, item.conditionTab.outStringValue, item.projectTab.BaseValue, item.filtrateTab.BaseValue, item.sortTab.BaseValue, item.advanceTab.outData);
                            _iCondition.CreateSchema(id, _currentUserID, schemaName, item.schemaName, false, false, false, content, item.filtrateTab.BaseValue,
                                item.sortTab.BaseValue, item.projectTab.BaseValue);
                            //修改个人默认选择状态
                            _iCondition.SetAsDefault(id, _currentUserID, item.schemaName, chkDefualtCase.Checked);
                        }
                    }
                    BuildFiltrateCaseSource();
                    // The list is rebuilt so the new scheme appears, then it is focused by its new
                    // name.
                    SetRowFocused(schemaName);
                    _isSetDefualt = chkDefualtCase.Checked;
                    if (isSaveAs)
                    {
                        DialogFactory.ShowMessage(ResManager.LoadKDString("另存方案保存成功！", "005034000143"));
                    }
                    else
                    {
                        DialogFactory.ShowMessage(ResManager.LoadKDString("保存方案成功！", "005034000077"));
                    }
                }

            }
            catch (Exception ex)
            {
                DialogFactory.ShowMessage(ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// Linear search of the grid rows by exact display name; the first match gets the selection
        /// and focus. With no match, focus stays where it was. A public name with its appended
        /// suffix only matches if the suffix is included.
        /// </summary>
        private void SetRowFocused(string selectedName)
        {
            for (int i = 0; i < gridView1.DataRowCount; i++)
            {
                if (selectedName == gridView1.GetDataRow(i)["SchemaNameText"].ToString())
                {
                    gridView1.ClearSelection();
                    gridView1.SelectRow(i);
                    gridView1.FocusedRowHandle = i;
                    return;
                }
            }
        }
        #endregion

        #region event
        /// <summary>
        /// Bar images are loaded and the filter editor gets UseFilterGrid before InitData binds
        /// anything to it.
        /// </summary>
        private void FrmConditionOfSelect_Load(object sender, EventArgs e)
        {
            ResourceProxy.LoadBarImages(barManager);

            filtrateSelector1.UseFilterGrid = _UseFilterGrid;

            InitData();
        }

        /// <summary>
        /// Every focus move rebuilds the output collection and rebinds the editors for the newly
        /// focused scheme.
        /// </summary>
        private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            InitDataByFocusedRow();
        }

        /// <summary>
        /// 根据方案名称查找并显示相应的数据行
        /// </summary>
        private void InitDataBySchemaName(string schemaName)
        {
            // _parseFiltrate is re-read from the picker so it matches the source currently
            // selected.
            if (lookDataSource.EditValue != null)
            {
                _schemaName = lookDataSource.EditValue.ToString();
                _parseFiltrate = _parseFiltrates.GetParseFiltrate(_schemaName);
            }
            // Every source with a row of this name contributes a snapshot converted by
            // ParseDataRow. Each snapshot is tagged with its source and the scheme name, so
            // SchemaCaseName matching in the save methods works across sources.
            foreach (ParseFiltrate item in _parseFiltrates)
            {
                DataTable dt = item.SchemaDt;
                DataRow[] mem_drs = dt.Select("SchemaNameText='" + schemaName.Replace("'", "''") + "'");
                if (mem_drs != null && mem_drs.Length > 0)
                {
                    ParseFiltrate parseOut = ParseDataRow.GetParseFiltrate(mem_drs[0]);
                    parseOut.schemaName = item.schemaName;
                    parseOut.SchemaCaseName = schemaName;
                    if (_outParseFiltrates.Contains(parseOut.schemaName))
                    {
                        ParseFiltrate outOld = _outParseFiltrates.GetParseFiltrate(parseOut.schemaName);
                        _outParseFiltrates.Remove(outOld);
                        _outParseFiltrates.Add(parseOut);
                    }
                    else
                    {
                        _outParseFiltrates.Add(parseOut);
                    }
                }
            }
            // The editors are bound only from the current source's row, or blank when the current
            // source has no scheme of that name.
            DataTable dtCur = _parseFiltrate.SchemaDt;
            DataRow[] drsCur = dtCur.Select("SchemaNameText='" + schemaName.Replace("'", "''") + "'");
            if (drsCur != null && drsCur.Length > 0)
            {
                BindChildCtrlData(drsCur[0]);
            }
            else
            {
                BindChildCtrlData(null);
            }
        }
       
        /// <summary>
        /// 根据栏目获得选择行焦点
        /// </summary>
        private void InitDataByFocusedRow()
        {
            // Both outputs are reset before rebuilding, so editor state captured for any source is
            // discarded when the user focuses another scheme. A negative handle leaves everything
            // unchanged.
            int focedRow = gridView1.FocusedRowHandle;
            if (focedRow >= 0)
            {
                _outParseFiltrates = new ParseFiltrates();
                _outParseFiltrate = new ParseFiltrate();

                DataRowView dr = (DataRowView)gridView1.GetRow(focedRow);
                String schemaName = dr["SchemaNameText"].ToString();

                InitDataBySchemaName(schemaName); 
            }
        }
        
        /// <summary>
        /// 取消
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel closes only in dialog mode.
            if (_isPopWind)
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Takes a snapshot of the editors into a new ParseFiltrate. It is tagged with the focused
        /// scheme's name and the current source. Only tabs the source shows are filled; the others
        /// keep whatever a new ParseFiltrate holds.
        /// </summary>
        private ParseFiltrate GetCurOutParse()
        {
            ParseFiltrate ParseFiltrate = new ParseFiltrate();
            ParseFiltrate.SchemaCaseName = "";
            int focedRow = gridView1.FocusedRowHandle;
            if (focedRow >= 0)
            {
                DataRow dr = gridView1.GetDataRow(focedRow);
                ParseFiltrate.SchemaCaseName = dr["SchemaNameText"].ToString();
            }
            ParseFiltrate.schemaName = _parseFiltrate.schemaName;
            //条件
            if (_conditionTable != null && _parseFiltrate.conditionTab.TabVisible)
            {
                ParseFiltrate.conditionTab.outData = _conditionTable.GetAdvanceTabData();
                ParseFiltrate.conditionTab.outStringValue = _conditionTable.GetAdvanceTabValue();
                // For the condition and advanced tabs, BaseValue is the same data string as
                // outData, which InintSchemaData later feeds back through SetAdvanceTabValue.
                ParseFiltrate.conditionTab.BaseValue = ParseFiltrate.conditionTab.outData;
            }
            //简易筛选
            if (filtrateSelector1 != null && _parseFiltrate.filtrateTab.TabVisible)
            {
                ParseFiltrate.filtrateTab.FiltrateColoumnsCol = filtrateSelector1.filtrateDataColoumnsCol;
                ParseFiltrate.filtrateTab.outStringValue = filtrateSelector1.GetConditionsSql();
                ParseFiltrate.filtrateTab.BaseValue = filtrateSelector1.GetCurConditions();
            }
            if (_iAdvanceTab != null && _parseFiltrate.advanceTab.TabVisible)
            {
                ParseFiltrate.advanceTab.outStringValue = _iAdvanceTab.GetAdvanceTabValue();
                ParseFiltrate.advanceTab.outData = _iAdvanceTab.GetAdvanceTabData();
                ParseFiltrate.advanceTab.BaseValue = ParseFiltrate.advanceTab.outData;
            }
            //排序
            if (sortTable1 != null && _parseFiltrate.sortTab.TabVisible)
            {
                ParseFiltrate.sortTab.sortDatas = sortTable1.sortDatas;
                ParseFiltrate.sortTab.outStringValue = sortTable1.GetSortSql();
                ParseFiltrate.sortTab.BaseValue = sortTable1.GetSorts();
            }
            if (projectTable1 != null && _parseFiltrate.projectTab.TabVisible)
            {
                ParseFiltrate.projectTab.projectDatas = projectTable1.projectDatas;
                // Side effect: the reportDisaplyColumns property now reflects the column editor's
                // current state.
                _reportDisaplyColumns = projectTable1.projectDatas;

                ParseFiltrate.projectTab.BaseValue = projectTable1.GetCurProjects();
            }
            return ParseFiltrate;
        }

        /// <summary>
        /// Validates the editors, captures them and exposes item 0 of _outParseFiltrates as the
        /// result, closing the dialog with OK in pop-up mode. It returns false and shows the first
        /// message when a check fails. Unlike UpdateCase, the condition and advanced checks here
        /// run only when their tabs are visible.
        /// </summary>
        private bool GetOutData()
        {
            string mystr;
            if (_conditionTable != null && _parseFiltrate.conditionTab.TabVisible)
            {
                mystr = _conditionTable.CheckData();
                if (mystr != null && mystr != "")
                {
                    DialogFactory.ShowMessage(mystr);
                    xtraTabControl.SelectedTabPage = TabPageCondition;
                    return false;
                }
            }
            mystr = filtrateSelector1.CheckData();
            if (mystr != "")
            {
                DialogFactory.ShowMessage(mystr);
                xtraTabControl.SelectedTabPage = TabPageFiltrate;
                return false;
            }
            mystr = sortTable1.CheckData();
            if (mystr != "")
            {
                DialogFactory.ShowMessage(mystr);
                xtraTabControl.SelectedTabPage = TabPageSort;
                return false;
            }

            if (_iAdvanceTab != null && _parseFiltrate.advanceTab.TabVisible)
            {
                mystr = _iAdvanceTab.CheckData();
                if (mystr != "")
                {
                    DialogFactory.ShowMessage(mystr);
                    return false;
                }
            }
            ParseFiltrate parseOut = GetCurOutParse();

            if (_outParseFiltrates == null)
            {
                _outParseFiltrates = new ParseFiltrates();
            }
            if (_outParseFiltrates.Contains(parseOut.schemaName))
            {
                ParseFiltrate outOld = _outParseFiltrates.GetParseFiltrate(parseOut.schemaName);
                _outParseFiltrates.Remove(outOld);
                _outParseFiltrates.Add(parseOut);
            }
            else
            {
                _outParseFiltrates.Add(parseOut);
            }
            
            // The result is item 0 of the collection, not necessarily the snapshot just taken. It
            // depends on the order the collection holds after the remove and add.
            _outParseFiltrate = _outParseFiltrates[0];
            if (_isPopWind)
            {
                this.DialogResult = DialogResult.OK;
            }

            return true;
        }

        /// <summary>
        /// 确认
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // With the default checkbox checked, the scheme is saved first so the default flag is
            // stored, then output is produced. A type "1" scheme is not saved and its output is
            // produced directly. With no focused row, nothing happens.
            if (chkDefualtCase.Checked)
            {
                int focedRow = gridView1.FocusedRowHandle;
                if (focedRow >= 0)
                {
                    DataRowView dr = (DataRowView)gridView1.GetRow(focedRow);
                    if (dr["SchemeType"].ToString() == "1")
                    {
                        GetOutData();
                        return;
                    }
                    // Saving without prompts. It can still open the name dialog when the scheme
                    // cannot be updated in place, and a false return means validation failed, so
                    // the form stays open.
                    if (!UpdateCase(false))
                    {
                        return;
                    }
                    if (_outParseFiltrates != null && _outParseFiltrates.Count > 0)
                    {
                        _outParseFiltrate = _outParseFiltrates[0];
                        if (_isPopWind)
                        {
                            this.DialogResult = DialogResult.OK;
                        }
                    }
                }
            }
            else
            {
                // GetOutData shows its own message on failure; returning leaves the form open.
                if (!GetOutData())
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Keeps insert-line and delete-line enabled only on the filter and sort pages.
        /// </summary>
        private void xtraTabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            if (xtraTabControl.SelectedTabPage == TabPageFiltrate || xtraTabControl.SelectedTabPage == TabPageSort)
            {
                EnableToolBarControl(barCase, true);
            }
            else
            {
                EnableToolBarControl(barCase, false);
            }
        }

        /// <summary>
        /// 是否启用"插入行"和"删除行"
        /// </summary>
        /// <param name="toolbar">工具箱</param>
        /// <param name="enabled">True为启用,反之</param>
        public static void EnableToolBarControl(DevExpress.XtraBars.Bar toolbar, bool enabled)
        {
            // Toggles only the two items named btnInsertLine and btnDelLine among the bar's links,
            // leaving all others as they are. It is static, so it works on any Bar whose items use
            // those names.
            foreach (DevExpress.XtraBars.LinkPersistInfo li in toolbar.LinksPersistInfo)
            {
                switch (li.Item.Name.ToUpper())
                {
                    case "BTNINSERTLINE":
                    case "BTNDELLINE":
                        li.Item.Enabled = enabled;
                        break;
                }
            }
        }

        /// <summary>
        /// 设为公用
        /// </summary>
        private void SetPublic()
        {
            // Publishes the focused private scheme. Type "1" is refused with a message, an already
            // public scheme returns silently, and the user must confirm.
            int focedRow = gridView1.FocusedRowHandle;
            bool isPublic = false;
            string schemaName = "";

            if (focedRow >= 0)
            {
                DataRowView dr = (DataRowView)gridView1.GetRow(focedRow);
                isPublic = Convert.ToBoolean(dr["IsPublic"]);
                schemaName = dr["SchemaNameText"].ToString();
                if (dr["SchemeType"] != System.DBNull.Value && dr["SchemeType"].ToString() =="1")
                {
                    DialogFactory.ShowMessage(ResManager.LoadKDString("系统默认方案不允许进行该操作！", "005034000371"));
                    return;
                }
                if (isPublic)
                {
                    return;
                }
                if (DialogFactory.ShowConfirmMessage(ResManager.LoadKDString("确认将当前方案设为公用吗？", "005034015198"))
                      != DialogResult.Yes)
                {
                    return;
                }

                // First pass: every source that has this scheme is checked for a name clash
                // through ExistUserSchemeToPublic. One clash stops everything, so no source is
                // published unless all pass.
                foreach (ParseFiltrate item in _parseFiltrates)
                {
                    DataTable dt = item.SchemaDt;
                    if (dt != null)
                    {
                        DataRow[] mem_drs = dt.Select("SchemaNameText='" + schemaName.Replace("'", "''") + "'");
                        if (mem_drs != null && mem_drs.Length > 0)
                        {
                            DataRow drCur = mem_drs[0];
                            _iCondition = RemotingHelper.CreateProxy<IConditionOfSelect>(); 
                            // The clash check uses the stored SchemaName column, not the display
                            // name SchemaNameText used for matching rows.
                            if (_iCondition.ExistUserSchemeToPublic(drCur["SchemaName"].ToString(), ClientInfo.HRUser.HRUserID, item.schemaName))
                            {
                                DialogFactory.ShowMessage(ResManager.LoadKDString("当前方案与公用方案或者其他非公用方案名称相同，请改名后再设为公用方案！", "005034015199"));
                                return;
                            }
                        }
                    }
                }
                // Second pass: each matching row is published by its ID.
                foreach (ParseFiltrate item in _parseFiltrates)
                {
                    DataTable dt = item.SchemaDt;
                    if (dt != null)
                    {
                        DataRow[] mem_drs = dt.Select("SchemaNameText='" + schemaName.Replace("'", "''") + "'");
                        if (mem_drs != null && mem_drs.Length > 0)
                        {
                            DataRow drCur = mem_drs[0];
                            _iCondition.SetAsPublic(new Guid(drCur["ID"].ToString()));
                        }
                    }
                }
                //刷新列表
                BuildFiltrateCaseSource();

                // The list is rebuilt so the new public state shows, and the same name is
                // refocused.
                SetRowFocused(schemaName);
                _isSetDefualt = chkDefualtCase.Checked;
                DialogFactory.ShowMessage(ResManager.LoadKDString("方案设为公用成功！", "005034015200"));
            }
        }

        /// <summary>
        /// Runs before the picker's value changes and stores the editor state of the source being
        /// left, so InintSchemaData can restore it if the user comes back. A failed check shows the
        /// message and skips the capture. e.Cancel is not touched here.
        /// </summary>
        private void lookDataSource_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            //取前个的值赋于 OutParse
            if (!isFirstLoad)
            {
                string mystr;
                if (_conditionTable != null)
                {
                    mystr = _conditionTable.CheckData();
                    if (mystr != null && mystr != "")
                    {
                        DialogFactory.ShowMessage(mystr);
                        xtraTabControl.SelectedTabPage = TabPageCondition;
                        return;
                    }
                }
                mystr = filtrateSelector1.CheckData();
                if (mystr != "")
                {
                    DialogFactory.ShowMessage(mystr);
                    xtraTabControl.SelectedTabPage = TabPageFiltrate;
                    return;
                }
                mystr = sortTable1.CheckData();
                if (mystr != "")
                {
                    DialogFactory.ShowMessage(mystr);
                    xtraTabControl.SelectedTabPage = TabPageSort;
                    return;
                }

                if (_iAdvanceTab != null)
                {
                    mystr = _iAdvanceTab.CheckData();
                    if (mystr != "")
                    {
                        DialogFactory.ShowMessage(mystr);
                        return;
                    }
                }
                ParseFiltrate parseOut = GetCurOutParse();
                if (_outParseFiltrates == null)
                {
                    _outParseFiltrates = new ParseFiltrates();
                }
                if (_outParseFiltrates.Contains(parseOut.schemaName))
                {
                    ParseFiltrate outOld = _outParseFiltrates.GetParseFiltrate(parseOut.schemaName);
                    _outParseFiltrates.Remove(outOld);
                    _outParseFiltrates.Add(parseOut);
                }
                else
                {
                    _outParseFiltrates.Add(parseOut);
                }
            }
        }

        /// <summary>
        /// Runs after the new value is in place and rebuilds tabs and editors for it. It is skipped
        /// during InitData's initial selection.
        /// </summary>
        private void lookDataSource_EditValueChanged(object sender, EventArgs e)
        {
            if (!isFirstLoad)
            {
                 InintSchemaData();
            }
        }

        /// <summary>
        /// In status mode, every grid row's ID and Status are sent to the service as two parallel
        /// lists in row order, with 1 for checked and 0 otherwise. Focus is moved to lblMessage
        /// first, taking it off the grid before the table is read. An empty or missing table sends
        /// nothing.
        /// </summary>
        private void FrmConditionOfSelect_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_UseStatus)
            {
                this.lblMessage.Focus();
                DataTable dt = this.gridFiltrateCase.DataSource as DataTable;
                if (dt == null || dt.Rows.Count == 0)
                {
                    return;
                }
                List<Guid> ids = new List<Guid>();
                List<int> states = new List<int>();
                foreach (DataRow dr in dt.Rows)
                {
                    ids.Add(new Guid(dr["ID"].ToString()));
                    states.Add(Boolean.Parse(dr["Status"].ToString()) ? 1 : 0);
                }
                _iCondition.SetFilterFlag(ids, states);
            }
        }
        #endregion
        /// <summary>
        /// Set only by the constructor. InitData reads it to decide the type "1" fallback when
        /// choosing the starting scheme.
        /// </summary>
        private bool IsDefaultIn = false;
    }
}
