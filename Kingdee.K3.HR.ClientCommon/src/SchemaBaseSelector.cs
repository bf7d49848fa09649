/*
 * Shows a user's saved filter schemes in a two-branch tree and lets the user edit the conditions
 * of the chosen scheme in place. When the control is created, it builds a template parser from the
 * report XML, or keeps one passed to SetSchemeParser. It then adds the scheme and quick-search
 * roots and fills the scheme branch from the server, showing the user's default scheme. Focusing a
 * scheme copies its saved conditions onto template columns as child rows, each cell editor is
 * chosen from the column's control type, and edits are written back into the row's Tag. Callers
 * read the result through GetFiltrateParser, ToString and CheckData, or reopen the scheme editor
 * through PopUpModifySchemaWindow.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.ClientCommon.FactoryService;
using Kingdee.K3.HR.ClientCommon.Public;
using Kingdee.K3.HR.ClientCommon.ReportCase;
using Kingdee.K3.HR.Common;
using Kingdee.K3.HR.Common.BusinessInterface;
using Kingdee.K3.HR.Common.Exceptions;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common.Reports;
using Kingdee.K3.HR.HRControl;

using Environment = Kingdee.K3.HR.Common.Environment;
#endregion

namespace Kingdee.K3.HR.ClientCommon
{
    /// <summary>
    /// The designer-built children only exist after OnCreateControl runs InitializeComponent. Until
    /// the control is created, the tree, both root nodes and the bar items are null, and every
    /// member that walks fieldRootNode depends on that having happened outside design mode.
    /// </summary>
    public class SchemaBaseSelector : System.Windows.Forms.Panel
    {
        #region private members
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// One tree holds both scheme rows and condition rows; handlers read and write cells by the
        /// column field names Name, Operation, Value and FieldValue used as string indexers.
        /// </summary>
        private TreeList treeList;
        /// <summary>
        /// Root of the scheme branch; each child carries a ParseFiltrate in Tag, and the root's own
        /// Value cell shows the name of the scheme currently in use.
        /// </summary>
        private TreeListNode schemaRootNode;
        /// <summary>
        /// Root of the condition branch; its children are rebuilt whenever a scheme is chosen, each
        /// carrying a cloned FiltrateColoumn in Tag that GetFiltrateParser, ToString and CheckData
        /// read.
        /// </summary>
        private TreeListNode fieldRootNode;
        private TreeListColumn colOperation;
        private TreeListColumn colValue;
        private TreeListColumn colName;
        /// <summary>
        /// Default editor of the Value column, used whenever CustomNodeCellEdit assigns none, such
        /// as a date column whose operator is one of the emptiness labels.
        /// </summary>
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        private ISecurityService _security = null;
        private BarManager barManager1;
        private BarButtonItem SearchButton;
        private BarButtonItem ShowDetailButton;
        private BarButtonItem ModifyButton;
        private DevExpress.XtraBars.Bar SelectorBar;
        private DevExpress.XtraNavBar.NavBarControl navBarConditionStatus;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        /// <summary>
        /// Holds the stored value behind a displayed one, such as the key returned by the F7
        /// picker, while the Value column holds the text the user sees.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn colFieldValue;
        /// <summary>
        /// Super-tip controller that shows the ToString filter text after focus changes and when
        /// the details button is clicked.
        /// </summary>
        private DevExpress.Utils.ToolTipController DetailTip;
        /// <summary>
        /// Read only once, in OnCreateControl, so changing it after the control is created does not
        /// change the buttons.
        /// </summary>
        private bool _showSearchButton = false;

        /// <summary>
        /// Name of the last focused scheme node, set in treeList_FocusedNodeChanged and passed to
        /// the scheme editor dialog; the default scheme chosen at load does not set it.
        /// </summary>
        private string _selectedSchemaName;

        /// <summary>
        /// 报表架构名称
        /// </summary>
        private string _schemaName;

        /// <summary>
        /// xml路径
        /// </summary>
        private string _xmlPath;

        /// <summary>
        /// 菜单ID
        /// </summary>
        private Guid _permissionMenuID;

        /// <summary>
        /// Scheme whose conditions are shown now. It is set from the focused scheme node's Tag or
        /// from the editor dialog's result, and GetFiltrateParser reuses it in place.
        /// </summary>
        private ParseFiltrate _filtrateSchemeParser;

        /// <summary>
        /// Template parser built from the report XML. Its filter columns decide which fields may
        /// appear as conditions and supply the editor settings that saved conditions lack.
        /// </summary>
        private ParseFiltrate _xmlFiltrateSchemeParser;
        #endregion
        /// <summary>
        /// Both operator labels are loaded once because the operator lists, value clearing,
        /// ToString and CheckData all compare Operation cell text against these exact strings.
        /// </summary>
        public SchemaBaseSelector()
            : base()
        {
            _strNull = ResManager.LoadKDString("为空", "005034000062", SubSystemType.HR); 
            _strNoNull = ResManager.LoadKDString("不为空", "005034000045", SubSystemType.HR); 
        }


        /// <summary>
        /// The proxy is created on the first read and reused for the life of the control.
        /// </summary>
        public ISecurityService SecurityProxy
        {
            get
            {
                if (_security == null)
                {
                    _security = FactoryService.RemotingHelper.CreateProxy<ISecurityService>();
                }

                return _security;
            }
        }

        private string _unitPermission = string.Empty;

        /// <summary>
        /// Returns the permission sub-SQL for PermissionMenuID, fetched from the security service
        /// on first read and then cached. With an empty menu ID it returns the empty string and
        /// never calls the service. An empty reply is not cached, so the service is asked again on
        /// the next read. A cached value is kept even if the menu ID changes later.
        /// </summary>
        public string UnitPermission
        {
            get
            {
                if (PermissionMenuID != Guid.Empty)
                {
                    if (string.IsNullOrEmpty(_unitPermission))
                    {
                        _unitPermission = SecurityProxy.GetUserPermissionRangesAsSubSql(PermissionMenuID);
                    }
                }
                return _unitPermission;
            }
        }

        /// <summary>
        /// 是否显示查询按钮
        /// </summary>
        public bool ShowSearchButton
        {
            get
            {
                return _showSearchButton;
            }
            set
            {
                _showSearchButton = value;
            }
        }

        /// <summary>
        /// 当前选择的方案
        /// </summary>
        public string SelectedSchemaName
        {
            get
            {
                return _selectedSchemaName;
            }
        }

        /// <summary>
        /// 报表架构名称
        /// </summary>
        [DefaultValue("EmployeeFilterScheme")]
        public string SchemaName
        {
            get
            {
                // A null field falls back to the default name, so assigning null restores it.
                return _schemaName ?? "EmployeeFilterScheme";
            }
            set
            {
                _schemaName = value;
            }
        }

        /// <summary>
        /// xml路径
        /// </summary>
        [DefaultValue("\\xml\\EmployeeFilterReport.xml")]
        public string XmlPath
        {
            get
            {
                // As with SchemaName, assigning null restores the default relative path.
                return _xmlPath ?? "\\xml\\EmployeeFilterReport.xml";
            }
            set
            {
                _xmlPath = value;
            }
        }

        /// <summary>
        /// 设置权限菜单ID
        /// </summary>
        protected Guid PermissionMenuID
        {
            get
            {
                return _permissionMenuID;
            }
            set
            {
                _permissionMenuID = value;
            }
        }

        /// <summary>
        /// A parser passed here before the control is created replaces the one LoadXmlSettings
        /// would build, because that method only builds one while this field is still null.
        /// </summary>
        public void SetSchemeParser(ParseFiltrate schemaParser)
        {
            _xmlFiltrateSchemeParser = schemaParser;
        }

        /// <summary>
        /// 控件显示时初始化
        /// </summary>
        protected override void OnCreateControl()
        {
            // Child controls are built here rather than in the constructor, so none of them exist
            // before the control is first created.
            InitializeComponent();

            //是否显示查询按钮
            if (ShowSearchButton == false)
            {
                // Search and details stay hidden unless ShowSearchButton was set before creation,
                // and the bar that holds them is hidden in every case just below.
                this.SearchButton.Visibility = BarItemVisibility.Never;
                this.ShowDetailButton.Visibility = BarItemVisibility.Never;
            }

            //隐藏操作栏
            SelectorBar.Visible = false;

            base.OnCreateControl();

            // Must run before InitSchemaNode: scheme rows copy the template's advanced-tab
            // visibility, and InitFieldNode matches saved conditions against the template's
            // columns.
            LoadXmlSettings();
            // In design mode no root nodes are added, so schemaRootNode and fieldRootNode stay
            // null.
            if (!this.DesignMode)
            {
                // Both roots are top-level nodes (parent -1), with the scheme root appended first
                // so it sits above the quick-search root; their Name cells carry the labels shown
                // in the tree.
                schemaRootNode = treeList.AppendNode(ResManager.LoadKDString("过滤方案", "005034055333", SubSystemType.HR), -1);
                schemaRootNode.SetValue("Name", ResManager.LoadKDString("过滤方案", "005034055333", SubSystemType.HR));
                fieldRootNode = treeList.AppendNode(ResManager.LoadKDString("快速查找", "005034055332", SubSystemType.HR), -1);
                fieldRootNode.SetValue("Name", ResManager.LoadKDString("快速查找", "005034055332", SubSystemType.HR));

                //初始化方案节点
                InitSchemaNode(schemaRootNode);
            }
        }

        /// <summary>
        /// 根据上下文菜单提供的唯一标识码加载xml中对应结点信息
        /// </summary>
        private void LoadXmlSettings()
        {
            // The report fields for SchemaName are loaded before the XML at XmlPath is parsed, and
            // nothing is rebuilt when a parser already exists.
            if (_xmlFiltrateSchemeParser == null)
            {
                _xmlFiltrateSchemeParser = new ParseFiltrate();
                _xmlFiltrateSchemeParser.schemaName = SchemaName;
                _xmlFiltrateSchemeParser.LoadFieldFromReport(SchemaName);
                _xmlFiltrateSchemeParser.ParseXml(XmlPath);
            }
        }

        /// <summary>
        /// 初始化方案节点
        /// </summary>
        /// <param name="schemaRootNode"></param>
        private void InitSchemaNode(TreeListNode schemaRootNode)
        {
            // Path used at creation: it rebuilds the scheme list and also shows the user's default
            // scheme.
            InitSchemaNode(schemaRootNode, true);
        }

        /// <summary>
        /// 初始化方案节点(是否聚焦到默认)
        /// </summary>
        /// <param name="schemaRootNode"></param>
        /// <param name="isFocusOnDefault"></param>
        private void InitSchemaNode(TreeListNode schemaRootNode, bool isFocusOnDefault)
        {
            try
            {

                // Clearing first lets this run again after the editor dialog saves without
                // duplicating scheme nodes.
                schemaRootNode.Nodes.Clear();
                IConditionOfSelect conditionProxy = FactoryService.RemotingHelper.CreateProxy<IConditionOfSelect>();
                // Schemes are requested by SchemaName together with the current HR user's ID.
                DataTable schemaDT = conditionProxy.GetPUBFilterSchemaDT(SchemaName, ClientInfo.HRUser.HRUserID);
                foreach (DataRow dataRow in schemaDT.Rows)
                {
                    // The node is created empty and named from SchemaNameText;
                    // setFocusBySchemaName later finds schemes by this Name text.
                    TreeListNode node = treeList.AppendNode(null, schemaRootNode);
                    node.SetValue("Name", dataRow["SchemaNameText"]);
                    ParseFiltrate tempFiltrate = ParseDataRow.GetParseFiltrate(dataRow);
                    // Advanced-tab visibility comes from the template rather than the stored
                    // scheme, so every listed scheme follows the current report setting.
                    if (_xmlFiltrateSchemeParser.advanceTab != null)
                    {
                        tempFiltrate.advanceTab.TabVisible = _xmlFiltrateSchemeParser.advanceTab.TabVisible;
                    }
                    node.Tag = tempFiltrate;
                    // 根据默认过滤方案ID来设置初始选择节点
                    if (isFocusOnDefault && dataRow["MyDefaultID"] != null && dataRow["MyDefaultID"].ToString().Length > 0)
                    {
                        // A DBNull MyDefaultID converts to an empty string, so it does not count
                        // as a default. When several rows qualify, each rebuilds the condition
                        // branch and the last one wins. The focused node is not changed here.
                        schemaRootNode.SetValue("Value", dataRow["SchemaNameText"]);
                        InitFieldNode(node);
                    }
                }

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 初始化条件节点
        /// </summary>
        /// <param name="node"></param>
        private void InitFieldNode(TreeListNode node)
        {
            // The scheme is recorded as current before rebuilding, so GetFiltrateParser later
            // works on this same ParseFiltrate instance.
            _filtrateSchemeParser = node.Tag as ParseFiltrate;
            InitFieldNode(_filtrateSchemeParser);
        }

        /// <summary>
        /// 初始化条件节点
        /// </summary>
        /// <param name="parseFiltrate"></param>
        private void InitFieldNode(ParseFiltrate parseFiltrate)
        {
            // Edits live only on the cloned columns in the row Tags. Switching schemes discards
            // them unless GetFiltrateParser was called first to write them into the current
            // scheme.
            fieldRootNode.Nodes.Clear();
            FiltrateColoumnsCol fitrateCol = parseFiltrate.filtrateTab.FiltrateColoumnsCol;
            foreach (FiltrateColoumn item in fitrateCol)
            {
                // The outer loop keeps the saved scheme's order. A saved condition with no
                // template column of equal Field and FieldName is dropped, and one that matches
                // several template columns yields one row per match.
                foreach (FiltrateColoumn schemeColumn in _xmlFiltrateSchemeParser.filtrateTab.FiltrateColoumnsCol)
                {
                    if (schemeColumn.Field == item.Field && schemeColumn.FieldName == item.FieldName)
                    {
                        TreeListNode node = treeList.AppendNode(null, fieldRootNode);
                        // Cloning gives each row its own editor settings, so later edits never
                        // change the template. The saved condition contributes only its values,
                        // operators and brackets.
                        FiltrateColoumn column = schemeColumn.Clone() as FiltrateColoumn;
                        column = ParseFiltrate.RebindFiltrateColumn(column);
                        column.FieldValue = item.FieldValue;
                        column.compareValue = item.compareValue;
                        column.compareOperation = item.compareOperation;
                        column.logicOperation = item.logicOperation;
                        column.leftBracket = item.leftBracket;
                        column.rightBracket = item.rightBracket;
                        node.Tag = column;
                        // The cells mirror the copied values so the tree shows them. From here on
                        // the cells are what the user edits, and treeList_CellValueChanged writes
                        // them back to this Tag.
                        node.SetValue("Name", item.FieldName);
                        node.SetValue("Operation", item.compareOperation);
                        node.SetValue("Value", item.compareValue);
                        node.SetValue("FieldValue", item.FieldValue);
                    }
                }
            }
            fieldRootNode.Expanded = true;
        }

        /// <summary>
        /// 焦点改变时触发初始化条件节点动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeList_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            // Focusing a scheme rebuilds its conditions, puts its name on the scheme root, records
            // it as selected and shows the resulting filter text in a hint anchored to this
            // control's grandparent.
            if (e.Node.Tag is ParseFiltrate)
            {
                InitFieldNode(e.Node);
                schemaRootNode.SetValue("Value", e.Node["Name"]);
                _selectedSchemaName = e.Node["Name"].ToString();
                DetailTip.ShowHint(ToString(), Parent.Parent, ToolTipLocation.RightCenter);
            }

            // Only condition rows may edit the Operation and Value columns; scheme rows and both
            // roots stay read-only.
            if (e.Node.Tag is FiltrateColoumn)
            {
                colOperation.OptionsColumn.AllowEdit = true;
                colValue.OptionsColumn.AllowEdit = true;
            }
            else
            {
                colOperation.OptionsColumn.AllowEdit = false;
                colValue.OptionsColumn.AllowEdit = false;
            }

            // Focusing the condition root shows the same filter text, this time at the mouse
            // position.
            if (e.Node == fieldRootNode)
            {
                DetailTip.ShowHint(ToString(), ToolTipLocation.RightCenter, Control.MousePosition);
            }
        }

        /// <summary>
        /// 对代码控制的结点设置可编辑操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeList_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            // The editor is chosen per cell each time an edit starts, and only for the Value and
            // Operation columns; Name and FieldValue keep their default editors.
            if (e.Column.Name != "colValue" && e.Column.Name != "colOperation")
            {
                return;
            }
            //只有代码控制的结点，需要设置可编辑操作
            if (e.Node.Tag is FiltrateColoumn)
            {
                // This switch also runs for the Operation column, but the operator list assigned
                // further down replaces whatever editor it sets.
                FiltrateColoumn tempColumn = e.Node.Tag as FiltrateColoumn;
                switch (tempColumn.CurControlType)
                {
                    // Combo items are taken from the Text column of the column's data source.
                    case ChildControlType.COMBOBOXEDIT:
                        RepositoryItemComboBox comboEdit = new RepositoryItemComboBox();
                        //绑定下拉列表内容
                        BindToComboBox(tempColumn.ChildColDataSource, comboEdit, "Text");
                        e.RepositoryItem = comboEdit;
                        break;
                    case ChildControlType.LOOKUPEDIT:
                        RepositoryItemLookUpEdit lookupEdit = new RepositoryItemLookUpEdit();

                        // A bit field without a reference field uses the fixed Yes/No table from
                        // YesNoTab, storing ID and showing Name.
                        if (tempColumn.ValueType == "bit" &&
                            tempColumn.FRefFieldName == "")//是否性质的特殊处理,不需要继续绑定数据源
                        {
                            new LookupEditDecorator(lookupEdit, "ID", "ID", "Name", tempColumn.FieldName, "Name", tempColumn.FieldName, YesNoTab());
                        }
                        else
                        {
                            new LookupEditDecorator(
                           lookupEdit//将要装饰的控件
                           , tempColumn.FRefFieldName//数据源中的值字段
                           , "ID"//页面绑定列的ID
                           , tempColumn.FRefShowFieldName//页面列绑定是用来显示的列
                           , tempColumn.FieldName//数据源中的值字段
                           , tempColumn.FRefShowFieldName//数据源中的显示字段
                           , tempColumn.FieldName//页面列绑定是用来显示的列
                           , tempColumn.ChildColDataSource);//数据源
                        }
                        //设置下拉列表窗体宽度
                        lookupEdit.PopupFormWidth = e.Column.Width;
                        e.RepositoryItem = lookupEdit;
                        break;
                    case ChildControlType.TEXTEDIT:
                        RepositoryItemTextEdit textEdit = new RepositoryItemTextEdit();
                        // A maxLength of zero applies no length limit.
                        if (tempColumn.maxLength != 0)
                        {
                            textEdit.MaxLength = tempColumn.maxLength;
                        }
                        e.RepositoryItem = textEdit;
                        break;
                    case ChildControlType.TIMEEDIT:
                        RepositoryItemTextEdit timeEdit = new RepositoryItemTextEdit();
                        timeEdit.DisplayFormat.FormatType = FormatType.Numeric;
                        timeEdit.EditFormat.FormatType = FormatType.Numeric;
                        timeEdit.Mask.MaskType = MaskType.RegEx;
                        // Accepts an hour from 0 to 23, with an optional leading zero, followed by
                        // two-digit minutes from 00 to 59. For example, 7:05 and 23:59 pass, while
                        // 24:00 does not.
                        timeEdit.Mask.EditMask = @"([1-9]|[01]?[0-9]|2[0-3]):[0-5]\d";
                        if (tempColumn.maxLength != 0)
                        {
                            timeEdit.MaxLength = tempColumn.maxLength;
                        }
                        e.RepositoryItem = timeEdit;
                        break;
                    case ChildControlType.DATETIME:
                        // With an emptiness operator the value is blanked and no date editor is
                        // assigned, because the break below leaves the outer switch; the column's
                        // default text editor is used instead.
                        if (null != e.Node["Operation"])
                        {
                            if (e.Node["Operation"].ToString() == _strNull || e.Node["Operation"].ToString() == _strNoNull)
                            {
                                //为空或不为空时清空日期数据
                                if (null != e.Node["Value"])
                                {
                                    if (e.Node["Value"].ToString() != "")
                                    {
                                        e.Node["Value"] = "";
                                    }
                                }
                                break;
                            }
                        }
                        // The editor follows the column's display format, and an unknown or empty
                        // format falls back to the plain date editor.
                        switch (tempColumn.FDataTypeFormat)
                        {
                            case "yyyy-MM-dd":
                                // Dates are bounded by Environment.MINDATE and MAXDATE, and the
                                // mask also serves as the display format, so the cell shows
                                // exactly the masked text.
                                HRRepositoryItemDateEdit dateEdit = new HRRepositoryItemDateEdit();
                                dateEdit.MinValue = Environment.MINDATE;
                                dateEdit.MaxValue = Environment.MAXDATE;
                                dateEdit.EditMask = "yyyy-MM-dd";
                                dateEdit.Mask.MaskType = MaskType.DateTime; //日期格式限制
                                dateEdit.Mask.UseMaskAsDisplayFormat = true;
                                e.RepositoryItem = dateEdit;
                                //列内容为空时设置为当日日期
                                if (e.Node["Value"] != null && e.Node["Value"].ToString() == "")
                                {
                                    // Only an empty string is replaced with today's date; a null
                                    // cell is left unchanged.
                                    e.Node["Value"] = DateTimeUtil.ToDateString(DateTime.Now);
                                }
                                break;
                            case "yyyy-MM-dd HH:mm":
                                HRRepositoryItemDateEdit dateTimeEdit = new HRRepositoryItemDateEdit();
                                dateTimeEdit.MinValue = Environment.MINDATE;
                                dateTimeEdit.MaxValue = Environment.MAXDATE;
                                dateTimeEdit.EditMask = "yyyy-MM-dd HH:mm";
                                dateTimeEdit.Mask.UseMaskAsDisplayFormat = true;
                                dateTimeEdit.Mask.MaskType = MaskType.DateTime; //日期格式限制
                                e.RepositoryItem = dateTimeEdit;
                                //列内容为空时设置为当天时间
                                if (e.Node["Value"] != null && e.Node["Value"].ToString() == "")
                                {
                                    e.Node["Value"] = DateTimeUtil.ToDateString(DateTime.Now) + " " + DateTimeUtil.ToHourMinuteString(DateTime.Now);
                                }
                                break;
                            case "yyyy-MM-dd HH:mm:ss":
                                HRRepositoryItemDateEdit dateTime2Edit = new HRRepositoryItemDateEdit();
                                dateTime2Edit.MinValue = Environment.MINDATE;
                                dateTime2Edit.MaxValue = Environment.MAXDATE;
                                dateTime2Edit.EditMask = "yyyy-MM-dd HH:mm:ss";
                                dateTime2Edit.Mask.UseMaskAsDisplayFormat = true;
                                dateTime2Edit.Mask.MaskType = MaskType.DateTime; //日期格式限制
                                e.RepositoryItem = dateTime2Edit;
                                //列内容为空时设置为当天时间
                                if (e.Node["Value"] != null && e.Node["Value"].ToString() == "")
                                {
                                    e.Node["Value"] = DateTimeUtil.ToDateTimeString(DateTime.Now);
                                }
                                break;
                            case "HH:mm":
                                RepositoryItemTextEdit timeEdit2 = new RepositoryItemTextEdit();
                                timeEdit2.DisplayFormat.FormatType = FormatType.Numeric;
                                timeEdit2.EditFormat.FormatType = FormatType.Numeric;
                                timeEdit2.Mask.MaskType = MaskType.RegEx;
                                // HH:mm reuses the hour-minute mask of the TIMEEDIT case.
                                timeEdit2.Mask.EditMask = @"([1-9]|[01]?[0-9]|2[0-3]):[0-5]\d";
                                e.RepositoryItem = timeEdit2;
                                //列内容为空时设置为当天时间
                                if (e.Node["Value"] != null && e.Node["Value"].ToString() == "")
                                {
                                    e.Node["Value"] = DateTimeUtil.ToHourMinuteString(DateTime.Now);
                                }
                                break;
                            case "HH:mm:ss":
                                RepositoryItemTextEdit timeEdit3 = new RepositoryItemTextEdit();
                                timeEdit3.DisplayFormat.FormatType = FormatType.Numeric;
                                timeEdit3.EditFormat.FormatType = FormatType.Numeric;
                                timeEdit3.Mask.MaskType = MaskType.RegEx;
                                timeEdit3.Mask.EditMask = @"([1-9]|[01]?[0-9]|2[0-3]):[0-5]\d";
                                e.RepositoryItem = timeEdit3;
                                //列内容为空时设置为当天时间
                                if (e.Node["Value"] != null && e.Node["Value"].ToString() == "")
                                {
                                    e.Node["Value"] = DateTimeUtil.ToTimeString(DateTime.Now);
                                }
                                break;
                            default:
                                HRRepositoryItemDateEdit dateDefaultEdit = new HRRepositoryItemDateEdit();
                                dateDefaultEdit.MinValue = Environment.MINDATE;
                                dateDefaultEdit.MaxValue = Environment.MAXDATE;
                                dateDefaultEdit.EditMask = "yyyy-MM-dd";
                                dateDefaultEdit.Mask.MaskType = MaskType.DateTime; //日期格式限制
                                dateDefaultEdit.Mask.UseMaskAsDisplayFormat = true;
                                e.RepositoryItem = dateDefaultEdit;
                                //列内容为空时设置为当日日期
                                if (e.Node["Value"] != null && e.Node["Value"].ToString() == "")
                                {
                                    e.Node["Value"] = DateTimeUtil.ToDateString(DateTime.Now);
                                }
                                break;
                        }
                        break;
                    case ChildControlType.NUMERIC:
                        RepositoryItemTextEdit numericEdit = new RepositoryItemTextEdit();
                        numericEdit.DisplayFormat.FormatType = FormatType.Numeric;
                        numericEdit.EditFormat.FormatType = FormatType.Numeric;

                        numericEdit.Mask.MaskType = MaskType.RegEx;
                        // The default allows an optional minus sign, then either up to ten digits,
                        // or an integer part of 0 or up to ten digits with no leading zero
                        // followed by a point and up to two decimals.
                        numericEdit.Mask.EditMask = @"-?((0|[1-9]{1}\d{0,9})\.\d{0,2}|\d{0,10})";
                        numericEdit.MaxLength = 10;
                        // Example with maxLength 4: the mask becomes
                        // -?((0|[1-9]{1}\d{0,3})\.\d{0,2}|\d{0,4}), and MaxLength caps the whole
                        // text, sign and point included, at four characters. So 1234 and 12.5 fit
                        // but 12345 does not. Values outside 1 to 10 keep the ten-digit default.
                        if (tempColumn.maxLength > 0 && tempColumn.maxLength <= 10)
                        {
                            numericEdit.MaxLength = tempColumn.maxLength;
                            numericEdit.Mask.EditMask = @"-?((0|[1-9]{1}\d{0," + Convert.ToString(tempColumn.maxLength - 1) + @"})\.\d{0,2}|\d{0," + Convert.ToString(tempColumn.maxLength) + "})";
                        }
                        e.RepositoryItem = numericEdit;
                        break;
                    case ChildControlType.INT:
                        RepositoryItemTextEdit xnumericEdit = new RepositoryItemTextEdit();
                        xnumericEdit.DisplayFormat.FormatType = FormatType.Numeric;
                        xnumericEdit.EditFormat.FormatType = FormatType.Numeric;

                        xnumericEdit.Mask.MaskType = MaskType.RegEx;
                        // The default accepts a single digit, or up to five digits with no leading
                        // zero, so 0 and 40000 pass while 007 does not.
                        xnumericEdit.Mask.EditMask = @"\d|[1-9]\d{0,4}";
                        xnumericEdit.MaxLength = 5;
                        // With maxLength 3 the mask becomes \d|[1-9]\d{0,2}, which allows 0 to
                        // 999.
                        if (tempColumn.maxLength > 0 && tempColumn.maxLength <= 5)
                        {
                            xnumericEdit.MaxLength = tempColumn.maxLength;
                            xnumericEdit.Mask.EditMask = @"\d|[1-9]\d{0," + (tempColumn.maxLength - 1).ToString() + "}";
                        }
                        e.RepositoryItem = xnumericEdit;
                        break;
                    case ChildControlType.F7:
                        RepositoryItemTextEdit f7Edit = new RepositoryItemTextEdit();
                        e.RepositoryItem = f7Edit;
                        // The text box is read-only, so an F7 value can only come from the picker
                        // opened by the F7 key or a double-click.
                        f7Edit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.f7Edit_KeyDown);
                        f7Edit.DoubleClick += new System.EventHandler(this.f7Edit_DoubleClick);
                        f7Edit.ReadOnly = true;
                        break;
                }

                #region 比较值控件定义

                // tempColumn is non-null here because the Tag type was checked above. The operator
                // list depends first on the control type, then on the column's value type.
                if (e.Column == colOperation && tempColumn != null)
                {
                    string[] arrString = null;
                    if (tempColumn.CurControlType == ChildControlType.F7 ||
                        tempColumn.CurControlType == ChildControlType.TEXTEDIT ||
                        tempColumn.CurControlType == ChildControlType.COMBOBOXEDIT)
                    {
                        // Text, combo and picker columns get only equality and the emptiness
                        // labels, after a blank first entry.
                        arrString = new string[] {"", "=", "<>", _strNull,_strNoNull };
                    }
                    else if (tempColumn.ValueType.ToUpper() == "DATETIME")
                    {
                        // Date value types add the ordering comparisons but not Like.
                        arrString = new string[] { "", "=", "<>", ">", "<", ">=", "<=", _strNull, _strNoNull };
                    }
                    else if (tempColumn.ValueType.ToUpper() == "BIT" && tempColumn.FRefFieldName == "")
                    {
                        arrString = new string[] { "", "=", "<>", _strNull, _strNoNull };
                    }
                    else
                    {
                        // Every other type, numbers included, gets Like, Not Like and the ordering
                        // comparisons.
                        arrString = new string[] { "", "Like", "=", "<>", ">", "<", ">=", "<=", "Not Like" 
                            ,_strNull,_strNoNull};
                    }

                    RepositoryItemComboBox comboEdit = new RepositoryItemComboBox();
                    // HideTextEditor makes the combo pick-only, so an operator can only be chosen
                    // from the list.
                    comboEdit.TextEditStyle = TextEditStyles.HideTextEditor;
                    //构建操作符数据集
                    DataTable dt = this.buildCustomTable(arrString);
                    //绑定下拉列表内容
                    BindToComboBox(dt, comboEdit, "");
                    e.RepositoryItem = comboEdit;

                    // If an emptiness operator is already set while a value remains, both Value
                    // and FieldValue are cleared and the operator combo is made read-only for this
                    // edit.
                    if (e.Node["Operation"] != null && e.Node["Operation"].ToString() == _strNull || e.Node["Operation"] != null && e.Node["Operation"].ToString() == _strNoNull)
                    {
                        if ((e.Node["Value"] != null && e.Node["Value"].ToString() != "") || (e.Node["FieldValue"] != null && e.Node["FieldValue"].ToString() != ""))
                        {
                            e.Node["Value"] = "";
                            e.Node["FieldValue"] = "";
                            comboEdit.ReadOnly = true;
                        }
                    }
                }
                #endregion
            }
        }
        /// <summary>
        /// 修改节点后触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeList_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Copies the edited cells into the row's FiltrateColoumn so GetFiltrateParser and
            // ToString see the change; Convert.ToString turns a null cell into an empty string.
            if (e.Node.Tag is FiltrateColoumn)
            {

                (e.Node.Tag as FiltrateColoumn).compareValue = Convert.ToString(e.Node["Value"]);
                (e.Node.Tag as FiltrateColoumn).FieldValue = Convert.ToString(e.Node["FieldValue"]);
                (e.Node.Tag as FiltrateColoumn).compareOperation = Convert.ToString(e.Node["Operation"]);
            }
        }

        /// <summary>
        /// 双击打开修改方案窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeList_DoubleClick(object sender, EventArgs e)
        {
            // Only the first selected node is checked, and only a scheme row opens the editor.
            if (treeList.Selection.Count > 0 && treeList.Selection[0].Tag is ParseFiltrate)
            {
                PopUpModifySchemaWindow();

            }
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeList = new DevExpress.XtraTreeList.TreeList();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colOperation = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colValue = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            colFieldValue = new DevExpress.XtraTreeList.Columns.TreeListColumn();

            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);

            this.SelectorBar = new DevExpress.XtraBars.Bar();
            this.SearchButton = new DevExpress.XtraBars.BarButtonItem();
            this.ModifyButton = new DevExpress.XtraBars.BarButtonItem();
            this.ShowDetailButton = new DevExpress.XtraBars.BarButtonItem();

            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();

            this.navBarConditionStatus = new DevExpress.XtraNavBar.NavBarControl();
            this.DetailTip = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.navBarConditionStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // treeList
            // 
            this.treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName,
            this.colOperation,
            this.colValue,
            this.colFieldValue});
            this.treeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList.Location = new System.Drawing.Point(0, 0);
            this.treeList.Name = "treeList";
            this.treeList.OptionsView.ShowColumns = false;
            this.treeList.OptionsView.ShowIndicator = false;
            this.treeList.Size = new System.Drawing.Size(200, 79);
            this.treeList.TabIndex = 0;
            this.treeList.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.treeList_CustomNodeCellEdit);
            this.treeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList_FocusedNodeChanged);
            this.treeList.DoubleClick += new System.EventHandler(this.treeList_DoubleClick);
            this.treeList.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.treeList_CellValueChanged);
            // 
            // colName
            // 
            this.colName.Caption = "名称";
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.OptionsColumn.AllowMove = false;
            this.colName.OptionsColumn.ReadOnly = true;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            this.colName.Width = 140;
            // 
            // colOperation
            // 
            this.colOperation.Caption = "比较";
            this.colOperation.FieldName = "Operation";
            this.colOperation.Name = "colOperation";
            this.colOperation.OptionsColumn.AllowMove = false;
            this.colOperation.Visible = true;
            this.colOperation.VisibleIndex = 1;
            this.colOperation.Width = 60;
            // 
            // colValue
            // 
            this.colValue.Caption = "值";
            this.colValue.ColumnEdit = this.repositoryItemTextEdit1;
            this.colValue.FieldName = "Value";
            this.colValue.Name = "colValue";
            this.colValue.OptionsColumn.AllowMove = false;
            this.colValue.Visible = true;
            this.colValue.VisibleIndex = 2;
            this.colValue.Width = 126;
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // colFieldValue
            //
            this.colFieldValue.Caption = "数据值";
            this.colFieldValue.FieldName = "FieldValue";
            this.colFieldValue.Name = "colFieldValue";
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.SelectorBar});
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControl1);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ModifyButton,
            this.SearchButton,
            this.ShowDetailButton});
            this.barManager1.MaxItemId = 3;
            // 
            // SelectorBar
            // 
            this.SelectorBar.BarName = "toolBar";
            this.SelectorBar.DockCol = 0;
            this.SelectorBar.DockRow = 0;
            this.SelectorBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.SelectorBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.SearchButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.ModifyButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.ShowDetailButton)});
            this.SelectorBar.OptionsBar.AllowQuickCustomization = false;
            this.SelectorBar.Text = "操作栏";            

            // 
            // SearchButton
            // 
            this.SearchButton.Caption = "查询";
            this.SearchButton.Id = 2;
            this.SearchButton.Name = "SearchButton";
            this.SearchButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.SearchButton_ItemClick);
            // 
            // ModifyButton
            // 
            this.ModifyButton.Caption = "过滤";
            this.ModifyButton.Id = 1;
            this.ModifyButton.Name = "ModifyButton";
            this.ModifyButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ModifyButton_ItemClick);

            // 
            // ShowDetailButton
            // 
            this.ShowDetailButton.Caption = "详细信息";
            this.ShowDetailButton.Id = 0;
            this.ShowDetailButton.Name = "ShowDetailButton";
            this.ShowDetailButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ShowDetailButton_ItemClick);
            //
            // DetailTip
            //
            this.DetailTip.SetSuperTip(this.barDockControlLeft, null);
            this.DetailTip.SetSuperTip(this.barDockControlBottom, null);
            this.DetailTip.SetSuperTip(this.barDockControl1, null);
            this.DetailTip.SetSuperTip(this.barDockControlRight, null);

            //
            // navBarConditionStatus
            //
            this.navBarConditionStatus.ActiveGroup = null;
            this.navBarConditionStatus.ContentButtonHint = null;
            this.navBarConditionStatus.Location = new System.Drawing.Point(0, 0);
            this.navBarConditionStatus.Name = "navBarConditionStatus";
            this.navBarConditionStatus.OptionsNavPane.ExpandedWidth = 140;
            this.navBarConditionStatus.Size = new System.Drawing.Size(140, 300);
            this.navBarConditionStatus.TabIndex = 0;

            //
            // DetailTip
            //
            this.DetailTip.Rounded = true;
            this.DetailTip.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            //
            // SchemaBaseSelector
            //         
            this.AutoScroll = true;
            this.Controls.Add(this.treeList);
            this.Controls.Add(this.barDockControl1);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlLeft);
            this.DetailTip.SetSuperTip(this, null);
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.navBarConditionStatus)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// 点击“查询”时触发委托事件。
        /// </summary>
        [Description("点击【查询】时触发."), Category("Events")]
        public event DevExpress.XtraBars.ItemClickEventHandler Search_ItemClick;
        /// <summary>
        /// Passes the original sender and arguments on to Search_ItemClick subscribers and does
        /// nothing when there are none.
        /// </summary>
        private void SearchButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (Search_ItemClick != null)
            {
                this.Search_ItemClick(sender, e);
            }

        }

        /// <summary>
        /// 弹出“修改过滤方案”窗体
        /// </summary>
        public ParseFiltrate PopUpModifySchemaWindow()
        {
            //添加条件窗体
            FrmConditionOfSelect conditionDlg = new FrmConditionOfSelect();
            // The dialog receives the template parser rather than the focused scheme, together
            // with the menu ID for permissions and the current scheme name.
            conditionDlg.OwnerMenuID = this.PermissionMenuID;
            conditionDlg.ParseFiltrate = this._xmlFiltrateSchemeParser;
            conditionDlg.SelectedSchemaName = this.SelectedSchemaName;
            conditionDlg.isPopWind = true;
            conditionDlg.isDisplay = true;

            // Cancelling returns null and leaves the tree and the current scheme untouched.
            if (conditionDlg.ShowDialog() != DialogResult.OK)
            {
                return null;
            }

            // The list is reloaded without showing the default, because the node to focus is
            // picked below from the dialog's result.
            InitSchemaNode(schemaRootNode, false);

            // The dialog's result becomes the current scheme even if no tree node later matches
            // its name.
            _filtrateSchemeParser = conditionDlg.ParseFiltrate;

            if (_filtrateSchemeParser.advanceTab != null && _xmlFiltrateSchemeParser.advanceTab != null)
            {
                // Advanced-tab visibility again comes from the template, just as for schemes
                // loaded from the server.
                _filtrateSchemeParser.advanceTab.TabVisible = _xmlFiltrateSchemeParser.advanceTab.TabVisible;
            }

            // 根据方案名定位到最新增加有的节点上
            setFocusBySchemaName(conditionDlg.SelectedSchemaName, conditionDlg.ParseFiltrate);
            // 返回数据用于引用侧的代码逻辑
            return conditionDlg.ParseFiltrate;
        }

        /// <summary>
        /// “过滤操作”点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ModifyButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            PopUpModifySchemaWindow();
        }

        /// <summary>
        /// “详细信息”点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowDetailButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Shows the ToString filter text below the bottom dock area.
            DetailTip.ShowHint(ToString(), barDockControlBottom, ToolTipLocation.BottomLeft);

        }

        private readonly string _strNull;
        private readonly string _strNoNull;

        /// <summary>
        /// 构建是否数据集字段数据集
        /// </summary>
        /// <returns></returns>
        private DataTable YesNoTab()
        {
            DataTable dt = new DataTable();

            DataColumn nameColumn = new DataColumn();
            nameColumn.DataType = System.Type.GetType("System.String");
            nameColumn.AllowDBNull = true;
            nameColumn.ColumnName = "Name";
            DataColumn idColumn = new DataColumn();
            idColumn.DataType = System.Type.GetType("System.String");
            idColumn.AllowDBNull = true;
            idColumn.ColumnName = "ID"; 
            dt.Columns.Add(nameColumn);
            dt.Columns.Add(idColumn);

            // The IDs are the strings 1 and 0 because the ID column is a string column; the lookup
            // stores ID and shows Name.
            DataRow yesRow = dt.NewRow();
            yesRow["Name"] = ResManager.LoadKDString("是", "005034000266", SubSystemType.HR);  
            yesRow["ID"] = "1";
            dt.Rows.Add(yesRow);
            DataRow noRow = dt.NewRow();
            noRow["Name"] = ResManager.LoadKDString("否", "005034000148", SubSystemType.HR);  
            noRow["ID"] = "0";
            dt.Rows.Add(noRow);
            return dt;
        }


        /// <summary>
        /// 构建操作符数据集
        /// </summary>
        /// <returns></returns>
        private DataTable buildCustomTable(string[] arrString)
        {
            // Each operator becomes a row whose CustomID is its index; for example, {"", "=",
            // "<>"} gives the rows (0, ""), (1, "=") and (2, "<>").
            DataTable dt = new DataTable();

            DataColumn idColumn = new DataColumn();
            idColumn.DataType = System.Type.GetType("System.Int32");
            idColumn.AllowDBNull = true;
            idColumn.ColumnName = "CustomID";
            DataColumn nameColumn = new DataColumn();
            nameColumn.DataType = System.Type.GetType("System.String");
            nameColumn.AllowDBNull = true;
            nameColumn.ColumnName = "CustomName";

            dt.Columns.Add(idColumn);
            dt.Columns.Add(nameColumn);

            for (int i = 0; i < arrString.Length; i++)
            {
                DataRow dr = dt.NewRow();
                dr["CustomID"] = i;
                dr["CustomName"] = arrString[i];
                dt.Rows.Add(dr);
            }

            return dt;
        }

        /// <summary>
        /// 方法：根据列名以及数据源绑定下拉框
        /// </summary>
        /// <param name="dt">数据集源</param>
        /// <param name="comboBox">要绑定下拉框控件</param>
        /// <param name="colSourceName">需要绑定的字段名称</param>
        private void BindToComboBox(DataTable dt, RepositoryItemComboBox comboBox, string colSourceName)
        {
            // Existing items are cleared so a reused combo never keeps old entries. An empty
            // column name reads the CustomName column built by buildCustomTable; any other name
            // reads that column.
            if (comboBox != null)
            {
                if (comboBox.Items.Count > 0)
                {
                    comboBox.Items.Clear();
                }
                if (colSourceName == "")
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (null != dr["CustomName"])
                        {
                            comboBox.Items.Add(dr["CustomName"]);
                        }
                    }
                }
                else
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (null != dr[colSourceName])
                        {
                            comboBox.Items.Add(dr[colSourceName]);
                        }
                    }
                }
            }
        }

        #endregion


        #region F7控制相关
        /// <summary>
        /// The column and value are passed as null because treeList_CellValueChanged only reads the
        /// node.
        /// </summary>
        private void f7Edit_DoubleClick(object sender, EventArgs e)
        {
            ShowF7Dialog();
            //此处触发修改事件，为了将修改的信息体现到Tag中
            treeList_CellValueChanged(treeList, new DevExpress.XtraTreeList.CellValueChangedEventArgs(null, treeList.Selection[0], null));
        }

        /// <summary>
        /// 当用户在F7编辑时，按下了F7时处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void f7Edit_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the F7 key opens the picker; typing has no effect because the editor is
            // read-only.
            if (e.KeyCode == Keys.F7)
            {
                ShowF7Dialog();
                //此处触发修改事件，为了将修改的信息体现到Tag中
                treeList_CellValueChanged(treeList, new DevExpress.XtraTreeList.CellValueChangedEventArgs(null, treeList.Selection[0], null));
            }
        }

        /// <summary>
        /// Expects the focused node to be a condition row that carries F7 field info. Those reads
        /// happen before the try block, so its message does not cover them.
        /// </summary>
        public void ShowF7Dialog()
        {
            DataRow[] rows = null;
            string param = "";
            IF7Search serviceobj = FactoryService.RemotingHelper.CreateProxy<IF7Search>();
            FiltrateColoumn f7Node = treeList.FocusedNode.Tag as FiltrateColoumn;
            // F7Type selects both the picker's list and the service parameters that name the
            // display and value columns.
            string f7Type = f7Node.F7FieldInfo.F7Type;//从F7Type获取联查类型 

            FrmF7List f7Frm = null;
            try
            {
                f7Frm = new FrmF7List(f7Type,

                    f7Node.F7FieldInfo.BusinessCondition, false, DisplayMode.TreeList, param);
                // The picker is limited by UnitPermission, which is empty when no menu ID was set.
                f7Frm.SetUnitPermission(UnitPermission);
                DialogResult result = f7Frm.ShowDialog();
                if (result == DialogResult.OK)
                {
                    rows = f7Frm.ReturnValue;
                    if (rows != null && rows.Length > 0)
                    {
                        // Only the first returned row is used. Value gets the display text, from
                        // F7DisplayMember when it is set or else from the service's DisplayMember,
                        // and FieldValue gets the service's ValueMember.
                        F7Parameter ff7Obj = serviceobj.GetF7Parameter(f7Type, f7Node.F7FieldInfo.BusinessCondition);
                        if (f7Node.F7FieldInfo.F7DisplayMember.Length > 0)
                        {
                            // Both cells are written on the first selected node, which the caller
                            // then syncs into its Tag.
                            treeList.Selection[0]["Value"] = rows[0][f7Node.F7FieldInfo.F7DisplayMember].ToString();
                        }
                        else
                        {
                            treeList.Selection[0]["Value"] = rows[0][ff7Obj.DisplayMember].ToString();
                        }

                        treeList.Selection[0]["FieldValue"] = rows[0][ff7Obj.ValueMember].ToString();
                    }
                }
            }
            catch
            {
                // Any failure while opening the picker, reading its rows or mapping their columns
                // is reported to the user as a field that cannot be filtered.
                DialogFactory.ShowMessage(ResManager.LoadKDString("该字段暂不支持过滤查询", "005034015195", SubSystemType.HR));  
            }
            finally
            {
                if (f7Frm != null)
                {
                    // The picker is disposed whether it was confirmed, cancelled or failed.
                    f7Frm.Dispose();
                }
            }

        }

        private string GetF7UnitPermission(string f7Type)
        {
            string val = string.Empty;
            switch (f7Type.ToLower())
            {
                case "employee":
                    break;
                case "unit":
                case "orgunit":
                    break;
                case "position":
                    break;
                default:
                    break;
            }
            return val;
        }

        #endregion

        #region 保存查询结果

        private void setFocusBySchemaName(string schemaName, ParseFiltrate filtrate)
        {
            // Every scheme node whose Name equals the given name receives the new filter, and
            // focus ends on the last of them; if none matches, the Tags and focus stay as they
            // were.
            foreach (TreeListNode item in schemaRootNode.Nodes)
            {
                if (item["Name"] != null && item["Name"].ToString() == schemaName)
                {
                    // 更新节点内容
                    item.Tag = filtrate;
                    // 聚焦到该方案上，放在后执行是为了触发显示条件的逻辑
                    treeList.FocusedNode = item;
                }
            }
        }

        /// <summary>
        /// 获取过滤方案
        /// </summary>
        /// <returns></returns>
        public ParseFiltrate GetFiltrateParser()
        {
            // Conditions are gathered in tree order from the row Tags, which hold the user's
            // synced edits.
            FiltrateColoumnsCol fc = new FiltrateColoumnsCol();
            foreach (TreeListNode item in fieldRootNode.Nodes)
            {
                if (item.Tag is FiltrateColoumn)
                {
                    fc.Add(item.Tag as FiltrateColoumn);
                }
            }
            // With no current scheme an empty parser is created, so the method never returns null.
            if (_filtrateSchemeParser == null)
            {
                _filtrateSchemeParser = new ParseFiltrate();
            }
            // The column list is replaced on the current scheme object itself, which is also the
            // focused scheme node's Tag, and its SQL text is then regenerated from those columns.
            _filtrateSchemeParser.filtrateTab.FiltrateColoumnsCol = fc;
            _filtrateSchemeParser.filtrateTab.outStringValue = ParseDataRow.GetfiltrateSql(_filtrateSchemeParser.filtrateTab.FiltrateColoumnsCol);
            return _filtrateSchemeParser;
        }

        #endregion


        #region 权限范围

        /// <summary>
        /// Set this before UnitPermission is first read, because a non-empty permission text is
        /// cached and not refreshed when the ID changes.
        /// </summary>
        public void SetPermissionMenuID(Guid guid)
        {
            PermissionMenuID = guid;
        }

        #endregion


        /// <summary>
        /// Builds the readable condition text shown in the hints. Each row adds its left bracket,
        /// [FieldName], operator, quoted display value, right bracket and logic operator. For
        /// example, brackets ( and ), field Age, operator &gt;, value 30 and logic And give ( [Age]
        /// &gt; '30' ) And, with a trailing space. The last row's logic operator is kept.
        /// </summary>
        public override string ToString()
        {
            StringBuilder filterWhereSql = new StringBuilder();

            foreach (TreeListNode node in fieldRootNode.Nodes)
            {
                if (node.Tag is FiltrateColoumn)
                {
                    FiltrateColoumn fiterColumn = (node.Tag as FiltrateColoumn);
                    filterWhereSql.Append(fiterColumn.leftBracket);
                    filterWhereSql.Append(@" [").Append(fiterColumn.FieldName).Append(@"] ");
                    if (fiterColumn.compareOperation == "Null" || fiterColumn.compareOperation == "Not Null")
                    {
                        filterWhereSql.Append(@"Is " + fiterColumn.compareOperation);
                    }
                    else
                    {
                        filterWhereSql.Append(fiterColumn.compareOperation);
                    }
                    // The quotes are left out for the two emptiness labels, so the operator is
                    // followed directly by the display text.
                    if (fiterColumn.compareOperation != _strNoNull && fiterColumn.compareOperation != _strNull)
                    {
                        filterWhereSql.Append(@" '");
                    }
                    // Uses the Value cell's display text, so lookup rows show the visible name
                    // rather than the stored key.
                    filterWhereSql.Append(node.GetDisplayText("Value"));
                    if (fiterColumn.compareOperation != _strNoNull && fiterColumn.compareOperation != _strNull)
                    {
                        filterWhereSql.Append(@"' ");
                    }
                    filterWhereSql.Append(fiterColumn.rightBracket).Append(@" ");
                    filterWhereSql.Append(fiterColumn.logicOperation).Append(@" ");
                }
            }
            return filterWhereSql.ToString();
        }

        /// <summary>
        /// Returns true when every condition row passes, and false otherwise. The message names
        /// only the last failing row, counting from 1: if rows 2 and 4 both lack a value, it
        /// reports row 4. An empty value is allowed when the operator is one of the emptiness
        /// labels.
        /// </summary>
        public bool CheckData(out string message)
        {
            message = "";
            bool hasErr = true;
            for (int i = 0; i < fieldRootNode.Nodes.Count; i++)
            {
                TreeListNode node = fieldRootNode.Nodes[i];
                // A missing operator sets the message, but a missing value on the same row then
                // overwrites it.
                if (node["Operation"] == null || node["Operation"].ToString() == "")
                {
                    message = string.Format(ResManager.LoadKDString("第{0}行比较列不能为空。", "005034000355", SubSystemType.HR), i + 1);
                    hasErr = false;
                }

                if (node["Value"] == null || node["Value"].ToString() == "")
                {
                    if (Convert.ToString(node["Operation"]) != _strNull && Convert.ToString(node["Operation"]) != _strNoNull)
                    {
                        message = string.Format(ResManager.LoadKDString("第{0}行比较值列不能为空。", "005034000358", SubSystemType.HR), i + 1);
                        hasErr = false;
                    }
                }
            }
            return hasErr;
        }

    }
}
