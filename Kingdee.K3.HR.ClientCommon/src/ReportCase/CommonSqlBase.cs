/*
 * Builds the text of a report query: a SELECT DISTINCT column list, a FROM clause extended with
 * LEFT JOINs, a WHERE clause chained from several fragments plus a permission filter, an optional
 * ORDER BY, and a matching count query. The constructors fill the projection list `_selectTable`
 * and read field metadata through the remote ITableInfo proxy. GetReportSql drives each build in a
 * fixed order. CheckData gathers every column that needs a join into `_fromTable`. SetSqlSelect
 * looks up each column's cached metadata to write the joins and aliased output columns. The
 * SetSql* hooks fill the clause fragments, and AddAll joins them together. Subclasses supply
 * MainTable, MainField, FromSql and any extra fragments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Kingdee.K3.HR.ClientCommon.FactoryService;
using Kingdee.K3.HR.BusinessFacade.Interface;
using System.Data;

namespace Kingdee.K3.HR.ClientCommon.ReportCase
{
    public abstract class CommonSqlBase
    {
        /// <summary>
        /// Column list built by SetSqlSelect; it starts from SelectSql and has any trailing comma
        /// trimmed.
        /// </summary>
        protected string _selectSql;
        /// <summary>
        /// FROM text starting with FromSql, followed by every LEFT JOIN that SetSqlSelect adds.
        /// </summary>
        protected string _joinTable;
        /// <summary>
        /// Fragments each become one parenthesised WHERE term in AddAll; blank ones are skipped.
        /// </summary>
        protected string _conditionSql;
        protected string _advancedSql;
        protected string _filtrateSql;
        protected string _sortSql;
        /// <summary>
        /// Appended raw to the WHERE buffer, without a WHERE/AND prefix or parentheses, so a
        /// subclass must include its own connective.
        /// </summary>
        protected string _otherSql;
        private string _reportSql;
        private string _reportCountSql;
        /// <summary>
        /// Lazy "table,field" key set behind ExistProjectData; it is built once and never reset.
        /// </summary>
        private Dictionary<string, string> dicProjectDatas;
        /// <summary>
        /// Lazy upper-cased "TABLE#FIELD" key set behind ExistSelectData; GetReportSql resets it to
        /// null before each build so it sees columns that CheckData adds.
        /// </summary>
        private Dictionary<string, string> dicSelectDatas;
        /// <summary>
        /// Every column that needs its source table joined: projected, filtered and sorted ones. It
        /// keeps growing across builds but never holds a duplicate table/field pair.
        /// </summary>
        protected ProjectDatas _fromTable;
        /// <summary>
        /// Columns to project; when built from a ParseFiltrate this is the same object as its
        /// projectTab list, so additions here show up there too.
        /// </summary>
        protected ProjectDatas _selectTable;
        /// <summary>
        /// ：参照表的_Ref_(RowNumber)：自增长编号计数器
        /// </summary>
        private Int32 _curRefTableAsNO = 0;
        /// <summary>
        /// Cleared at the start of every GetReportSql; its emptiness decides whether
        /// AppendWhereClause writes WHERE or AND.
        /// </summary>
        protected StringBuilder _whereConditionClause;
        /// <summary>
        /// Caches the field-metadata DataTable per source table name, so each table is fetched from
        /// the service only once per instance.
        /// </summary>
        private Hashtable curSelectedHt = new Hashtable();
        /// <summary>
        /// Maps "SOURCETABLE+FIELD+reftable" to its join alias, so the same reference field reuses
        /// one alias across builds.
        /// </summary>
        private Hashtable _refTableNameHt = new Hashtable();
        protected ITableInfo _tableInfo = null;

        protected ParseFiltrate _parseFiltrate;

        /// <summary>
        /// InitData calls virtual members from the base constructor, before any derived constructor
        /// body runs. Overrides of FieldID, ReportName and VisiableDataID therefore see derived
        /// fields still unset.
        /// </summary>
        public CommonSqlBase()
        {
            _selectTable = new ProjectDatas();
            _fromTable = new ProjectDatas();
            InitData();
        }

        /// <summary>
        /// Start of the FROM clause. A source table counts as already joined when its upper-cased
        /// name in brackets, e.g. "[HM_EMPLOYEES]", appears in this text.
        /// </summary>
        protected abstract string FromSql { get; }

        public CommonSqlBase(ParseFiltrate parseFiltrate)
        {
            this.parseFiltrate = parseFiltrate;
            // The projection list is shared with the filter object rather than copied.
            _selectTable = parseFiltrate.projectTab.projectDatas;
            _fromTable = new ProjectDatas();
            InitData();
        }

        /// <summary>
        /// Order matters: the two loaders fill `_selectTable` before SetAppearData turns it into
        /// the AppearData list. Columns added later by CheckData are therefore missing from
        /// AppearData.
        /// </summary>
        private void InitData()
        {
            _selectSql = "";
            _joinTable = "";
            _advancedSql = "";
            _conditionSql = "";
            _otherSql = "";
            _sortSql = "";
            _reportSql = "";
            _whereConditionClause = new StringBuilder();
            _tableInfo = RemotingHelper.CreateProxy<ITableInfo>();
            dicSelectDatas = null;

            AddProjectDataByIDs();
            AddProjectDataByReport();
            SetAppearData();
            SetVisiableData();            
        }

        public ProjectDatas SelectTable
        {
            get { return this._selectTable; }
        }

        /// <summary>
        /// Wraps each non-blank fragment in parentheses. The first fragment opens with WHERE and
        /// later ones join with AND. For example, "a=1" then "b=2" gives " WHERE (a=1 ) AND (b=2
        /// )".
        /// </summary>
        private void AppendWhereClause(string value)
        {
            if (value == null || value.Trim().Length == 0)
            {
                return;
            }
            if (string.IsNullOrEmpty(_whereConditionClause.ToString()))
            {
                _whereConditionClause.Append(" WHERE (");
            }
            else
            {
                _whereConditionClause.Append(" AND (");
            }
            _whereConditionClause.Append(value);
            _whereConditionClause.Append(" )");
        }

        private string GetCurrentPermissionUnitCode()
        {
            string code = string.Format(ClientInfo.HRUser.PermissionUnitCode, "Org_Unit.Code");
            return code;
        }

        /// <summary>
        /// Both queries share the join text and the same WHERE buffer. Only the main query gets
        /// ORDER BY, and the count query counts rows of the joined set.
        /// </summary>
        protected virtual void AddAll()
        {
            _reportSql = _selectSql + _joinTable;
            _reportCountSql = SelectCountSql + _joinTable;
            AppendWhereClause(_filtrateSql);
            AppendWhereClause(_conditionSql);
            AppendWhereClause(this._advancedSql);
            // A non-empty `_otherSql` makes the buffer non-empty, so the permission term that
            // follows is joined with AND rather than WHERE.
            _whereConditionClause.Append(_otherSql);
            string rightWhere = this.RightSql;
            // This term is never blank, so the permission filter is always written. With an empty
            // unit code it becomes "( (1 = 1)  and (Org_Unit.Code ='' or Hm_Employees.EM_ID ='…')
            // )".
            AppendWhereClause(" (1 = 1) " + rightWhere);
            _reportSql += _whereConditionClause.ToString();
            _reportCountSql += _whereConditionClause.ToString();
            
            if (_sortSql != "" && _sortSql != null)
            {
                _reportSql = _reportSql + " order by " +_sortSql;
            }
        }

        /// <summary>
        /// Adds each projected, filtered and sorted column to `_fromTable` unless ContainsEx
        /// already finds its table/field pair, so SetSqlSelect joins every table these columns
        /// need.
        /// </summary>
        protected void CheckData()
        {
            FiltrateColoumnsCol filtrateColoumns = _parseFiltrate != null ? _parseFiltrate.filtrateTab.FiltrateColoumnsCol : null;
            SortDatas sortDatas = _parseFiltrate != null ? _parseFiltrate.sortTab.sortDatas : null;

            if (_selectTable != null)
            {
                foreach (ProjectData projectData in _selectTable)
                {
                    if (!_fromTable.ContainsEx(projectData.sourceTable, projectData.field))
                    {
                        ProjectData p = new ProjectData();
                        p.sourceTable = projectData.sourceTable;
                        p.fieldName = projectData.fieldName;
                        p.field = projectData.field;
                        _fromTable.Add(p);
                    }
                }
            }

            if (filtrateColoumns != null)
            {
                foreach (FiltrateColoumn filtrateColoumn in filtrateColoumns)
                {
                    if (!_fromTable.ContainsEx(filtrateColoumn.SourceTable, filtrateColoumn.Field))
                    {
                        ProjectData p = new ProjectData();
                        p.sourceTable = filtrateColoumn.SourceTable;
                        p.fieldName = filtrateColoumn.FieldName;
                        p.field = filtrateColoumn.Field;
                        _fromTable.Add(p);
                    }
                }
            }

            // Sort columns are also added to the projection, because SQL Server needs ORDER BY
            // items of a SELECT DISTINCT to appear in the select list.
            if (sortDatas != null)
            {
                foreach (SortData sortData in sortDatas)
                {
                    if (!_fromTable.ContainsEx(sortData.sourceTable, sortData.field))
                    {
                        ProjectData p = new ProjectData();
                        p.sourceTable = sortData.sourceTable;
                        p.fieldName = sortData.fieldName;
                        p.field = sortData.field;
                        _fromTable.Add(p);
                    }
                    if (!_selectTable.ContainsEx(sortData.sourceTable, sortData.field))
                    {  
                        ProjectData p = new ProjectData();
                        p.sourceTable = sortData.sourceTable;
                        p.fieldName = sortData.fieldName;
                        p.field = sortData.field;
                        _selectTable.Add(p);
                    }
                }
            }
        }

        /// <summary>
        /// Produces a list such as "[HM_EMPLOYEES#EM_NAME],[ORG_UNIT#CODE]" that matches the output
        /// aliases SetSqlSelect writes; the last comma is dropped.
        /// </summary>
        protected virtual void SetAppearData()
        {
            foreach (ProjectData selectedField in _selectTable)
            {
                _AppearData += "[" + (selectedField.sourceTable + "#" + selectedField.field).ToUpper() + "],";
            }
            if (_AppearData != null && _AppearData != "")
            {
                _AppearData = _AppearData.Substring(0, _AppearData.Length - 1);
            }
        }

        /// <summary>
        /// An empty VisiableDataID yields an empty string. Otherwise the name comes from the
        /// field-metadata service.
        /// </summary>
        protected virtual void SetVisiableData()
        {
            if (string.IsNullOrEmpty(this.VisiableDataID))
            {
                _VisiableData = "";
                return;
            }
            _VisiableData = _tableInfo.GetFieldNameByID(this.VisiableDataID);
        }
        protected string _AppearData = "";
        public string AppearData
        {
            get { return _AppearData.ToUpper(); }
        }

        protected string _VisiableData;
        public string VisiableData
        {
            get { return _VisiableData.ToUpper(); }
        }

        public string ReportSql
        {
            get { return _reportSql; }
        }

        public string ReportCountSql
        {
            get { return _reportCountSql; }
        }
        public ParseFiltrate parseFiltrate
        {
            get
            {
                return _parseFiltrate;
            }
            set
            {
                _parseFiltrate = value;
            }
        }

        protected object _ConditionParams = null;
        /// <summary>
        /// 查询报表参数
        /// </summary>
        public object ConditionParams
        {
            get { return _ConditionParams; }
            set { _ConditionParams = value; }
        }
        protected abstract string MainTable { get;}
        protected abstract string MainField { get; }

        protected virtual String VisiableDataID
        {
            get { return ""; }
        }

        /// <summary>
        /// The entry point. It can be called repeatedly because the WHERE buffer and select cache
        /// are reset first, and the join text is rebuilt from FromSql. With no source columns the
        /// main query comes back empty, though ReportCountSql is still set.
        /// </summary>
        public virtual string GetReportSql()
        {
            _whereConditionClause = new StringBuilder();
            this.dicSelectDatas = null;
            CheckData();
            SetSqlSelect();
            SetSqlFiltrate();
            SetSqlAdvanced();
            SetSqlCondition();
            SetSqlOther();
            SetSqlSort();
            AddAll();
            if (_fromTable == null || _fromTable.Count == 0)
                _reportSql = "";
            return _reportSql;

        }

        /// <summary>
        /// Walks `_fromTable` once. For each column it first joins the column's source table to
        /// MainTable if needed. It then either joins the referenced lookup table and projects its
        /// display field, or projects the column directly. Only columns in `_selectTable` reach the
        /// select list; filter-only columns are only joined.
        /// </summary>
        protected virtual void SetSqlSelect()
        {
            StringBuilder sbSelec = new StringBuilder(this.SelectSql);
            StringBuilder sbFromTable = new StringBuilder(FromSql);
            if (_fromTable != null && _fromTable.Count > 0)//如果存在来自表
            {
                ITableInfo _tableInfo = RemotingHelper.CreateProxy<ITableInfo>();
                DataTable dt;
                bool isExist;//当前记录来自表存在
                bool isExistRef;
                string tempValue;
                DataRow[] rows;
                string mainField;
                string[] colFields;
                string matchFormat;
                DataRow[] refRows;
                string tempRefTalbeName;
                string tempRef = "";
                foreach (ProjectData selectField in _fromTable)//遍历行
                {
                    // 保存字段信息缓存
                    if (!curSelectedHt.ContainsKey(selectField.sourceTable))
                    {
                        dt = _tableInfo.GetHRMSFieldInfo(selectField.sourceTable);
                        curSelectedHt.Add(selectField.sourceTable, dt);
                    }
                    DataTable curDataTable = (DataTable)curSelectedHt[selectField.sourceTable];
                    // Columns with an empty display name are neither joined nor projected.
                    if (selectField.fieldName.Length == 0)
                        continue;
                    else//判断当前记录是否存在
                    {
                        isExist = true;
                        isExistRef = false;
                        tempValue = "";
                        // 获取字段的数据类型
                        if (selectField.fieldType == null)
                        {
                            selectField.fieldType = "";
                            rows = curDataTable.Select("sys_field_name_='" + selectField.field + "'");
                            if (rows.Length > 0 && rows[0]["DataType"] != DBNull.Value)
                                selectField.fieldType = rows[0]["DataType"].ToString();
                        }

                        // 第一步：尝试Join来源表
                        if (sbFromTable.ToString().IndexOf("[" + selectField.sourceTable.ToUpper() + "]") == -1)
                        {
                            mainField = string.Empty;
                            if (curDataTable == null)
                            {
                                isExist = false;
                            }
                            else
                            {
                                // MainField is a comma-separated list of candidate keys. The first
                                // one found exactly once as a uniqueidentifier column of the
                                // source table becomes the join key. For example, "EM_ID,FEmpID"
                                // with EM_ID present gives "ON [Main].[EM_ID]=[SRC].[EM_ID]".
                                colFields = MainField.Split(',');
                                matchFormat = " sys_field_name_ = '{0}' and DataType = 'uniqueidentifier' ";
                                foreach (string colField in colFields)
                                {
                                    if (curDataTable.Select(string.Format(matchFormat, colField)).Length == 1)
                                    {
                                        mainField = colField;
                                        break;
                                    }
                                }
                                if (mainField.Length == 0)
                                {
                                    // A table with no usable key is not joined, and its columns
                                    // are left out of the select list.
                                    isExist = false;//不能取出任一关联字段
                                }
                                else
                                {
                                    // 建立关联
                                    sbFromTable.Append(" LEFT JOIN [" + selectField.sourceTable.ToUpper() + "] ON [" + MainTable + "].[EM_ID]=[" + selectField.sourceTable.ToUpper() + "].[" + mainField + "] ");
                                }
                            }
                        }

                        // 第二步：判断是否外键关联其他表的字段
                        // 比如“上级”字段
                        // LeftJoin时，使用的实体表别名
                        tempRefTalbeName = ""; 
                        // 忽略虚拟字段
                        if (curDataTable != null && curDataTable.Select("(datatype='ntext' or datatype='text' or datatype='image')\r\n                                            and sys_field_name_ ='" + selectField.field + "'").Length <= 0)
                        {
                            // 根据ID查找映射该字段的实体表别名
                            refRows = curDataTable.Select(" (FRefTableName is not null and FRefTableName<>'') \r\n                                            and (FRefFieldName is not null and FRefFieldName<>'')                                            \r\n                                            and (FRefShowFieldName is not null and FRefShowFieldName<>'')\r\n                                            and sys_field_name_ ='" + selectField.field + "'");
                            // A reference is used only when exactly one metadata row names a ref
                            // table, key field and display field for this column.
                            if (refRows.Length == 1)
                            {
                                tempRef = selectField.sourceTable.ToUpper() + selectField.field.ToUpper() + refRows[0]["FRefTableName"].ToString();
                                // 存在别名时，添加别名映射
                                if (refRows[0]["FRefTableNameAS"] != DBNull.Value)
                                {
                                    if (!_refTableNameHt.Contains(tempRef))
                                    {
                                        // The alias is FRefTableNameAS, or else FRefTableName,
                                        // upper-cased with a running number added. For example,
                                        // with the counter at 0 "org_unit" becomes "ORG_UNIT0",
                                        // and the counter moves to 1 for the next new reference.
                                        tempRefTalbeName = refRows[0]["FRefTableNameAS"].ToString().ToUpper() + _curRefTableAsNO.ToString();
                                        _curRefTableAsNO += 1;
                                        _refTableNameHt.Add(tempRef, tempRefTalbeName);
                                    }
                                }
                                else
                                {
                                    if (!_refTableNameHt.Contains(tempRef))
                                    {
                                        tempRefTalbeName = refRows[0]["FRefTableName"].ToString().ToUpper() + _curRefTableAsNO.ToString();
                                        _curRefTableAsNO += 1;
                                        _refTableNameHt.Add(tempRef, tempRefTalbeName);
                                    }
                                }
                                tempRefTalbeName = _refTableNameHt[tempRef].ToString();
                                isExistRef = true;
                                // The display field of the referenced table takes the column's own
                                // "SRC#FIELD" alias, so the report shows the readable value under
                                // the name AppearData lists.
                                tempValue = "[" + tempRefTalbeName + "].[" + refRows[0]["FRefShowFieldName"].ToString() + "] as [" + (selectField.sourceTable + "#" + selectField.field).ToUpper() + "],";
                                if (isExist && sbSelec.ToString().IndexOf(tempValue) == -1 && ExistSelectData(selectField))
                                {
                                    // Also skipped when a column is already aliased with this
                                    // column's display name.
                                    if (sbSelec.ToString().IndexOf("as [" + selectField.fieldName + "],") == -1)//不存在指定列
                                        sbSelec.Append(tempValue);
                                }
                            }
                            //若是外键关联资料表,则需要关联资料表
                            if (isExistRef)
                            {
                                sbFromTable.Append(" Left JOIN [" + refRows[0]["FRefTableName"].ToString() + "] [" + tempRefTalbeName + "] ");
                                sbFromTable.Append("ON [" + tempRefTalbeName + "].");
                                sbFromTable.Append(refRows[0]["FRefFieldName"].ToString() + " = ");
                                sbFromTable.Append("[" + selectField.sourceTable.ToUpper() + "].[" + selectField.field + "]");

                                // HR_BASE_PUBLICCODE joins are narrowed by FCategorytypeID equal
                                // to FBusinessTypeID. For other ref tables, FBusinessTypeID is
                                // written after "[alias]." as a raw predicate.
                                if (refRows[0]["FBusinessTypeID"] != DBNull.Value)
                                    if (refRows[0]["FRefTableName"].ToString().ToUpper() == "HR_BASE_PUBLICCODE")
                                        sbFromTable.Append(" and [" + tempRefTalbeName + "]. FCategorytypeID='" + refRows[0]["FBusinessTypeID"].ToString() + "'");
                                    else
                                        sbFromTable.Append(" and [" + tempRefTalbeName + "]." + refRows[0]["FBusinessTypeID"].ToString());//参照表业务范围

                                // The raw key value is still projected, under a "Ref_" prefixed
                                // alias, next to the display value.
                                tempValue = "[" + selectField.sourceTable.ToUpper() + "].[" + selectField.field.ToUpper() + "] as [Ref_" + (selectField.sourceTable + "#" + selectField.field).ToUpper() + "],";

                                if (isExist && sbSelec.ToString().IndexOf(tempValue) == -1 && ExistSelectData(selectField))
                                {
                                    if (sbSelec.ToString().IndexOf("as [Ref_" + selectField.fieldName + "],") == -1)
                                        sbSelec.Append(tempValue);
                                }
                            }
                            else
                            {
                                // 非关联：添加选择字段
                                tempValue = "[" + selectField.sourceTable.ToUpper() + "].[" + selectField.field.ToUpper() + "] as [" + (selectField.sourceTable + "#" + selectField.field).ToUpper() + "],";
                                if (isExist && sbSelec.ToString().IndexOf(tempValue) == -1 && ExistSelectData(selectField))
                                {
                                    if (sbSelec.ToString().IndexOf("as [" + selectField.fieldName + "],") == -1)
                                        sbSelec.Append(tempValue);
                                }
                            }
                        }
                    }
                }
            }

            // Trims and drops a trailing comma. When no column was added, the text is only the
            // SELECT prefix.
            _selectSql = sbSelec.ToString();
            if (_selectSql.Trim().EndsWith(","))
            {
                _selectSql = _selectSql.Trim().Substring(0, _selectSql.Trim().Length - 1);
            }
            _joinTable = sbFromTable.ToString();
        }

        /// <summary>
        /// Uses the filter tab's prepared condition text as the first WHERE fragment.
        /// </summary>
        protected virtual void SetSqlFiltrate()
        {
            if (_parseFiltrate.filtrateTab != null)
                _filtrateSql = _parseFiltrate.filtrateTab.outStringValue;
            else
                _filtrateSql = "";
        }

        /// <summary>
        /// Writes "table.field direction" pairs joined by commas, e.g. "Hm_Employees.EM_Name
        /// desc,Org_Unit.Code asc". Table names are used unbracketed and unaliased here.
        /// </summary>
        protected virtual void SetSqlSort()
        {
            if (_parseFiltrate.sortTab != null)
            {
                StringBuilder sb = new StringBuilder();
                foreach (SortData sortData in _parseFiltrate.sortTab.sortDatas)
                {
                    sb.Append(sortData.sourceTable + "." + sortData.field + " " + sortData.sort + ",");
                }
                if (sb.ToString() != "")
                    sb = sb.Remove((sb.Length - 1), 1);
                _sortSql = sb.ToString();
            }
            else
            {
                _sortSql = "";
            }
        }

        /// <summary>
        /// Hook for subclasses to set `_advancedSql`; it runs after the filter fragment and before
        /// the condition fragment.
        /// </summary>
        protected virtual void SetSqlAdvanced()
        {
        }

        /// <summary>
        /// Hook for subclasses to set `_otherSql`, which AddAll appends without a prefix.
        /// </summary>
        protected virtual void SetSqlOther()
        {
        }
        /// <summary>
        /// 查询条件
        /// </summary>
        protected virtual void SetSqlCondition()
        {

        }
        /// <summary>
        /// 报表名称
        /// </summary>
        protected virtual string ReportName
        {
            get
            {
                return "";
            }
        }
        /// <summary>
        /// 获得报表字段
        /// </summary>
        protected virtual string FieldID
        {
            get { return ""; }
        }
        /// <summary>
        /// Maps one field-metadata row to an unchecked ProjectData. A null FWeiSu becomes 0, and
        /// FDataTypeFormat is converted only when present.
        /// </summary>
        protected ProjectData RowToProject(DataRow dr)
        {
            ProjectData tempProjectData = new ProjectData();
            tempProjectData.sourceTable = dr["sys_table_name"].ToString();
            tempProjectData.field = dr["sys_field_name_"].ToString();
            tempProjectData.fieldName = dr["Name"].ToString();
            tempProjectData.fieldType = dr["DataType"].ToString();
            // The unboxing cast expects the column to hold an int value.
            tempProjectData.FWeiSu = dr["FWeiSu"] == DBNull.Value ? 0 : (int)dr["FWeiSu"];
            tempProjectData.checkedSelect = false;
            if (dr["FDataTypeFormat"] != DBNull.Value)
            {
                tempProjectData.FDataTypeFormat = Kingdee.K3.HR.Common.Model.FieldInfo.GetFieldDataFormat(Convert.ToInt32(dr["FDataTypeFormat"]));
            }
            return tempProjectData;
        }
        /// <summary>
        /// 通过报表名获取字段
        /// </summary>
        protected virtual void AddProjectDataByReport()
        {
            if (ReportName == null || ReportName.Trim() == "")
                return;
            DataTable dt = _tableInfo.GetReportFieldInfo(ReportName);
            ProjectData tempProjectData;
            foreach (DataRow tempDataRow in dt.Rows)
            {
                if (tempDataRow["datatype"] != DBNull.Value && (tempDataRow["datatype"].ToString().ToUpper() == "NTEXT" || //不允许包含虚拟字段
                    tempDataRow["datatype"].ToString().ToUpper() == "TEXT" || tempDataRow["datatype"].ToString().ToUpper() == "IMAGE"))
                    continue;
                switch (tempDataRow["Status"].ToString().Trim())
                {
                    case "1"://必选
                        tempProjectData = RowToProject(tempDataRow);
                        if (!ExistProjectData(tempProjectData))
                        {
                            _selectTable.Add(tempProjectData);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Adds every field row returned for FieldID except text, ntext and image columns, skipping
        /// pairs already in the projection.
        /// </summary>
        protected virtual void AddProjectDataByIDs()
        {
            if (FieldID == null || FieldID.Trim() == "")
                return;
            DataTable dt = _tableInfo.GetFieldInfoByID(FieldID);
            ProjectData tempProjectData;
            foreach (DataRow tempDataRow in dt.Rows)
            {
                if (tempDataRow["datatype"] != DBNull.Value && (tempDataRow["datatype"].ToString().ToUpper() == "NTEXT" || //不允许包含虚拟字段
                    tempDataRow["datatype"].ToString().ToUpper() == "TEXT" || tempDataRow["datatype"].ToString().ToUpper() == "IMAGE"))
                    continue;
                tempProjectData = RowToProject(tempDataRow);
                if (!ExistProjectData(tempProjectData))
                {
                    _selectTable.Add(tempProjectData);
                }                
            }
        }

        /// <summary>
        /// Works as test-and-mark: a key not yet seen is recorded and the call returns false, and
        /// any later call with the same key returns true. Keys are trimmed but case-sensitive.
        /// </summary>
        private bool ExistProjectData(ProjectData projectData)
        {           
            if (dicProjectDatas == null)
            {
                dicProjectDatas = new Dictionary<String, String>();
                foreach (ProjectData tempProject in _selectTable)
                {
                    dicProjectDatas.Add(tempProject.sourceTable.Trim() + "," + tempProject.field.Trim(), "");
                }
            }
            Boolean existProjectDatas = true;
            String tempIdStr = projectData.sourceTable.Trim() + "," + projectData.field.Trim();
            if (!dicProjectDatas.ContainsKey(tempIdStr))
            {
                existProjectDatas = false;
                dicProjectDatas.Add(tempIdStr, "");
            }
            return existProjectDatas;
        }

        /// <summary>
        /// A read-only membership test on the projection, ignoring case and surrounding spaces,
        /// built from `_selectTable` as it stands at the first call after a reset.
        /// </summary>
        private bool ExistSelectData(ProjectData projectData)
        {
            if (dicSelectDatas == null)
            {
                dicSelectDatas = new Dictionary<String, String>();
                foreach (ProjectData tempProject in _selectTable)
                {
                    dicSelectDatas.Add((tempProject.sourceTable.Trim() + "#" + tempProject.field.Trim()).ToUpper(), "");
                }
            }

            return dicSelectDatas.ContainsKey((projectData.sourceTable.Trim() + "#" + projectData.field.Trim()).ToUpper());
        }

        /// <summary>
        /// With an empty PermissionUnitCode it restricts rows to an empty Org_Unit.Code or the
        /// current user's own EM_ID. Otherwise the code string is formatted with " Org_Unit.Code "
        /// in place of {0}. Either way the query must expose Org_Unit and, in the first case,
        /// Hm_Employees.
        /// </summary>
        protected virtual string RightSql
        {
            get
            {
                string unitCode = ClientInfo.HRUser.PermissionUnitCode;
                if (unitCode == "")
                {
                    unitCode = " and (Org_Unit.Code ='' or Hm_Employees.EM_ID ='" + ClientInfo.HRUser.EM_ID + "') ";
                }
                else
                {
                    unitCode = string.Format(unitCode, " Org_Unit.Code ");
                }
                return unitCode;
            }
        }

        /// <summary>
        /// DISTINCT removes duplicate rows that the one-to-many LEFT JOINs can produce.
        /// </summary>
        protected virtual string SelectSql
        {
            get
            {
                return " Select distinct ";
            }
        }

        /// <summary>
        /// Prefix for ReportCountSql, which reuses the same joins and WHERE clause but not the
        /// column list.
        /// </summary>
        protected virtual string SelectCountSql
        {
            get
            {
                return " Select count(1) ";
            }
        }
    }
}
