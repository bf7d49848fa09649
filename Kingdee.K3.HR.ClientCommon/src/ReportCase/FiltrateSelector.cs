/*
 * Edits a list of filter conditions in a grid, one row per condition: opening brackets, field,
 * comparison operator, value, closing brackets and an and/or link. Conditions come in as
 * comma-separated text with 14 fields per record, given directly or taken from the conditions
 * column of a scheme table. GetCurConditions writes them back out in the same format, and
 * GetfiltrateDataColoumnsCol parses that text into column objects for GetConditionsSql. The field
 * definitions stored by SetGridDataBind decide each cell's editor and operator list. Focus
 * handlers unlock the columns in order, and CheckData validates the rows and brackets. Set
 * UseFilterGrid before binding, because it fixes the lookup key style.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using Microsoft.JScript;
using Microsoft.JScript.Vsa;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.ClientCommon.FactoryService;
using Kingdee.K3.HR.ClientCommon.Public;
using Kingdee.K3.HR.Common;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.HRControl;
using Kingdee.K3.Controls.CommonCtrls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Kingdee.K3.HR.ClientCommon.ReportCase
{
    /// <summary>
    /// Summary description for FiltrateSelector.
    /// </summary>
    public partial class FiltrateSelector : DevExpress.XtraEditors.XtraUserControl
    {
        #region Field
        /// <summary>
        /// 菜单ID
        /// </summary>
        private Guid _ownerMenuID = Guid.Empty;

        /// <summary>
        /// 用户组织权限访问一个操作中心的SQL语句
        /// </summary>
        private string _unitPermission = string.Empty;

        /// <summary>
        /// Holds the last lookup-dialog value; ShowF7Dialog only turns a null into an empty string
        /// here and never reads it back.
        /// </summary>
        private string _curf7Value;
        /// <summary>
        /// Localized captions for the "is empty" and "is not empty" operators. Rows are compared
        /// against these exact strings, so they must be loaded before any operator list is built.
        /// </summary>
        private string _strNull;
        private string _strNoNull;
        /// <summary>
        /// Remote security service used only by the OwnerMenuID setter. The F7 dialogs read the SQL
        /// it returned from _unitPermission, not from this proxy, so creating it is the only work
        /// done here until a menu ID is assigned.
        /// </summary>
        private ISecurityService _security;
        /// <summary>
        /// Field definitions passed in through SetGridDataBind. They stay null until then, so every
        /// handler checks for null before using them.
        /// </summary>
        private FiltrateColoumnsCol _filtrateColumnsColl;
        /// <summary>
        /// Exposed through conditionHt, but no shown code assigns it, so callers get null.
        /// </summary>
        private Hashtable _conditionHt;
        /// <summary>
        /// Switches the key for the field lookup. When false the key is the display name
        /// (FiledName). When true it is "SourceTable#Field", so two tables may expose fields with
        /// the same name.
        /// </summary>
        private bool _UseFilterGrid;

        #endregion

        /// <summary>
        /// The captions and the security proxy are fetched in the constructor because OwnerMenuID's
        /// setter needs the proxy and InitData needs the captions.
        /// </summary>
        public FiltrateSelector()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Every handler and CheckData compare CompareOperation with these two captions as
            // exact strings. A row holding either caption is treated as needing no comparison
            // value: its value cell is locked, cleared or allowed to stay empty.
            _strNull = ResManager.LoadKDString("为空", "005034000062", SubSystemType.HR);
            _strNoNull = ResManager.LoadKDString("不为空", "005034000045", SubSystemType.HR);
            // Created eagerly, so constructing the control needs the remoting channel to be
            // available.
            _security = RemotingHelper.CreateProxy<ISecurityService>();
        }

        /// <summary>
        /// Setting a non-empty menu ID fetches the user's permission sub-SQL at once. Setting
        /// Guid.Empty leaves the previously fetched SQL in place.
        /// </summary>
        public Guid OwnerMenuID
        {
            get
            {
                return _ownerMenuID;
            }
            set
            {
                _ownerMenuID = value;
                if (_ownerMenuID != Guid.Empty)
                {
                    // A remote call runs on every assignment, including repeated ones with the
                    // same ID.
                    _unitPermission = _security.GetUserPermissionRangesAsSubSql(_ownerMenuID);
                }
            }
        }

        /// <summary>
        /// A plain field switch with no side effects. Changing it after binding rebinds neither the
        /// lookup nor the grid, so rows already loaded keep the key style they were built with, and
        /// later lookups may then use the other style.
        /// </summary>
        public bool UseFilterGrid
        {
            get { return _UseFilterGrid; }
            set { _UseFilterGrid = value; }
        }

        #region private Method
        /// <summary>
        /// 获取FiltrateColoumnsCol（列属性集合），解析后修改表带前缀
        /// </summary>
        /// <returns></returns>
        private FiltrateColoumnsCol GetfiltrateDataColoumnsCol()
        {
            // The grid is serialised by GetCurConditions and then parsed back here. This method,
            // both GridBind overloads and GetCurConditions must therefore agree on the same
            // 14-field record layout and field positions.
            FiltrateColoumnsCol filtrateDataColoumns = new FiltrateColoumnsCol();
            string strSql = GetCurConditions();
            int schemaID = 0;
            // The serialised string always ends with a comma, so Split yields one extra empty
            // element. For example, one row gives 15 pieces and 15 / 14 = 1 row; integer division
            // drops the leftover.
            string[] queryNames = strSql.Split(',');//逗号分隔
            // The layout assumes no field contains a comma. A comma inside a value would shift
            // every later offset.
            int myLen = queryNames.Length / 14;
            // Any leftover shorter than 14 pieces after the last full record is ignored by the
            // integer division above, so a truncated record is dropped rather than half-read.
            for (int i = 0; i < myLen; i++)
            {
                // rowStart is the index of the record's first field. For example, the second
                // record (i = 1) occupies indexes 14 to 27 of queryNames.
                int rowStart = i * 14;
                FiltrateColoumn FCole = new FiltrateColoumn();
                // Always 0 here, so every rebuilt column gets the same schemaID.
                FCole.schemaID = schemaID;
                // Indexes 0 to 5 hold left bracket, table, field, display name, value type and
                // operator. Index 6 is the repeated operator and is never read.
                FCole.leftBracket = queryNames[rowStart];
                FCole.SourceTable = queryNames[rowStart + 1];
                FCole.Field = queryNames[rowStart + 2];
                FCole.FieldName = queryNames[rowStart + 3];
                FCole.ValueType = queryNames[rowStart + 4];
                FCole.compareOperation = queryNames[rowStart + 5];
                // Index 7 is the stored key value and index 8 is the displayed text; the order
                // matches the concatenation in GetCurConditions.
                FCole.FieldValue = queryNames[rowStart + 7];
                FCole.compareValue = queryNames[rowStart + 8];
                // Indexes 9 and 10 are the F7 display table and display field. The display field
                // is stored in F7FieldInfo rather than on the column itself.
                FCole.FRefTableName = queryNames[rowStart + 9];
                // Assumes F7FieldInfo is already non-null on a new FiltrateColoumn.
                FCole.F7FieldInfo.F7DisplayMember = queryNames[rowStart + 10];
                // Right bracket, logic operator and the F7 alias close the record at indexes 11 to
                // 13.
                FCole.rightBracket = queryNames[rowStart + 11];
                FCole.logicOperation = queryNames[rowStart + 12];
                FCole.FRefTableNameAS = queryNames[rowStart+13]; 
                // Any record in the string makes this step read _filtrateColumnsColl.
                // SetGridDataBind therefore has to run before the collection or the SQL is
                // requested from a grid with filled rows.
                FiltrateColoumn UpFCole=null;
                // Lookup must use the same key style as the grid's ProjectName column, which is
                // the field name or "table#field" depending on _UseFilterGrid.
                if (!_UseFilterGrid)
                {
                    //同一个查询不能有相同公式，界面上自动生成
                    UpFCole = _filtrateColumnsColl.GetFiltrateColoumn(FCole.FieldName);
                }
                else
                {
                    UpFCole = _filtrateColumnsColl.GetFiltrateColoumnEx(FCole.SourceTable + "#" + FCole.Field);
                }
                if (UpFCole != null)
                {
                    // Only the date/time format is taken from the configured definition;
                    // everything else comes from the grid row.
                    FCole.FDataTypeFormat = UpFCole.FDataTypeFormat;
                }
                // Records are added in grid order whether or not a configured definition was
                // found, so the collection has one entry per serialised row.
                filtrateDataColoumns.Add(FCole);
            }

            // A grid with no filled rows gives an empty collection, because the serialised string
            // is then "" and myLen works out to 0.
            return filtrateDataColoumns;
        }
        public Hashtable conditionHt
        {
            get { return _conditionHt; }
        }
        /// <summary>
        /// Recomputed from the grid on every read, so each access returns a fresh collection.
        /// </summary>
        public FiltrateColoumnsCol filtrateDataColoumnsCol
        {
            get { return GetfiltrateDataColoumnsCol(); }
        }
        /// <summary>
        /// 得到当前条件集合的字串表达形式
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// "(,EmpInfoTable,FID,EMP_INFO_ID,Int32,200,>,,"
        /// </remarks>
        public string GetCurConditions()
        {
            // Grows by one comma-terminated record per filled row. For example, a row with "(",
            // table T, field F, name N, type Int32, operator "=", key 5, text Five, ")" and "and",
            // with no F7 fields, writes "(,T,F,N,Int32,=,=,5,Five,,,),and,,".
            string strConditions = "";
            DataRow drConditions = null;
            // DataRowCount includes the padding rows that GridBind adds, which have an empty
            // ProjectName.
            for (int i = 0; i < gridView.DataRowCount; i++)
            {
                drConditions = gridView.GetDataRow(i);
                // A DBNull ProjectName ends the scan entirely, so rows after it are dropped. An
                // empty string only skips that row.
                if (drConditions["ProjectName"] == DBNull.Value)
                {
                    break;
                }
                // An empty ProjectName, as on padding rows, writes nothing. Blank rows between
                // filled ones therefore leave no gap in the record sequence.
                if (drConditions["ProjectName"].ToString() != "")
                {
                    //左括号(
                    string strLeftBracket = "";
                    // A missing bracket is written as an empty field, which keeps each record at
                    // exactly 14 pieces.
                    if (drConditions["LeftBracket"] != DBNull.Value)
                    {
                        strLeftBracket = drConditions["LeftBracket"].ToString();
                    }

                    //取得字段名称[基层]
                    string strTable = "";
                    string strFiled = "";
                    string strFiledName = "";
                    string strValueType = "";
                    // ProjectName holds the lookup's value member: the display name in the default
                    // mode, or "table#field" in filter-grid mode. The same text therefore finds
                    // the lookup row in either mode.
                    string strProjectName = drConditions["ProjectName"].ToString();
                    // Table, field and type come from the lookup's data source, not from the row.
                    // A ProjectName not present in the lookup gives empty fields for those
                    // columns.
                    object objFilterRow = this.repositoryItemLookUpEdit1.GetDataSourceRowByKeyValue(strProjectName);
                    if (objFilterRow != null)
                    {
                        DataRowView dvTemp = (DataRowView)objFilterRow;
                        if (dvTemp["SourceTable"] != DBNull.Value)
                        {
                            strTable = dvTemp["SourceTable"].ToString();
                        }
                        // These column names must exist in the table the lookup was bound to, from
                        // ConverToDT or ConverToDTEx. Reading a column the row view lacks throws.
                        if (dvTemp["Filed"] != DBNull.Value)
                        {
                            strFiled = dvTemp["Filed"].ToString();
                        }
                        if (dvTemp["FiledName"] != DBNull.Value)
                        {
                            // strFiledName is the display name. Besides being written at index 3,
                            // it is the key used below to find the field's option table.
                            strFiledName = dvTemp["FiledName"].ToString();
                        }
                        if (dvTemp["ValueType"] != DBNull.Value)
                        {
                            strValueType = dvTemp["ValueType"].ToString();
                        }
                    }

                    //比较操作符
                    string strCompareOpeartor = "";
                    // The operator text is copied as chosen, including the localized empty and
                    // not-empty captions, so the saved string carries them in the current
                    // language.
                    if (drConditions["CompareOperation"] != DBNull.Value)
                    {
                        strCompareOpeartor = drConditions["CompareOperation"].ToString();
                    }

                    //比较值
                    string strTableValue = "";
                    string strDisplayValue = "";
                    // A stored key (from the F7 dialog or a saved scheme) wins. Otherwise the key
                    // is derived from the display text through the field's option table.
                    if (drConditions["CompareFieldValue"] != DBNull.Value && drConditions["CompareFieldValue"].ToString() != "")
                    {
                        // With a stored key present, CompareValue is read without a DBNull check.
                        // A DBNull there still becomes "" through ToString.
                        strTableValue = drConditions["CompareFieldValue"].ToString();
                        strDisplayValue = drConditions["CompareValue"].ToString();
                    }
                    else 
                    {
                        //取得下拉选项对应的值
                        if (drConditions["CompareValue"] != DBNull.Value)
                        {
                            strDisplayValue = drConditions["CompareValue"].ToString();
                        }

                        //格式化处理
                        if (_filtrateColumnsColl != null && _filtrateColumnsColl.Contains(strFiledName))
                        {
                            FiltrateColoumn FiltrateCol = _filtrateColumnsColl.GetFiltrateColoumn(strFiledName);

                            // Single quotes are doubled so the text is a valid DataTable.Select
                            // literal. For example, O'Neil becomes Text='O''Neil'.
                            DataRow[] drsRelatedValue = FiltrateCol.ChildColDataSource.Select("Text='" + strDisplayValue.Replace("'", "''") + "'");
                            // When no option matches, the stored value stays empty and only the
                            // display text is written.
                            if (drsRelatedValue.Length > 0)
                            {
                                // Only the first matching option is used, so two options with the
                                // same Text both resolve to the first one's Value.
                                if (drsRelatedValue[0]["Value"] != DBNull.Value)
                                {
                                    strTableValue = drsRelatedValue[0]["Value"].ToString();
                                }
                            }
                        }
                    }

                    // The F7 display table and field come from the row, as set by GridBind, and
                    // are written to indexes 9 and 10.
                    string strF7DiaplyTable = "";//F7显示字段的表名
                    if (drConditions["F7DisplayFieldTable"] != DBNull.Value)
                    {
                        strF7DiaplyTable = drConditions["F7DisplayFieldTable"].ToString();
                    }
                    //F7显示字段的字段名
                    string strF7Diaplyfiled = "";
                    if (drConditions["Comparef7DiaplyFiled"] != DBNull.Value)
                    {
                        strF7Diaplyfiled = drConditions["Comparef7DiaplyFiled"].ToString();
                    }
                    //右括号)
                    string strRightBracket = "";
                    if (drConditions["RightBracket"] != DBNull.Value)
                    {
                        strRightBracket = drConditions["RightBracket"].ToString();
                    }
                    //逻辑操作符
                    string strLogicOpeartor = "";
                    // Logic is written as stored: "and", "or" or empty. CheckData reads these same
                    // values when it builds its script.
                    if (drConditions["LogicOperation"] != DBNull.Value)
                    {
                        strLogicOpeartor = drConditions["LogicOperation"].ToString();
                    }
                    //F7真实显示的字段
                    string strF7DisplayRefFieldName = "";
                    if (drConditions["F7DisplayFieldTableAs"] != DBNull.Value)
                    {
                        strF7DisplayRefFieldName = drConditions["F7DisplayFieldTableAs"].ToString();
                    }

                    // The operator is written twice on purpose to keep the 14-field layout;
                    // readers skip index 6.
                    strConditions =   strConditions +
                            strLeftBracket + "," +
                            strTable + "," + strFiled + ","
                            + strFiledName + "," + strValueType + "," + strCompareOpeartor + ","
                            + strCompareOpeartor + "," + strTableValue + "," + strDisplayValue + ","
                            + strF7DiaplyTable + "," + strF7Diaplyfiled + "," + strRightBracket + ","
                            + strLogicOpeartor + "," + strF7DisplayRefFieldName + ",";
                }
            }
            // Whenever any row was written, the string ends with a comma, which is what the
            // readers' split-and-divide counting expects.
            return strConditions;
        }
        /// <summary>
        /// 取出条件Sql
        /// </summary>
        /// <returns></returns>
        public string GetConditionsSql()
        {
            // SQL is built from the round-tripped collection, so it reflects only what
            // GetCurConditions serialises.
            return ParseDataRow.GetfiltrateSql(this.GetfiltrateDataColoumnsCol());
        }

        #region Line Action

        /// <summary>
        /// 删除行
        /// </summary>
        public void DelLine()
        {
            // Deletes the row from the bound table; any later padding rows move up.
            gridView.DeleteRow(gridView.FocusedRowHandle);
        }
        /// <summary>
        /// 插入行
        /// </summary>
        public void InserLine()
        {
            // Works on the table behind the view, so the new row goes into the data and not just
            // the display. This requires the grid to have been bound through GridBind or an
            // earlier InserLine.
            DataTable dt = ((DataView)gridView.DataSource).Table;

            // Every column of the new row is DBNull, including ProjectName. Until a field is
            // picked, GetCurConditions ends its scan at this row, so rows below it are not
            // serialised.
            DataRow NewRow = dt.NewRow();
            // With rows present, the new row goes below the focused one. With none, it becomes the
            // first row.
            int nCount = gridView.DataRowCount;
            if (nCount > 0)
            {
                // With no focused row the handle is negative, so this inserts at index 0 (handle
                // -1 + 1).
                dt.Rows.InsertAt(NewRow, gridView.FocusedRowHandle+1);
            }
            else
            {
                 dt.Rows.InsertAt(NewRow,0);
            }

            // Rebinding to the table instead of the view makes the grid refresh with the new row.
            this.gridFiltrate.DataSource = dt;
        }

        #endregion

        #region 数据绑定 与 处理
        /// <summary>
        /// 第index列 ，绑定数据库中的数据
        /// </summary>
        /// <param name="colIndex"></param>
        /// <param name="dt"></param>
        /// <param name="colSourceName"></param>
        private void ControlbindSelect(int colIndex, DataTable dt, string colSourceName)
        {
            // Index 0 feeds the left-bracket list, 2 the operator list, 4 the right-bracket list
            // and 5 the logic list, matching the combo boxes on those grid columns. An index
            // outside 0 to 5 does nothing.
            switch (colIndex)
            {
                case 0:
                    BindToComboBox(dt, repositoryItemComboBox1, colSourceName);
                    break;
                case 1:
                    BindToComboBox(dt, repositoryItemComboBox2, colSourceName);
                    break;
                case 2:
                    BindToComboBox(dt, repositoryItemComboBox3, colSourceName);
                    break;
                case 3:
                    BindToComboBox(dt, repositoryItemComboBox4, colSourceName);
                    break;
                case 4:
                    BindToComboBox(dt, repositoryItemComboBox5, colSourceName);
                    break;
                case 5:
                    BindToComboBox(dt, repositoryItemComboBox6, colSourceName);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 增加列时
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="comboBox"></param>
        /// <param name="colSourceName">绑定的字段</param>
        private void BindToComboBox(DataTable dt, RepositoryItemComboBox comboBox, string colSourceName)
        {
            // A null combo box is ignored. A non-null one is emptied first, so each call replaces
            // its list instead of appending to it.
            if (comboBox != null)
            {
                if (comboBox.Items.Count > 0)
                {
                    comboBox.Items.Clear();
                }
                // An empty column name means the table came from buildCustomTable, so its
                // CustomName column is read.
                if (colSourceName == "")
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // A DataRow indexer returns DBNull rather than null, so this test never
                        // filters anything, and DBNull values are added as items.
                        if (dr["CustomName"] != null)
                        {
                            comboBox.Items.Add(dr["CustomName"]);
                        }
                    }
                }
                else
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // colSourceName must name a column of dt, or the DataRow indexer throws.
                        // CustomRowCellEdit passes "Text" when it fills a combo from a field's
                        // option table.
                        if (dr[colSourceName] != null)
                        {
                            comboBox.Items.Add(dr[colSourceName]);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 给datatable添加行
        /// </summary>
        /// <param name="arrString"></param>
        /// <returns></returns>
        private DataTable buildCustomTable(string[] arrString)
        {
            // Builds the two-column table that combo lists are filled from: CustomID is the array
            // position and CustomName the text. For example, { "", "and", "or" } gives rows (0,
            // ""), (1, "and") and (2, "or").
            DataTable dt = new DataTable();
            DataColumn CustomID = new DataColumn();
            CustomID.DataType = System.Type.GetType("System.Int32");
            CustomID.AllowDBNull = true;
            CustomID.ColumnName = "CustomID";
            DataColumn CustomName = new DataColumn();
            CustomName.DataType = System.Type.GetType("System.String");
            CustomName.AllowDBNull = true;
            CustomName.ColumnName = "CustomName";
            dt.Columns.Add(CustomID);
            dt.Columns.Add(CustomName);

            // An empty array gives a table with columns but no rows, which leaves the target combo
            // box empty.
            for (int i = 0; i < arrString.Length; i++)
            {
                DataRow row = dt.NewRow();
                row["CustomID"] = i;
                row["CustomName"] = arrString[i];
                dt.Rows.Add(row);
            }
            return dt;
        }
        #endregion

        #region 危险用户组织权限

        /// <summary>
        /// 获得F7界面过滤数据权限Sql（用以构造组织架构下拉树）
        /// </summary>
        /// <param name="f7Type"></param>
        /// <returns></returns>
        private string GetF7UnitPermission(string f7Type)
        {
            // Only the types employee, unit, orgunit and position, matched case-insensitively, get
            // the permission SQL. Any other type gets an empty string, as does every type when
            // OwnerMenuID was never set to a non-empty ID.
            string unitPermission = string.Empty;
            // A null f7Type throws here.
            switch (f7Type.ToLower())
            {
                case "employee":
                case "unit":
                case "orgunit":
                case "position":
                    // The value stored by the remote call is checked for null before use, so a
                    // null result yields an empty string.
                    if (this._unitPermission != null)
                    {
                        unitPermission = this._unitPermission.ToString();
                    }
                    break;
            }

            return unitPermission;
        }
        #endregion

        #endregion

        #region 初始化

        /// <summary>
        /// The change handler is attached after InitData so that filling the lists does not reset
        /// any row.
        /// </summary>
        private void FiltrateSelector_Load(object sender, EventArgs e)
        {
            InitData();
            // Attached in code rather than in InitializeComponent, so picking a field resets the
            // row only after the control has loaded.
            this.repositoryItemLookUpEdit1.EditValueChanged += new System.EventHandler(this.repositoryItemLookUpEdit1_EditValueChanged);
        }

        /// <summary>
        /// Picking a different field clears the operator, value and logic because they may not fit
        /// the new field's type.
        /// </summary>
        private void repositoryItemLookUpEdit1_EditValueChanged(object sender, EventArgs e)
        {
            //重置行
            DataRow currentRow = gridView.GetDataRow(gridView.FocusedRowHandle);
            // Only the four cells that depend on the field are blanked. Brackets and the F7
            // display table and field cells keep their values.
            currentRow["CompareValue"] = "";
            currentRow["LogicOperation"] = "";
            currentRow["CompareFieldValue"] = "";
            currentRow["CompareOperation"] = "";

            // Moving focus off the row forces the grid to ask again for the row's cell editors and
            // edit rights.
            gridView.FocusedRowHandle = -1;
        }

        /// <summary>
        /// 三种表达式的数据
        /// </summary>
        public void SetColumnDataSource(int colIndex, string[] strSource)
        {
            // Wraps the array in a table so that BindToComboBox reads its CustomName column.
            // Passing "" as the column name selects that path.
            DataTable dt = buildCustomTable(strSource);
            ControlbindSelect(colIndex, dt, "");
        }
        /// <summary>
        /// Binds a caller's table by a named column. The column must exist in dt, and the index
        /// rules of ControlbindSelect apply.
        /// </summary>
        public void SetColumnDataSource(int colIndex, DataTable dt, string colSourceName)
        {
            ControlbindSelect(colIndex, dt, colSourceName);
        }

        #region 条件下拉框的数据源
        /// <summary>
        /// Fills the four designer combo lists with fixed choices. It runs on Load, so before the
        /// control loads these lists are empty.
        /// </summary>
        private void InitData()
        {
            // Up to five nested brackets per row; "" means none.
            string[] LeftBrackets = { "", "(", "((", "(((", "((((", "(((((" };
            // Left brackets of one to five characters. CheckData accepts any combination as long
            // as the whole bracketed expression evaluates.
            SetColumnDataSource(0, LeftBrackets);

            // This default operator list is used until CustomRowCellEdit supplies a type-specific
            // one for a chosen field.
            string[] comparatorType = { "", "Like", "Not Like", "=", "<>", ">", "<", ">=", "<=","NO", _strNull, _strNoNull };
            SetColumnDataSource(2, comparatorType);

            // Right brackets mirror the left ones, so every depth offered on the left can be
            // closed on the right.
            string[] RightBracket = { "", ")", "))", ")))", "))))", ")))))" };
            SetColumnDataSource(4, RightBracket);

            // These lowercase values are the only ones CheckData turns into && and ||. Any other
            // text adds no operator to its script.
            string[] LogicType = { "", "and", "or" };
            SetColumnDataSource(5, LogicType);
        }
        #endregion

        /// <summary>
        /// 设置可过滤的列和选项
        /// </summary>
        /// <param name="PUBFilterSchemadt"></param>
        /// <param name="filtrateColumanColl"></param>
        public void SetGridDataBind(DataTable PUBFilterSchemadt,FiltrateColoumnsCol filtrateColumanColl)
        {
            // Stores the collection as given, without RebindFiltrateCols, and leaves the lookup's
            // current columns and value member unchanged. The string overload in filter-grid mode,
            // by contrast, replaces them.
            _filtrateColumnsColl = filtrateColumanColl;
            //参数方案
            repositoryItemLookUpEdit1.DataSource = _filtrateColumnsColl.ConverToDT(); ;
            // Each scheme row's conditions text is parsed, so the scheme table must have a
            // conditions column.
            this.GridBind(PUBFilterSchemadt);
        }

        /// <summary>
        /// Loads rows from one serialised condition string. The lookup source and key format depend
        /// on _UseFilterGrid, so set that property first.
        /// </summary>
        public void SetGridDataBind(string strFiltrateSql,FiltrateColoumnsCol filtrateColumanColl)
        {
            // Every later lookup uses the collection returned by RebindFiltrateCols, not the
            // argument.
            _filtrateColumnsColl = ParseFiltrate.RebindFiltrateCols(filtrateColumanColl);
            if (!_UseFilterGrid)
            {
                repositoryItemLookUpEdit1.DataSource = _filtrateColumnsColl.ConverToDT(); ;
            }
            else
            {
                // In filter-grid mode the designer columns are replaced by name plus table
                // columns, and the hidden value is the "table#field" key.
                this.repositoryItemLookUpEdit1.Columns.Clear();
                this.repositoryItemLookUpEdit1.SearchMode = SearchMode.AutoFilter;
                this.repositoryItemLookUpEdit1.ShowHeader = true;
                this.repositoryItemLookUpEdit1.ShowFooter = true;
                // ConverToDTEx must give a table with FiledName, SourceTableName and TableAndField
                // columns for the display, popup and value settings below to resolve.
                repositoryItemLookUpEdit1.DataSource = _filtrateColumnsColl.ConverToDTEx();
                repositoryItemLookUpEdit1.DisplayMember = "FiledName";
                // The value becomes "table#field", which GridBind rebuilds from indexes 1 and 2
                // and which CustomRowCellEdit passes to ContainsEx.
                repositoryItemLookUpEdit1.ValueMember = "TableAndField";
                LookUpColumnInfo lTableAndField = new LookUpColumnInfo();
                // This spelling differs from the ValueMember set just above, and the column is
                // hidden.
                lTableAndField.FieldName = "TableAndFiled";
                lTableAndField.Caption = ResManager.LoadKDString("表和字段", "005034055455", SubSystemType.HR);
                lTableAndField.Visible = false;
                LookUpColumnInfo lFiledName = new LookUpColumnInfo();
                lFiledName.FieldName = "FiledName";
                lFiledName.Caption = ResManager.LoadKDString("字段名称", "005034055456", SubSystemType.HR);
                LookUpColumnInfo lSourceTableName = new LookUpColumnInfo();
                lSourceTableName.FieldName = "SourceTableName";
                lSourceTableName.Caption = ResManager.LoadKDString("所属表名", "005034055457", SubSystemType.HR);
                // The popup lists each field name next to its table name, so same-named fields
                // from two tables can be told apart.
                repositoryItemLookUpEdit1.Columns.Add(lFiledName);
                repositoryItemLookUpEdit1.Columns.Add(lSourceTableName);
            }
            // GridBind checks each record against the lookup configured above, so it has to run
            // after the data source and value member are set.
            this.GridBind(strFiltrateSql);
        }

        /// <summary>
        /// Builds the grid's backing table. All columns are strings, so dates and numbers travel as
        /// text.
        /// </summary>
        private DataTable BuildSchema()
        {
            // Fifteen nullable string columns. Rows from NewRow start as DBNull in each, and the
            // readers treat DBNull differently from "", most of all in ProjectName.
            DataTable dt = new DataTable();

            DataColumn SchemaID = new DataColumn();
            SchemaID.DataType = System.Type.GetType("System.String");
            SchemaID.AllowDBNull = true;
            SchemaID.ColumnName = "SchemaID";
            DataColumn LeftBracket = new DataColumn();
            LeftBracket.DataType = System.Type.GetType("System.String");
            LeftBracket.AllowDBNull = true;
            LeftBracket.ColumnName = "LeftBracket";
            DataColumn ProjectTable = new DataColumn();
            ProjectTable.DataType = System.Type.GetType("System.String");
            ProjectTable.AllowDBNull = true;
            ProjectTable.ColumnName = "ProjectTable";
            DataColumn ProjectFiled = new DataColumn();
            ProjectFiled.DataType = System.Type.GetType("System.String");
            ProjectFiled.AllowDBNull = true;
            ProjectFiled.ColumnName = "ProjectFiled";
            DataColumn ProjectFiledType = new DataColumn();
            ProjectFiledType.DataType = System.Type.GetType("System.String");
            ProjectFiledType.AllowDBNull = true;
            ProjectFiledType.ColumnName = "ProjectFiledType";
            DataColumn ProjectName = new DataColumn();
            ProjectName.DataType = System.Type.GetType("System.String");
            ProjectName.AllowDBNull = true;
            ProjectName.ColumnName = "ProjectName";
            DataColumn CompareOperation = new DataColumn();
            CompareOperation.DataType = System.Type.GetType("System.String");
            CompareOperation.AllowDBNull = true;
            CompareOperation.ColumnName = "CompareOperation";
            // ShowF7Dialog passes a non-empty CompareFiled to the dialog as its choose condition.
            DataColumn CompareFiled = new DataColumn();
            CompareFiled.DataType = System.Type.GetType("System.String");
            CompareFiled.AllowDBNull = true;
            CompareFiled.ColumnName = "CompareFiled";
            DataColumn CompareValue = new DataColumn();
            CompareValue.DataType = System.Type.GetType("System.String");
            CompareValue.AllowDBNull = true;
            CompareValue.ColumnName = "CompareValue";
            // CompareFieldValue holds the stored key and CompareValue the shown text.
            // GetCurConditions writes them to indexes 7 and 8.
            DataColumn CompareFieldValue = new DataColumn();
            CompareFieldValue.DataType = System.Type.GetType("System.String");
            CompareFieldValue.AllowDBNull = true;
            CompareFieldValue.ColumnName = "CompareFieldValue";
            DataColumn Comparef7DiaplyFiled = new DataColumn();
            Comparef7DiaplyFiled.DataType = System.Type.GetType("System.String");
            Comparef7DiaplyFiled.AllowDBNull = true;
            Comparef7DiaplyFiled.ColumnName = "Comparef7DiaplyFiled";
            DataColumn F7DisplayFieldTable = new DataColumn();
            F7DisplayFieldTable.DataType = System.Type.GetType("System.String");
            F7DisplayFieldTable.AllowDBNull = true;
            F7DisplayFieldTable.ColumnName = "F7DisplayFieldTable";
            DataColumn F7DisplayFieldTableAs = new DataColumn();
            F7DisplayFieldTableAs.DataType = System.Type.GetType("System.String");
            F7DisplayFieldTableAs.AllowDBNull = true;
            F7DisplayFieldTableAs.ColumnName = "F7DisplayFieldTableAs";
            DataColumn RightBracket = new DataColumn();
            RightBracket.DataType = System.Type.GetType("System.String");
            RightBracket.AllowDBNull = true;
            RightBracket.ColumnName = "RightBracket";
            DataColumn LogicOperation = new DataColumn();
            LogicOperation.DataType = System.Type.GetType("System.String");
            LogicOperation.AllowDBNull = true;
            LogicOperation.ColumnName = "LogicOperation";

            // Every read and write goes through column names, so this column order need not match
            // the serialised record.
            dt.Columns.Add(SchemaID);
            dt.Columns.Add(LeftBracket);
            dt.Columns.Add(ProjectTable);
            dt.Columns.Add(ProjectFiled);

            dt.Columns.Add(ProjectFiledType);
            dt.Columns.Add(ProjectName);
            dt.Columns.Add(CompareOperation);
            dt.Columns.Add(CompareFiled);

            dt.Columns.Add(CompareValue);
            dt.Columns.Add(RightBracket);
            dt.Columns.Add(LogicOperation);
            dt.Columns.Add(CompareFieldValue);

            dt.Columns.Add(Comparef7DiaplyFiled);
            dt.Columns.Add(F7DisplayFieldTable);
            dt.Columns.Add(F7DisplayFieldTableAs);
            return dt;
        }

        /// <summary>
        /// 参数列表绑定
        /// </summary>
        /// <param name="strSqlFiltrate"></param>
        private void GridBind(string strSqlFiltrate)
        {
            // A fresh table replaces the grid's source on each call, so rows from an earlier bind
            // and any unsaved edits are discarded.
            DataTable dt = this.BuildSchema();
            // schemaID counts the kept records and then carries on through the padding rows, so
            // the IDs have no gaps.
            int schemaID = 0;

            string strSql = strSqlFiltrate;//过滤方案
            // An empty string splits into one element, so myLen is 0 and the grid gets 100 blank
            // rows.
            string[] queryNames = strSql.Split(',');//逗号分隔
            int myLen = queryNames.Length / 14;
            for (int i = 0; i < myLen; i++)
            {
                int rowStart = i * 14;
                string strProjectName = "";
                if (!_UseFilterGrid)
                {
                    // Index 3 is the display name, which is the lookup key in the default mode.
                    strProjectName = queryNames[rowStart + 3];
                }
                else
                {
                    // In filter-grid mode the lookup key is rebuilt as "table#field" from indexes
                    // 1 and 2.
                    strProjectName = queryNames[rowStart + 1] + "#" + queryNames[rowStart + 2];
                }

                // A record is kept only if its key is found in the lookup's current data source.
                object objFilterRow = this.repositoryItemLookUpEdit1.GetDataSourceRowByKeyValue(strProjectName);
                // A record whose field is no longer offered is dropped, and it does not use up a
                // schemaID.
                if (objFilterRow != null)
                {
                    DataRow newRow = dt.NewRow();
                    newRow["SchemaID"] = schemaID.ToString();
                    newRow["LeftBracket"] = queryNames[rowStart];
                    newRow["ProjectTable"] = queryNames[rowStart + 1];
                    newRow["ProjectFiled"] = queryNames[rowStart + 2];
                    if (!_UseFilterGrid)
                    {
                        newRow["ProjectName"] = queryNames[rowStart + 3];
                    }
                    else
                    {
                        newRow["ProjectName"] = queryNames[rowStart + 1] + "#" + queryNames[rowStart + 2];
                    }
                    // Index 6, the repeated operator, is skipped.
                    newRow["ProjectFiledType"] = queryNames[rowStart + 4];
                    newRow["CompareOperation"] = queryNames[rowStart + 5];
                    newRow["CompareFieldValue"] = queryNames[rowStart + 7];
                    newRow["CompareValue"] = queryNames[rowStart + 8];

                    newRow["F7DisplayFieldTable"] = queryNames[rowStart + 9];
                    newRow["Comparef7DiaplyFiled"] = queryNames[rowStart + 10];
                    newRow["RightBracket"] = queryNames[rowStart + 11];
                    newRow["LogicOperation"] = queryNames[rowStart + 12];
                    newRow["F7DisplayFieldTableAs"] = queryNames[rowStart + 13];
                    schemaID++;
                    dt.Rows.Add(newRow);
                }
            }
            // Pads to 100 rows in total. For example, 3 parsed rows give 97 blank rows with IDs 3
            // to 99; 100 or more parsed rows add none.
            for (int i = 0; i < (100 - schemaID); schemaID++, i++)
            {
                DataRow newRow = dt.NewRow();
                newRow["SchemaID"] = schemaID.ToString();
                newRow["ProjectName"] = "";
                dt.Rows.Add(newRow);
            }
            this.gridFiltrate.DataSource = dt;

        }
        /// <summary>
        /// 参数列表绑定
        /// </summary>
        /// <param name="Filtratedt"></param>
        private void GridBind(DataTable Filtratedt)
        {
            // Unlike the string overload, records here are not checked against the lookup.
            DataTable dt = this.BuildSchema();

            int schemaID = 0;
            // An empty scheme table skips parsing, and the padding loop then adds 100 blank rows
            // with IDs 0 to 99.
            if (Filtratedt.Rows.Count > 0)
            {
                foreach (DataRow drFiltrate in Filtratedt.Rows)
                {
                    // A DBNull conditions cell adds no rows, but it still lowers the padding,
                    // because padding counts scheme rows.
                    if (drFiltrate["conditions"] != DBNull.Value)
                    {
                        string strSql = drFiltrate["conditions"].ToString();//过滤方案
                        string[] queryNames = strSql.Split(',');//逗号分隔
                        int myLen = queryNames.Length / 14;
                        for (int i = 0; i < myLen; i++)
                        {
                            int rowStart = i * 14;
                            // A record with an empty display name at index 3 is still added, with
                            // every cell DBNull. GetCurConditions stops at such a row, so records
                            // after it are not serialised.
                            DataRow newRow = dt.NewRow();
                            //如果是基层运算符号字段则为系统字段，无需考虑方案问题
                            if (queryNames[3 + rowStart] != "")
                            {
                                newRow["SchemaID"] = schemaID.ToString();
                                newRow["LeftBracket"] = queryNames[rowStart];
                                // The table at index 1 and the type at index 4 stay DBNull here;
                                // GetCurConditions takes them from the lookup instead.
                                newRow["ProjectFiled"] = queryNames[2 + rowStart];
                                newRow["ProjectName"] = queryNames[3 + rowStart];
                                newRow["CompareOperation"] = queryNames[5 + rowStart];
                                newRow["CompareFieldValue"] = queryNames[7 + rowStart];
                                newRow["CompareValue"] = queryNames[8 + rowStart];

                                newRow["F7DisplayFieldTable"] = queryNames[9 + rowStart];
                                newRow["Comparef7DiaplyFiled"] = queryNames[10 + rowStart];
                                newRow["RightBracket"] = queryNames[11 + rowStart];

                                newRow["LogicOperation"] = queryNames[12 + rowStart];
                                newRow["F7DisplayFieldTableAs"] = queryNames[13 + rowStart];
                            }
                            // schemaID also advances for those empty records, so the IDs stay in
                            // step with each record's position.
                            schemaID++;
                            dt.Rows.Add(newRow);
                        }
                    }
                }
            }
            // Padding subtracts the number of scheme rows, not condition rows. For example, 1
            // scheme with 4 conditions gives 4 + 99 = 103 rows.
            for (int i = 0; i < (100 - Filtratedt.Rows.Count); i++)
            {
                DataRow newRow = dt.NewRow();
                newRow["SchemaID"] = schemaID.ToString();
                newRow["ProjectName"] = "";
                dt.Rows.Add(newRow);
                schemaID++;
            }
            this.gridFiltrate.DataSource = dt;
        }

        /// <summary>
        /// Yes/No options for bit fields that have no reference table, with "1" for yes and "0" for
        /// no.
        /// </summary>
        private DataTable YesNoTab()
        {

            // The column names Name and ID are the ones CustomRowCellEdit passes to
            // LookupEditDecorator for bit fields without a reference table.
            DataTable dtTemp = new DataTable();
            DataColumn Nameid = new DataColumn();
            Nameid.DataType = System.Type.GetType("System.String");
            Nameid.AllowDBNull = true;
            Nameid.ColumnName = "Name";

            DataColumn ID = new DataColumn();
            ID.DataType = System.Type.GetType("System.String");
            ID.AllowDBNull = true;
            ID.ColumnName = "ID";
            dtTemp.Columns.Add(Nameid);
            dtTemp.Columns.Add(ID);

            DataRow dtTempRow = dtTemp.NewRow();
            dtTempRow["Name"] = ResManager.LoadKDString("是", "005034000266", SubSystemType.HR);
            // The stored values are the strings "1" and "0", because both columns are strings.
            dtTempRow["ID"] = "1";
            dtTemp.Rows.Add(dtTempRow);

            dtTempRow = dtTemp.NewRow();
            dtTempRow["Name"] = ResManager.LoadKDString("否", "005034000148", SubSystemType.HR);
            dtTempRow["ID"] = "0";
            dtTemp.Rows.Add(dtTempRow);

            return dtTemp;

        }
        /// <summary>
        /// 1列表绑定
        /// 2判断是否有值，否则清空
        /// 选择基层字段时对应改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        private void gridView_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {

            // Cells are customised only while some row has focus, but the row used is e.RowHandle,
            // not the focused one.
            if (gridView.FocusedRowHandle >= 0)
            {
                DataRow currentRow = gridView.GetDataRow(e.RowHandle);
                FiltrateColoumn filtrateCol = null;
                // A DBNull ProjectName on an inserted row becomes "" through ToString, so such a
                // row keeps its designer editors.
                string strSchemaName = currentRow["ProjectName"].ToString();
                if (strSchemaName == "")
                {
                    return;
                }
                // With no definitions bound, filtrateCol stays null and neither column below is
                // customised.
                if (_filtrateColumnsColl != null)
                {
                    if (!_UseFilterGrid)
                    {
                        // Contains is tested before the get, so an unknown name leaves filtrateCol
                        // null instead of reaching the get.
                        if (_filtrateColumnsColl.Contains(strSchemaName))
                        {
                            filtrateCol = _filtrateColumnsColl.GetFiltrateColoumn(strSchemaName);
                        }
                    }
                    else 
                    {
                        if (_filtrateColumnsColl.ContainsEx(strSchemaName))
                        {
                            filtrateCol = _filtrateColumnsColl.GetFiltrateColoumnEx(strSchemaName);
                        }
                    }
                }

                // Only the value and operator columns are customised here. The other columns keep
                // the editors set in InitializeComponent.
                if (e.Column == colCompareValue && filtrateCol != null)
                {
                    switch (filtrateCol.CurControlType)
                    {
                        case ChildControlType.COMBOBOXEDIT:
                            // A new combo is filled from the option table's Text column.
                            // GetCurConditions later maps the chosen Text back to its Value.
                            RepositoryItemComboBox comboBox = new RepositoryItemComboBox();
                            this.BindToComboBox(filtrateCol.ChildColDataSource, comboBox, "Text");
                            e.RepositoryItem = comboBox;
                            break;
                        case ChildControlType.LOOKUPEDIT:

                            RepositoryItemLookUpEdit _lookupEdit = new RepositoryItemLookUpEdit();
                            // A bit field without a reference table uses the local Yes/No table
                            // instead of the field's data source.
                            if (filtrateCol.ValueType == "bit" && filtrateCol.FRefFieldName == "")
                            {
                                new LookupEditDecorator(_lookupEdit
                                , "ID", "ID", "Name"
                                , filtrateCol.FieldName, "Name", filtrateCol.FieldName
                                , (object)(YesNoTab()));

                            }
                            else
                            {
                                new LookupEditDecorator(_lookupEdit,
                                filtrateCol.FRefFieldName, "ID", filtrateCol.FRefShowFieldName,
                                filtrateCol.FieldName, filtrateCol.FRefShowFieldName, 
                                filtrateCol.FieldName,
                                filtrateCol.ChildColDataSource);
                            }

                            // Makes the popup match the column width so long reference names are
                            // not cut off.
                            _lookupEdit.PopupFormWidth = e.Column.Width;
                            e.RepositoryItem = _lookupEdit;
                            break;
                        case ChildControlType.TEXTEDIT:
                            RepositoryItemTextEdit repositoryItemTextEditString = new RepositoryItemTextEdit();
                            // A maxLength of 0 means no limit.
                            if (filtrateCol.maxLength != 0)
                            {
                                repositoryItemTextEditString.MaxLength = filtrateCol.maxLength;
                            }
                            e.RepositoryItem = repositoryItemTextEditString;
                            break;
                        case ChildControlType.TIMEEDIT:
                            // The mask accepts hours 0 to 23 and minutes 00 to 59, such as 7:05 or
                            // 23:59.
                            RepositoryItemTextEdit repositoryItemHourMinute = new RepositoryItemTextEdit();
                            repositoryItemHourMinute.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            repositoryItemHourMinute.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            repositoryItemHourMinute.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
                            //时间格式
                            repositoryItemHourMinute.Mask.EditMask = "([1-9]|[01]?[0-9]|2[0-3]):[0-5]\\d";
                            if (filtrateCol.maxLength != 0)
                            {
                                repositoryItemHourMinute.MaxLength = filtrateCol.maxLength;
                            }
                            e.RepositoryItem = repositoryItemHourMinute;
                            break;
                        case ChildControlType.DATETIME:
                            // The format comes from the field definition.
                            // GetfiltrateDataColoumnsCol copies the same format into the parsed
                            // columns.
                            switch (filtrateCol.FDataTypeFormat)
                            {
                                case "yyyy-MM-dd":
                                    // An empty or not-empty operator needs no value, so any value
                                    // is cleared and no date editor is given.
                                    if (currentRow["CompareOperation"].ToString() == _strNull || currentRow["CompareOperation"].ToString() == _strNoNull)
                                    {
                                        if (currentRow["CompareValue"].ToString() != "")
                                        {
                                            currentRow["CompareValue"] = "";
                                        }
                                    }
                                    else
                                    {
                                        // The date editor is bounded by the shared MINDATE and
                                        // MAXDATE, and its mask also serves as its display format.
                                        HRRepositoryItemDateEdit repositoryItemDateStr = new HRRepositoryItemDateEdit();
                                        repositoryItemDateStr.MinValue = Kingdee.K3.HR.Common.Environment.MINDATE;
                                        repositoryItemDateStr.MaxValue = Kingdee.K3.HR.Common.Environment.MAXDATE;
                                        repositoryItemDateStr.EditMask = "yyyy-MM-dd";
                                        repositoryItemDateStr.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
                                        repositoryItemDateStr.Mask.UseMaskAsDisplayFormat = true;
                                        e.RepositoryItem = repositoryItemDateStr;
                                        // An empty date is filled with today's date so the row
                                        // passes the non-empty check in CheckData.
                                        if (currentRow["CompareValue"].ToString() == "")
                                        {
                                            currentRow["CompareValue"] = DateTimeUtil.ToDateString(DateTime.Now);
                                        }
                                    }
                                    break;
                                case "yyyy-MM-dd HH:mm":
                                    if (currentRow["CompareOperation"].ToString() == _strNull || currentRow["CompareOperation"].ToString() == _strNoNull)
                                    {
                                        if (currentRow["CompareValue"].ToString() != "")
                                        {
                                            currentRow["CompareValue"] = "";
                                        }
                                    }
                                    else
                                    {
                                        HRRepositoryItemDateEdit repositoryItemDateStrHourMinu = new HRRepositoryItemDateEdit();
                                        repositoryItemDateStrHourMinu.MinValue = Kingdee.K3.HR.Common.Environment.MINDATE;
                                        repositoryItemDateStrHourMinu.MaxValue = Kingdee.K3.HR.Common.Environment.MAXDATE;
                                        repositoryItemDateStrHourMinu.EditMask = "yyyy-MM-dd HH:mm";
                                        repositoryItemDateStrHourMinu.Mask.UseMaskAsDisplayFormat = true;
                                        repositoryItemDateStrHourMinu.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
                                        e.RepositoryItem = repositoryItemDateStrHourMinu;
                                        if (currentRow["CompareValue"].ToString() == "")
                                        {
                                            // An empty value becomes the current date and
                                            // hour:minute joined by a space, which matches the
                                            // yyyy-MM-dd HH:mm mask.
                                            currentRow["CompareValue"] = DateTimeUtil.ToDateString(DateTime.Now) + " " + DateTimeUtil.ToHourMinuteString(DateTime.Now);
                                        }
                                    }
                                    break;
                                case "yyyy-MM-dd HH:mm:ss":
                                    if (currentRow["CompareOperation"].ToString() == _strNull || currentRow["CompareOperation"].ToString() == _strNoNull)
                                    {
                                        if (currentRow["CompareValue"].ToString() != "")
                                        {
                                            currentRow["CompareValue"] = "";
                                        }
                                    }
                                    else
                                    {
                                        HRRepositoryItemDateEdit repositoryItemDateStrHourMinSec = new HRRepositoryItemDateEdit();
                                        repositoryItemDateStrHourMinSec.MinValue = Kingdee.K3.HR.Common.Environment.MINDATE;
                                        repositoryItemDateStrHourMinSec.MaxValue = Kingdee.K3.HR.Common.Environment.MAXDATE;
                                        repositoryItemDateStrHourMinSec.EditMask = "yyyy-MM-dd HH:mm:ss";
                                        repositoryItemDateStrHourMinSec.Mask.UseMaskAsDisplayFormat = true;
                                        repositoryItemDateStrHourMinSec.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
                                        e.RepositoryItem = repositoryItemDateStrHourMinSec;
                                        if (currentRow["CompareValue"].ToString() == "")
                                        {
                                            // An empty value becomes the current date and time
                                            // from ToDateTimeString.
                                            currentRow["CompareValue"] = DateTimeUtil.ToDateTimeString(DateTime.Now);
                                        }
                                    }
                                    break;
                                case "HH:mm":
                                    if (currentRow["CompareOperation"].ToString() == _strNull || currentRow["CompareOperation"].ToString() == _strNoNull)
                                    {
                                        if (currentRow["CompareValue"].ToString() != "")
                                        {
                                            currentRow["CompareValue"] = "";
                                        }
                                    }
                                    else
                                    {
                                        // HH:mm uses a masked text editor, not a date editor, so
                                        // the cell holds a plain time string.
                                        RepositoryItemTextEdit repositoryItemTextEditHourMinu = new RepositoryItemTextEdit();
                                        repositoryItemTextEditHourMinu.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                                        repositoryItemTextEditHourMinu.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                                        repositoryItemTextEditHourMinu.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
                                        //时间格式
                                        repositoryItemTextEditHourMinu.Mask.EditMask = "([1-9]|[01]?[0-9]|2[0-3]):[0-5]\\d";
                                        e.RepositoryItem = repositoryItemTextEditHourMinu;
                                        if (currentRow["CompareValue"].ToString() == "")
                                        {
                                            // An empty value becomes the current hour and minute.
                                            currentRow["CompareValue"] = DateTimeUtil.ToHourMinuteString(DateTime.Now);
                                        }
                                    }
                                    break;
                                case "HH:mm:ss":
                                    if (currentRow["CompareOperation"].ToString() == _strNull || currentRow["CompareOperation"].ToString() == _strNoNull)
                                    {
                                        if (currentRow["CompareValue"].ToString() != "")
                                        {
                                            currentRow["CompareValue"] = "";
                                        }
                                    }
                                    else
                                    {
                                        RepositoryItemTextEdit repositoryItemTextEditHourMinuSec = new RepositoryItemTextEdit();
                                        repositoryItemTextEditHourMinuSec.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                                        repositoryItemTextEditHourMinuSec.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                                        repositoryItemTextEditHourMinuSec.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
                                        //时间格式
                                        repositoryItemTextEditHourMinuSec.Mask.EditMask = "([1-9]|[01]?[0-9]|2[0-3]):[0-5]\\d";
                                        e.RepositoryItem = repositoryItemTextEditHourMinuSec;
                                        if (currentRow["CompareValue"].ToString() == "")
                                        {
                                            // An empty value becomes the current time from
                                            // ToTimeString.
                                            currentRow["CompareValue"] = DateTimeUtil.ToTimeString(DateTime.Now);
                                        }
                                    }
                                    break;
                                // Any other format falls back to a plain date editor.
                                default:
                                    if (currentRow["CompareOperation"].ToString() == _strNull || currentRow["CompareOperation"].ToString() == _strNoNull)
                                    {
                                        if (currentRow["CompareValue"].ToString() != "")
                                        {
                                            currentRow["CompareValue"] = "";
                                        }
                                    }
                                    else
                                    {
                                        // Same settings as the yyyy-MM-dd case, including the
                                        // default of today's date for an empty value.
                                        HRRepositoryItemDateEdit repositoryItemDate = new HRRepositoryItemDateEdit();
                                        repositoryItemDate.MinValue = Kingdee.K3.HR.Common.Environment.MINDATE;
                                        repositoryItemDate.MaxValue = Kingdee.K3.HR.Common.Environment.MAXDATE;
                                        repositoryItemDate.EditMask = "yyyy-MM-dd";
                                        repositoryItemDate.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
                                        repositoryItemDate.Mask.UseMaskAsDisplayFormat = true;
                                        e.RepositoryItem = repositoryItemDate;
                                        if (currentRow["CompareValue"].ToString() == "")
                                        {
                                            currentRow["CompareValue"] = DateTimeUtil.ToDateString(DateTime.Now);
                                        }
                                    }
                                    break;
                            }
                            break;
                        case ChildControlType.NUMERIC:
                            RepositoryItemTextEdit repositoryItemTextEditNum = new RepositoryItemTextEdit();
                            repositoryItemTextEditNum.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            repositoryItemTextEditNum.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            repositoryItemTextEditNum.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
                            // Up to 10 integer digits, or a decimal number with up to 2 fractional
                            // digits, with an optional minus sign.
                            repositoryItemTextEditNum.Mask.EditMask = "-?((0|[1-9]{1}[0-9]{0,9})\\.[0-9]{0,2}|[0-9]{0,10})";
                            // MaxLength counts every character, including a minus sign and the
                            // point. For example, -12.34 uses 6 of the 10.
                            repositoryItemTextEditNum.MaxLength = 10;
                            // A configured maxLength from 1 to 10 narrows the mask. For example, 4
                            // allows a 4-digit integer or a decimal with up to 3 integer digits.
                            if (filtrateCol.maxLength > 0 && filtrateCol.maxLength <= 10)
                            {
                                repositoryItemTextEditNum.MaxLength = filtrateCol.maxLength;
                                repositoryItemTextEditNum.Mask.EditMask = "-?((0|[1-9]{1}[0-9]{0," + System.Convert.ToString(filtrateCol.maxLength - 1) + "})\\.[0-9]{0,2}|[0-9]{0," + System.Convert.ToString(filtrateCol.maxLength) + "})";
                            }
                            e.RepositoryItem = repositoryItemTextEditNum;
                            break;
                        case ChildControlType.INT:
                            RepositoryItemTextEdit repositoryItemTextEditInt = new RepositoryItemTextEdit();
                            repositoryItemTextEditInt.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            repositoryItemTextEditInt.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                            repositoryItemTextEditInt.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
                            // Non-negative integers only, up to 5 digits by default.
                            repositoryItemTextEditInt.Mask.EditMask = "[0-9]|[1-9][0-9]{0,4}";
                            // The single-digit branch allows 0, but longer numbers cannot start
                            // with 0. For example, 7, 10 and 99999 fit the default mask, while 01
                            // does not.
                            repositoryItemTextEditInt.MaxLength = 5;
                            if (filtrateCol.maxLength > 0 && filtrateCol.maxLength <= 5)
                            {
                                repositoryItemTextEditInt.MaxLength = filtrateCol.maxLength;
                                // maxLength n allows 1 to n digits. For example, 3 gives the
                                // pattern [1-9][0-9]{0,2}.
                                repositoryItemTextEditInt.Mask.EditMask = "[0-9]|[1-9][0-9]{0," + (filtrateCol.maxLength - 1).ToString() + "}";
                            }
                            e.RepositoryItem = repositoryItemTextEditInt;
                            break;
                        case ChildControlType.F7:

                            // Read-only, so a reference value can be entered only through the
                            // dialog (double-click or F7), which stores both key and display text.
                            RepositoryItemTextEdit f7Edit = new RepositoryItemTextEdit();

                            e.RepositoryItem = f7Edit;
                            // A new editor and new handlers are created each time the event fires.
                            f7Edit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.f7Edit_KeyDown);
                            f7Edit.DoubleClick += new System.EventHandler(this.f7Edit_DoubleClick);
                            f7Edit.ReadOnly = true;

                            break;

                        default: break;
                    }
                }
                //是否比较值有关系
                if (e.Column == colCompareOperation && filtrateCol != null)
                {
                    // The list is chosen first by the field's editor type and then by its value
                    // type, in the order of the branches below.
                    String[] compareOperation = null;
                    // Text, combo and reference fields support only equality and empty checks.
                    if (filtrateCol.CurControlType == ChildControlType.F7 || filtrateCol.CurControlType == ChildControlType.TEXTEDIT || filtrateCol.CurControlType == ChildControlType.COMBOBOXEDIT)
                    {
                        String[] sTemp = { "", "=", "<>", _strNull, _strNoNull };
                        compareOperation = sTemp;
                    }
                    else if (filtrateCol.ValueType.ToUpper() == "DATETIME")
                    {
                        String[] sTemp = { "", "=", "<>", ">", "<", ">=", "<=", _strNull, _strNoNull };
                        compareOperation = sTemp;
                    }
                    else if (filtrateCol.ValueType.ToUpper() == "BIT" && filtrateCol.FRefFieldName == "")
                    {
                        String[] sTemp = { "", "=", "<>", _strNull, _strNoNull };
                        compareOperation = sTemp;
                    }
                    else
                    {
                        // All other fields, such as numbers, get the full list, including Like and
                        // Not Like.
                        String[] sTemp = { "", "Like", "=", "<>", ">", "<", ">=", "<=", "Not Like", _strNull, _strNoNull };
                        compareOperation = sTemp;
                    }
                    RepositoryItemComboBox comboBoxCompareOperation = new RepositoryItemComboBox();
                    // With the text editor disabled, the cell accepts only an operator picked from
                    // the list.
                    comboBoxCompareOperation.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                    // Going through buildCustomTable lets BindToComboBox read CustomName when it
                    // is given an empty column name.
                    DataTable dtCompareOperation = buildCustomTable(compareOperation);
                    this.BindToComboBox(dtCompareOperation, comboBoxCompareOperation, "");
                    e.RepositoryItem = comboBoxCompareOperation;

                    // Switching to an empty or not-empty operator clears both the display value
                    // and the stored key.
                    if (currentRow["CompareOperation"].ToString() == _strNull || currentRow["CompareOperation"].ToString() == _strNoNull)
                    {
                        
                        // Both cells are written only when one of them is non-empty, so a row that
                        // is already clear is not rewritten each time an editor is requested.
                        if (currentRow["CompareValue"].ToString() !="" || currentRow["CompareFieldValue"].ToString() !="")
                        {
                            currentRow["CompareValue"] = "";
                            currentRow["CompareFieldValue"] = "";
                        }
                    }
                 }

            }
        }

        private void f7Edit_DoubleClick(object sender, System.EventArgs e)
        {
            this.ShowF7Dialog();
        }

        private void f7Edit_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Only the F7 key opens the dialog. The editor is read-only, so typing changes
            // nothing.
            if (e.KeyCode == Keys.F7)
            {
                this.ShowF7Dialog();
            }

        }
        /// <summary>
        /// Opens the reference dialog for the focused row's field and writes the display text and
        /// key of the first selected row into it.
        /// </summary>
        public void ShowF7Dialog()
        {
            DataRow[] rows = null;
            string strChooseCondition = "";
            // The search proxy is created before the focus check, so one is made even when no row
            // has focus.
            IF7Search F7Search = RemotingHelper.CreateProxy<IF7Search>();

            if (gridView.FocusedRowHandle >= 0)
            {

                DataRow currentRow = gridView.GetDataRow(gridView.FocusedRowHandle);

              // The key is matched with Contains or ContainsEx to suit the current mode, which
              // must be the mode in use when the grid was bound.
              string strSchemaName = currentRow["ProjectName"].ToString();
              bool b;
              if (!_UseFilterGrid)
              {
                  // Throws when no field definitions have been bound yet.
                  b = _filtrateColumnsColl.Contains(strSchemaName);
              }
              else
              {
                  b = _filtrateColumnsColl.ContainsEx(strSchemaName);
              }
              if (b)
                {
                    FiltrateColoumn filtrateCol;
                    if (!_UseFilterGrid)
                    {
                        filtrateCol = _filtrateColumnsColl.GetFiltrateColoumn(strSchemaName);
                    }
                    else 
                    {
                        filtrateCol = _filtrateColumnsColl.GetFiltrateColoumnEx(strSchemaName);
                    }
                    // Fields with no F7 settings return without opening anything.
                    if (filtrateCol.F7FieldInfo == null)
                    {
                        return;
                    }
                    // F7Type selects the dialog form and, through GetF7UnitPermission, whether
                    // permission SQL limits it.
                    string strF7FormID = filtrateCol.F7FieldInfo.F7Type;
                    // CompareFiled is never set in the shown code, so this normally stays empty.
                    if (currentRow["CompareFiled"].ToString() != "")
                        strChooseCondition = currentRow["CompareFiled"].ToString();
                    if (_curf7Value == null)
                        _curf7Value = "";

                    // Declared outside the try so that finally can dispose it. If the constructor
                    // throws, it stays null and nothing is disposed.
                    FrmF7List f7List = null;
                    try
                    {
                        //false:表示返回为操作员ID 而非 操作员的FID
                        f7List = new FrmF7List(strF7FormID, filtrateCol.F7FieldInfo.BusinessCondition, false, DisplayMode.TreeList, strChooseCondition);
                        // For F7 types outside the permission list, the dialog receives an empty
                        // permission string.
                        f7List.SetUnitPermission(this.GetF7UnitPermission(strF7FormID));

                        // The dialog is modal, so the steps below run only after it closes.
                        DialogResult result = f7List.ShowDialog();

                        if (result == DialogResult.OK)
                        {
                            rows = f7List.ReturnValue;
                            // A null or empty return leaves the row unchanged.
                            if (rows != null && rows.Length > 0)
                            {
                                // The parameter gives the default display and value columns for
                                // this F7 type and business condition.
                                F7Parameter parameter = F7Search.GetF7Parameter(strF7FormID, filtrateCol.F7FieldInfo.BusinessCondition);

                                // A display member configured on the field overrides the dialog's
                                // default display member.
                                if (filtrateCol.F7FieldInfo.F7DisplayMember.Length > 0)
                                {
                                    currentRow["CompareValue"] = rows[0][filtrateCol.F7FieldInfo.F7DisplayMember].ToString();
                                }
                                else
                                {
                                    currentRow["CompareValue"] = rows[0][parameter.DisplayMember].ToString();
                                }

                                // The key always comes from the parameter's ValueMember, even when
                                // a configured display member supplies the text.
                                currentRow["CompareFieldValue"] = rows[0][parameter.ValueMember].ToString();
                                // Dropping focus makes the grid re-read the row and refresh the
                                // edit rights for the new value.
                                gridView.FocusedRowHandle = -1;
                            }
                        }
                    }
                    catch 
                    { 
                        // Any exception while building, showing or reading the dialog, or while
                        // fetching the parameter, ends in this one message.
                        DialogFactory.ShowMessage(ResManager.LoadKDString("该字段暂不支持过滤查询", "005034015195", SubSystemType.HR)); 
                    }
                    finally
                    {
                        // The dialog is always disposed, including after an error.
                        if (f7List != null) f7List.Dispose();
                    }

                }

            }
        }
        /// <summary>
        /// 判断上一行是否满足要求
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridView_ShowingEditor(object sender, CancelEventArgs e)
        {
            DataRow currentRow = gridView.GetDataRow(gridView.FocusedRowHandle);
            // Row 0 is always editable. A negative handle reaches GetDataRow(-2) and returns null.
            if (gridView.FocusedRowHandle != 0)
            {
                DataRow upRow = gridView.GetDataRow(gridView.FocusedRowHandle - 1);
                // A row below row 0 opens only when the row above has a field and a logic
                // operator, so conditions are filled top-down with no gaps.
                if (upRow["ProjectName"].ToString() == "" || upRow["LogicOperation"].ToString() == "")
                {
                    e.Cancel = true;
                    return;
                }
                e.Cancel = false;
            }

        }
        #endregion

        /// <summary>
        /// A column change re-runs the row logic so edit rights stay current for the cell that now
        /// has focus.
        /// </summary>
        private void gridView_FocusedColumnChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventArgs e)
        {
            // Passes null for the event args, which FocusedRowChanged does not read.
            gridView_FocusedRowChanged(sender,null);
        }

        /// <summary>
        /// Sets edit rights along the chain field, then operator, then value, then logic, and turns
        /// the input method off for numeric and date fields.
        /// </summary>
        private void gridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // With no focused row, GetDataRow gives null and nothing below changes.
            DataRow currentRow = gridView.GetDataRow(gridView.FocusedRowHandle);
            if (null!=currentRow)
            {
                string strSchemaName = currentRow["ProjectName"].ToString();
                // Uses the name-based lookup even in filter-grid mode, so "table#field" keys skip
                // the IME change.
                if (_filtrateColumnsColl!=null&&_filtrateColumnsColl.Contains(strSchemaName))
                {
                   
                    FiltrateColoumn filtrateCol = _filtrateColumnsColl.GetFiltrateColoumn(strSchemaName);
                    // The input method is set back to NoControl first, so a text field gets it
                    // back after a numeric or date row.
                    this.gridFiltrate.ImeMode = ImeMode.NoControl;
                    if (filtrateCol.CurControlType == ChildControlType.DATETIME
                        || filtrateCol.CurControlType == ChildControlType.INT
                        || filtrateCol.CurControlType == ChildControlType.NUMERIC
                        || filtrateCol.CurControlType == ChildControlType.TIMEEDIT)
                    {
                        this.gridFiltrate.ImeMode = ImeMode.Disable;
                    }
                }

                // Edit rights are set on the shared column objects, not on single cells, so they
                // apply to every row until the next focus change.
                foreach (GridColumn col in gridView.Columns)
                {
                    // The operator column opens only once a field has been chosen.
                    if (currentRow["ProjectName"].ToString() == "")
                    {
                        if (col == colCompareOperation )
                        {
                            col.OptionsColumn.AllowEdit = false;
                        }
                    }
                    else
                    {
                        if (col == colCompareOperation )
                        {
                            col.OptionsColumn.AllowEdit = true;
                        }
                    }
                    // The value column opens only for an operator that needs a value. An empty
                    // operator, "is empty" and "is not empty" keep it locked.
                    if (currentRow["CompareOperation"].ToString() == "" || currentRow["CompareOperation"].ToString() == _strNull || currentRow["CompareOperation"].ToString() == _strNoNull)
                    {
                        if (col == colCompareValue)
                        {
                            col.OptionsColumn.AllowEdit = false;
                        }
                    }
                    else
                    {
                        if (col == colCompareValue)
                        {
                            col.OptionsColumn.AllowEdit = true;
                        }
                    }
                    // Logic can be edited once a value exists, or when the operator needs no
                    // value.
                    if (currentRow["CompareValue"].ToString() == "" && currentRow["CompareOperation"].ToString() != _strNull && currentRow["CompareOperation"].ToString() != _strNoNull)
                    {
                        if (col == colLogicOperation)
                        {
                            col.OptionsColumn.AllowEdit = false;
                        }
                    }
                    else
                    {
                        if (col == colLogicOperation)
                        {
                            col.OptionsColumn.AllowEdit = true;
                        }

                    }
                }
            }
        }
        /// <summary>
        /// //检查是否合法
        /// </summary>
        public string CheckData()
        {
            // Clearing focus first commits any pending edit to the row.
            this.gridView.FocusedRowHandle = -1;
            // Holds the first problem found, as a localized message. An empty string means the
            // conditions passed.
            string strMessage = "";
            // Collects one "true" term per filled row, wrapped in its brackets and joined by && or
            // ||. Only the brackets and links are tested this way, not the values.
            StringBuilder stbScript = new StringBuilder();
            for (int i = 0; i < gridView.DataRowCount; i++)
            {
                DataRow curRow = gridView.GetDataRow(i);
                // Blank rows are skipped here, including DBNull ones, whose ToString gives "".
                // Unlike GetCurConditions, the loop does not end at them.
                if (curRow["ProjectName"].ToString() != "")
                {

                    //条件为真时的分支
                    string Logictemp = "";
                    if (curRow["LogicOperation"].ToString() == "and")
                    {
                        Logictemp = "&&";
                    }
                    else if (curRow["LogicOperation"].ToString() == "or")
                    {
                        Logictemp = "||";
                    }
                    // Example: rows "(" + and and ")" + blank give "(true&&true)", which
                    // evaluates; "((true" fails.
                    if (curRow["LeftBracket"].ToString().Trim('(') != "" || curRow["RightBracket"].ToString().Trim(')') != "")
                    {
                        // Any character other than the bracket itself in a bracket cell is
                        // rejected before evaluation.
                        strMessage = ResManager.LoadKDString("过滤方案设置错误，请重新设置。", "005034000480", SubSystemType.HR);
                        break;
                    }
                    // After a break below, the script is still evaluated. If it fails, the generic
                    // message replaces the row-specific one.
                    stbScript.Append(curRow["LeftBracket"].ToString() + "true" + curRow["RightBracket"].ToString() + Logictemp);
                    if (curRow["CompareOperation"].ToString() == "")
                    {
                        strMessage = String.Format(ResManager.LoadKDString("第{0}行比较列不能为空。", "005034000355", SubSystemType.HR), i + 1);
                        break;
                    }
                    // The empty and not-empty operators are the only ones allowed without a
                    // comparison value.
                    if (curRow["CompareValue"].ToString() == ""&& curRow["CompareOperation"].ToString() != _strNull && curRow["CompareOperation"].ToString() != _strNoNull)
                    {
                        strMessage = (String.Format(ResManager.LoadKDString("第{0}行比较值列不能为空。", "005034000358", SubSystemType.HR), i + 1));
                        break;
                    }

                    // The message reports row i, which is the previous row whose logic is missing,
                    // in 1-based terms.
                    if (i > 0)
                    {
                        DataRow UpRow = gridView.GetDataRow(i - 1);
                        if (UpRow["LogicOperation"].ToString() == "")
                        {
                            strMessage = String.Format(ResManager.LoadKDString("第{0}行逻辑列不能为空。", "005034000349", SubSystemType.HR), i);
                            break;
                        }
                    }

                    // The last two rows are not compared with the next row.
                    if (i < gridView.DataRowCount - 2)
                    {
                        DataRow DownRow = gridView.GetDataRow(i + 1);
                        // A logic value on the following empty row is reported against the current
                        // row, in 1-based terms.
                        if (DownRow["LogicOperation"].ToString() != "" && DownRow["ProjectName"].ToString() == "")
                        {
                            strMessage = String.Format(ResManager.LoadKDString("第{0}行逻辑列不能有值", "005034000348", SubSystemType.HR), i + 1);
                            break;
                        }
                    }
                }

            }

            // With no filled rows the script is empty, so evaluation is skipped and "" is returned
            // unless a row check set a message.
            if (stbScript != null && stbScript.ToString() != "")
            {
                //js不支持 boolean p= eval("("+a+")")，修改后控件bug增多则直接Eval
                try
                {
                    // The expression is assigned to a variable so a lone bracketed value parses as
                    // an expression.
                    string script = " var a = " + stbScript.ToString() + ";   ";

                    //JScriptEvaluate(脚本表达式串,VsaEngine类的实例)
                    Eval.JScriptEvaluate(script, VsaEngine.CreateEngine());
                }
                catch
                {
                    strMessage = ResManager.LoadKDString("过滤方案设置错误，请重新设置。", "005034000480", SubSystemType.HR);
                }
            }
            return strMessage;
        }
    }
}

namespace Kingdee.K3.HR.ClientCommon.ReportCase
{
    public partial class FiltrateSelector : DevExpress.XtraEditors.XtraUserControl
    {
        #region Control declare
        /// <summary>
        /// Owns the designer components and is disposed with the control.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The single grid. GridBind and InserLine replace its DataSource with the table the
        /// handlers read through gridView.
        /// </summary>
        private GridControl gridFiltrate;
        /// <summary>
        /// The main view, whose focus, showing-editor and cell-edit events drive all row logic in
        /// this control.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private DevExpress.XtraGrid.Columns.GridColumn colLeftBracket;
        /// <summary>
        /// repositoryItemComboBox1 to 6 are the lists that ControlbindSelect fills for indexes 0 to
        /// 5.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        private DevExpress.XtraGrid.Columns.GridColumn colProjectName;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox2;
        /// <summary>
        /// colCompareOperation, colCompareValue and colLogicOperation are compared by reference in
        /// the event handlers to choose per-column behaviour.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colCompareOperation;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox3;
        private DevExpress.XtraGrid.Columns.GridColumn colCompareValue;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox4;
        private DevExpress.XtraGrid.Columns.GridColumn colRightBracket;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox5;
        private DevExpress.XtraGrid.Columns.GridColumn colLogicOperation;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox6;
        private GridColumn gridColumn1;
        private GridColumn gridColumn2;
        private GridColumn gridColumn3;
        private GridColumn gridColumn4;
        private GridColumn gridColumn5;
        private GridColumn gridColumn6;
        /// <summary>
        /// Banded columns and gridColumn1-6 are created but never added to a view.
        /// </summary>
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn leftBracketCol;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn projectNameCol;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn compareOperationCol;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn compareValueCol;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn rightBracketCol;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn logicOperationCol;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit repositoryItemGridLookUpEdit1;
        private GridView repositoryItemGridLookUpEdit1View;
        /// <summary>
        /// The field picker for colProjectName. SetGridDataBind replaces its data source, and in
        /// filter-grid mode also its columns and value member.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit repositoryItemGridLookUpEdit2;
        private GridView repositoryItemGridLookUpEdit2View;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit2;
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; editors created at runtime in
            // CustomRowCellEdit are not tracked by it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FiltrateSelector));
            this.gridFiltrate = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colLeftBracket = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.colProjectName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemGridLookUpEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit();
            this.repositoryItemGridLookUpEdit2View = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colCompareOperation = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemComboBox3 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.colCompareValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colRightBracket = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemComboBox5 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.colLogicOperation = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemComboBox6 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemComboBox4 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemTimeEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.repositoryItemGridLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit();
            this.repositoryItemGridLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.repositoryItemLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.repositoryItemLookUpEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.leftBracketCol = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.projectNameCol = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.compareOperationCol = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.compareValueCol = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.rightBracketCol = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.logicOperationCol = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridFiltrate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit2View)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit2)).BeginInit();
            this.SuspendLayout();
            // 
            // gridFiltrate
            // 
            resources.ApplyResources(this.gridFiltrate, "gridFiltrate");
            this.gridFiltrate.EmbeddedNavigator.Name = "";
            this.gridFiltrate.MainView = this.gridView;
            this.gridFiltrate.Name = "gridFiltrate";
            this.gridFiltrate.PrintingSystem = null;
            this.gridFiltrate.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBox1,
            this.repositoryItemComboBox2,
            this.repositoryItemComboBox3,
            this.repositoryItemComboBox4,
            this.repositoryItemComboBox5,
            this.repositoryItemComboBox6,
            this.repositoryItemTextEdit1,
            this.repositoryItemTimeEdit1,
            this.repositoryItemTextEdit2,
            this.repositoryItemGridLookUpEdit1,
            this.repositoryItemLookUpEdit1,
            this.repositoryItemLookUpEdit2,
            this.repositoryItemGridLookUpEdit2});
            this.gridFiltrate.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colLeftBracket,
            this.colProjectName,
            this.colCompareOperation,
            this.colCompareValue,
            this.colRightBracket,
            this.colLogicOperation});
            this.gridView.GridControl = this.gridFiltrate;
            this.gridView.Name = "gridView";
            this.gridView.OptionsCustomization.AllowFilter = false;
            this.gridView.OptionsCustomization.AllowSort = false;
            this.gridView.OptionsMenu.EnableColumnMenu = false;
            this.gridView.OptionsMenu.EnableFooterMenu = false;
            this.gridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
            this.gridView.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.gridView_FocusedColumnChanged);
            this.gridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridView_CustomRowCellEdit);
            this.gridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gridView_ShowingEditor);
            // 
            // colLeftBracket
            // 
            resources.ApplyResources(this.colLeftBracket, "colLeftBracket");
            this.colLeftBracket.ColumnEdit = this.repositoryItemComboBox1;
            this.colLeftBracket.FieldName = "LeftBracket";
            this.colLeftBracket.Name = "colLeftBracket";
            this.colLeftBracket.OptionsColumn.AllowMove = false;
            // 
            // repositoryItemComboBox1
            // 
            resources.ApplyResources(this.repositoryItemComboBox1, "repositoryItemComboBox1");
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox1.Buttons"))))});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            this.repositoryItemComboBox1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // colProjectName
            // 
            this.colProjectName.AppearanceCell.Options.UseTextOptions = true;
            this.colProjectName.AppearanceHeader.Options.UseTextOptions = true;
            resources.ApplyResources(this.colProjectName, "colProjectName");
            this.colProjectName.ColumnEdit = this.repositoryItemLookUpEdit1;
            this.colProjectName.FieldName = "ProjectName";
            this.colProjectName.Name = "colProjectName";
            this.colProjectName.OptionsColumn.AllowMove = false;
            // 
            // repositoryItemGridLookUpEdit2
            // 
            resources.ApplyResources(this.repositoryItemGridLookUpEdit2, "repositoryItemGridLookUpEdit2");
            this.repositoryItemGridLookUpEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemGridLookUpEdit2.Buttons"))))});
            this.repositoryItemGridLookUpEdit2.Name = "repositoryItemGridLookUpEdit2";
            this.repositoryItemGridLookUpEdit2.ValidateOnEnterKey = true;
            this.repositoryItemGridLookUpEdit2.ValueMember = "FiledName";
            this.repositoryItemGridLookUpEdit2.View = this.repositoryItemGridLookUpEdit2View;
            // 
            // repositoryItemGridLookUpEdit2View
            // 
            this.repositoryItemGridLookUpEdit2View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.repositoryItemGridLookUpEdit2View.Name = "repositoryItemGridLookUpEdit2View";
            this.repositoryItemGridLookUpEdit2View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.repositoryItemGridLookUpEdit2View.OptionsView.ShowGroupPanel = false;
            // 
            // colCompareOperation
            // 
            resources.ApplyResources(this.colCompareOperation, "colCompareOperation");
            this.colCompareOperation.ColumnEdit = this.repositoryItemComboBox3;
            this.colCompareOperation.FieldName = "CompareOperation";
            this.colCompareOperation.Name = "colCompareOperation";
            this.colCompareOperation.OptionsColumn.AllowMove = false;
            // 
            // repositoryItemComboBox3
            // 
            resources.ApplyResources(this.repositoryItemComboBox3, "repositoryItemComboBox3");
            this.repositoryItemComboBox3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox3.Buttons"))))});
            this.repositoryItemComboBox3.Name = "repositoryItemComboBox3";
            this.repositoryItemComboBox3.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // colCompareValue
            // 
            resources.ApplyResources(this.colCompareValue, "colCompareValue");
            this.colCompareValue.ColumnEdit = this.repositoryItemTextEdit2;
            this.colCompareValue.FieldName = "CompareValue";
            this.colCompareValue.Name = "colCompareValue";
            this.colCompareValue.OptionsColumn.AllowMove = false;
            // 
            // repositoryItemTextEdit2
            // 
            resources.ApplyResources(this.repositoryItemTextEdit2, "repositoryItemTextEdit2");
            this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
            // 
            // colRightBracket
            // 
            resources.ApplyResources(this.colRightBracket, "colRightBracket");
            this.colRightBracket.ColumnEdit = this.repositoryItemComboBox5;
            this.colRightBracket.FieldName = "RightBracket";
            this.colRightBracket.Name = "colRightBracket";
            this.colRightBracket.OptionsColumn.AllowMove = false;
            // 
            // repositoryItemComboBox5
            // 
            resources.ApplyResources(this.repositoryItemComboBox5, "repositoryItemComboBox5");
            this.repositoryItemComboBox5.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox5.Buttons"))))});
            this.repositoryItemComboBox5.Name = "repositoryItemComboBox5";
            this.repositoryItemComboBox5.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // colLogicOperation
            // 
            resources.ApplyResources(this.colLogicOperation, "colLogicOperation");
            this.colLogicOperation.ColumnEdit = this.repositoryItemComboBox6;
            this.colLogicOperation.FieldName = "LogicOperation";
            this.colLogicOperation.Name = "colLogicOperation";
            this.colLogicOperation.OptionsColumn.AllowMove = false;
            // 
            // repositoryItemComboBox6
            // 
            resources.ApplyResources(this.repositoryItemComboBox6, "repositoryItemComboBox6");
            this.repositoryItemComboBox6.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox6.Buttons"))))});
            this.repositoryItemComboBox6.Name = "repositoryItemComboBox6";
            this.repositoryItemComboBox6.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // repositoryItemComboBox2
            // 
            resources.ApplyResources(this.repositoryItemComboBox2, "repositoryItemComboBox2");
            this.repositoryItemComboBox2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox2.Buttons"))))});
            this.repositoryItemComboBox2.Name = "repositoryItemComboBox2";
            // 
            // repositoryItemComboBox4
            // 
            resources.ApplyResources(this.repositoryItemComboBox4, "repositoryItemComboBox4");
            this.repositoryItemComboBox4.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox4.Buttons"))))});
            this.repositoryItemComboBox4.Name = "repositoryItemComboBox4";
            // 
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // repositoryItemTimeEdit1
            // 
            resources.ApplyResources(this.repositoryItemTimeEdit1, "repositoryItemTimeEdit1");
            this.repositoryItemTimeEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemTimeEdit1.Name = "repositoryItemTimeEdit1";
            // 
            // repositoryItemGridLookUpEdit1
            // 
            resources.ApplyResources(this.repositoryItemGridLookUpEdit1, "repositoryItemGridLookUpEdit1");
            this.repositoryItemGridLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemGridLookUpEdit1.Buttons"))))});
            this.repositoryItemGridLookUpEdit1.Name = "repositoryItemGridLookUpEdit1";
            this.repositoryItemGridLookUpEdit1.View = this.repositoryItemGridLookUpEdit1View;
            // 
            // repositoryItemGridLookUpEdit1View
            // 
            this.repositoryItemGridLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.repositoryItemGridLookUpEdit1View.Name = "repositoryItemGridLookUpEdit1View";
            this.repositoryItemGridLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.repositoryItemGridLookUpEdit1View.OptionsView.ShowGroupPanel = false;
            // 
            // repositoryItemLookUpEdit1
            // 
            resources.ApplyResources(this.repositoryItemLookUpEdit1, "repositoryItemLookUpEdit1");
            this.repositoryItemLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemLookUpEdit1.Buttons"))))});
            this.repositoryItemLookUpEdit1.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Filed", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("FiledName", "FiledName", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("SourceTable", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ValueType", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None)});
            this.repositoryItemLookUpEdit1.DisplayMember = "FiledName";
            this.repositoryItemLookUpEdit1.Name = "repositoryItemLookUpEdit1";
            this.repositoryItemLookUpEdit1.PopupWidth = 100;
            this.repositoryItemLookUpEdit1.ShowFooter = false;
            this.repositoryItemLookUpEdit1.ShowHeader = false;
            this.repositoryItemLookUpEdit1.ValueMember = "FiledName";
            // 
            // repositoryItemLookUpEdit2
            // 
            resources.ApplyResources(this.repositoryItemLookUpEdit2, "repositoryItemLookUpEdit2");
            this.repositoryItemLookUpEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemLookUpEdit2.Buttons"))))});
            this.repositoryItemLookUpEdit2.Name = "repositoryItemLookUpEdit2";
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.Name = "gridColumn1";
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.Name = "gridColumn2";
            // 
            // gridColumn3
            // 
            resources.ApplyResources(this.gridColumn3, "gridColumn3");
            this.gridColumn3.Name = "gridColumn3";
            // 
            // gridColumn4
            // 
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.Name = "gridColumn4";
            // 
            // gridColumn5
            // 
            resources.ApplyResources(this.gridColumn5, "gridColumn5");
            this.gridColumn5.Name = "gridColumn5";
            // 
            // gridColumn6
            // 
            resources.ApplyResources(this.gridColumn6, "gridColumn6");
            this.gridColumn6.Name = "gridColumn6";
            // 
            // leftBracketCol
            // 
            resources.ApplyResources(this.leftBracketCol, "leftBracketCol");
            this.leftBracketCol.Name = "leftBracketCol";
            // 
            // projectNameCol
            // 
            resources.ApplyResources(this.projectNameCol, "projectNameCol");
            this.projectNameCol.Name = "projectNameCol";
            // 
            // compareOperationCol
            // 
            resources.ApplyResources(this.compareOperationCol, "compareOperationCol");
            this.compareOperationCol.Name = "compareOperationCol";
            // 
            // compareValueCol
            // 
            resources.ApplyResources(this.compareValueCol, "compareValueCol");
            this.compareValueCol.Name = "compareValueCol";
            // 
            // rightBracketCol
            // 
            resources.ApplyResources(this.rightBracketCol, "rightBracketCol");
            this.rightBracketCol.Name = "rightBracketCol";
            // 
            // logicOperationCol
            // 
            resources.ApplyResources(this.logicOperationCol, "logicOperationCol");
            this.logicOperationCol.Name = "logicOperationCol";
            // 
            // FiltrateSelector
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridFiltrate);
            this.Name = "FiltrateSelector";
            this.Load += new System.EventHandler(this.FiltrateSelector_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridFiltrate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit2View)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit2)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
