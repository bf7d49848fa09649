/*
 * Models a tab that holds a list of field descriptions. ProjectTab owns a ProjectDatas collection,
 * and each ProjectData describes one field: its source table, field, display name, type, format,
 * width, flags and control settings. ProjectDatas finds, removes and exports these items. Its
 * string lookups compare values after ToUpper, so matching ignores case, and they return the first
 * match in list order. ConverToDT flattens the collection into a DataTable with one row per item.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Kingdee.K3.HR.ClientCommon.ReportCase
{
    /// <summary>
    /// TabReadOnly is inherited from ConditionOfSelectTab.
    /// </summary>
    public class ProjectTab : ConditionOfSelectTab
    {

        #region property

        /// <summary>
        /// Created in the constructor, so it is not null unless a caller assigns null through
        /// projectDatas.
        /// </summary>
        ProjectDatas _projectDatas;
        public ProjectDatas projectDatas
        {
            get { return _projectDatas; }
            set { _projectDatas = value; }
        }

        
        bool isSelectAll;
        public bool IsSelectAll
        {
            get { return isSelectAll; }
            set { isSelectAll = value; }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// base() runs first. The tab then starts with an empty field list, IsSelectAll false and
        /// TabReadOnly false.
        /// </summary>
        public ProjectTab():base()
        {
            this._projectDatas = new ProjectDatas();
            this.isSelectAll = false;
            this.TabReadOnly = false;
        }
        #endregion

    }

    /// <summary>
    /// 负责该数据的类
    /// </summary>
    public class ProjectData
    {
        #region property

        /// <summary>
        /// schemaID, FieldID and TableID are carried on the item, but ConverToDT does not export
        /// them.
        /// </summary>
        private int _schemaID;
        public int schemaID
        {
            set { this._schemaID = value; }
            get { return this._schemaID; }
        }

        string _sourceTable;
        public string sourceTable
        {
            get { return _sourceTable; }
            set { _sourceTable = value; }
        }

        string _field;
        public string field
        {
            get { return _field; }
            set { _field = value; }
        }

        string _fieldName;
        public string fieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; }
        }

        /// <summary>
        /// Exported to the one column that disallows DBNull. As an int it defaults to 0, so the
        /// export always has a value for it.
        /// </summary>
        int _fWeiSu;
        public int FWeiSu
        {
            get { return _fWeiSu; }
            set { _fWeiSu = value; }
        }

        bool _checkedSelect;
        public bool checkedSelect
        {
            get { return _checkedSelect; }
            set { _checkedSelect = value; }
        }


        string _fieldType;
        public string fieldType
        {
            get { return _fieldType; }
            set { _fieldType = value; }
        }

        string fDataTypeFormat;
        public string FDataTypeFormat
        {
            get { return this.fDataTypeFormat; }
            set { this.fDataTypeFormat = value; }
        }

        bool _IsForce;
        public bool IsForce
        {
            get { return this._IsForce; }
            set
            {
                // The equality check only skips a redundant assignment, and nothing else runs on
                // change, so the setter behaves like a plain one. The same holds for IsEdit,
                // Width, ControlType and ControlDataSource.
                if (this._IsForce == value)
                {
                    return;
                }
                this._IsForce = value;
            }
        }
        /// <summary>
        /// IsEdit starts true, while IsForce and checkedSelect start false.
        /// </summary>
        bool _IsEdit = true;
        public bool IsEdit
        {
            get { return this._IsEdit; }
            set
            {
                if (this._IsEdit == value)
                {
                    return;
                }
                this._IsEdit = value;
            }
        }

        int _Width;
        public int Width
        {
            get { return this._Width; }
            set
            {
                if (this._Width == value)
                {
                    return;
                }
                this._Width = value;
            }
        }

        /// <summary>
        /// 控件类型
        /// </summary>
        string _ControlType = string.Empty;
        /// <summary>
        /// ControlType, ControlDataSource, FieldID and TableID start as empty strings. By contrast,
        /// sourceTable, field, fieldName, fieldType and FDataTypeFormat start as null.
        /// </summary>
        public string ControlType
        {
            get { return this._ControlType; }
            set
            {
                if (this._ControlType == value)
                {
                    return;
                }
                this._ControlType = value;
            }
        }

        /// <summary>
        /// 控件数据数据源
        /// </summary>
        string _ControlDataSource = string.Empty;
        public string ControlDataSource
        {
            get { return this._ControlDataSource; }
            set
            {
                if (this._ControlDataSource == value)
                {
                    return;
                }
                this._ControlDataSource = value;
            }
        }

        /// <summary>
        /// 源字段ID
        /// </summary>
        string _FieldID = string.Empty;
        public string FieldID
        {
            get { return this._FieldID; }
            set
            {
                this._FieldID = value;
            }
        }

        /// <summary>
        /// 表ID
        /// </summary>
        string _TableID = string.Empty;
        public string TableID
        {
            get { return this._TableID; }
            set
            {
                this._TableID = value;
            }
        }


        
        #endregion
        public ProjectData()
        {

        }
    }

    /// <summary>
    /// 负责数据集合的类
    /// </summary>
    public class ProjectDatas : System.Collections.CollectionBase
    {
        #region 构造函数
        public ProjectDatas()
        {

        }
        #endregion

        #region property
        /// <summary>
        /// The getter casts the stored item back to ProjectData. The setter replaces the item at an
        /// existing index.
        /// </summary>
        public ProjectData this[int index]
        {
            get { return ((ProjectData)List[index]); }
            set { List[index] = value; }
        }

        #endregion

        /// <summary>
        /// Builds a new table with twelve columns in a fixed order and adds one row per item, in
        /// list order. The column order differs from the order in which the row values are
        /// assigned, so readers should look columns up by name. Every column except FWeiSu allows
        /// DBNull.
        /// </summary>
        public DataTable ConverToDT()
        {
            DataTable dt = new DataTable();
            DataColumn dc;

            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.String");
            dc.AllowDBNull = true;
            dc.ColumnName = "SourceTable";
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.String");
            dc.AllowDBNull = true;
            dc.ColumnName = "Field";
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.String");
            dc.AllowDBNull = true;
            dc.ColumnName = "FieldName";
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.String");
            dc.AllowDBNull = true;
            dc.ColumnName = "FDataTypeFormat";
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.Boolean");
            dc.AllowDBNull = true;
            dc.ColumnName = "Checked";
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.String");
            dc.AllowDBNull = true;
            dc.ColumnName = "FieldType";
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.Boolean");
            dc.AllowDBNull = true;
            dc.ColumnName = "IsForce";
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.Boolean");
            dc.AllowDBNull = true;
            dc.ColumnName = "IsEdit";
            dt.Columns.Add(dc);

            // 宽度
            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.Int32");
            dc.AllowDBNull = true;
            dc.ColumnName = "Width";
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.String");
            dc.AllowDBNull = true;
            dc.ColumnName = "ControlType";
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.String");
            dc.AllowDBNull = true;
            dc.ColumnName = "ControlDataSource";
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.Int32");
            dc.AllowDBNull = false;
            dc.ColumnName = "FWeiSu";
            dt.Columns.Add(dc);

            // Each item's checkedSelect is exported under the column name Checked.
            foreach (object obj in this.List)
            {
                DataRow dr = dt.NewRow();

                ProjectData projectDate = ((ProjectData)obj);
                dr["SourceTable"] = projectDate.sourceTable;
                dr["Field"] = projectDate.field;
                dr["FieldName"] = projectDate.fieldName;
                dr["Checked"] = projectDate.checkedSelect;
                dr["FieldType"] = projectDate.fieldType;
                dr["FDataTypeFormat"] = projectDate.FDataTypeFormat;
                dr["IsForce"] = projectDate.IsForce;
                dr["IsEdit"] = projectDate.IsEdit;
                dr["Width"] = projectDate.Width;
                dr["ControlType"] = projectDate.ControlType;
                dr["ControlDataSource"] = projectDate.ControlDataSource;
                dr["FWeiSu"] = projectDate.FWeiSu;

                dt.Rows.Add(dr);
            }
            return dt;
        }

        /// <summary>
        /// 添加
        /// </summary>
        public int Add(ProjectData projectData)
        {
            // Returns the index of the new item. Duplicates are not rejected; ContainsEx can test
            // for one before adding.
            return this.List.Add(projectData);
        }

        /// <summary>
        /// Matches by reference, not by the item's field values.
        /// </summary>
        public bool Contains(ProjectData projectData)
        {
            return this.List.Contains(projectData);
        }

        /// <summary>
        /// Matches fieldName ignoring case, so "Name" finds an item whose fieldName is "NAME".
        /// Every stored item needs a non-null fieldName, and strFieldName must not be null, or
        /// ToUpper throws.
        /// </summary>
        public bool Contains(string strFieldName)
        {
            foreach (object obj in this.List)
            {
                ProjectData projectData = (ProjectData)obj;
                if (projectData.fieldName.ToUpper() == strFieldName.ToUpper())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Matches on source table and field together, ignoring case. Both stored properties and
        /// both arguments must be non-null.
        /// </summary>
        public bool ContainsEx(string SourceTable,string field)
        {
            foreach (object obj in this.List)
            {
                ProjectData projectData = (ProjectData)obj;
                if ((projectData.sourceTable.ToUpper() == SourceTable.ToUpper()) && (projectData.field.ToUpper() == field.ToUpper()))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Matches on field alone, so the same field from two different source tables counts as
        /// present.
        /// </summary>
        public bool ContainsEx(string field)
        {
            foreach (object obj in this.List)
            {
                ProjectData projectData = (ProjectData)obj;
                if ( projectData.field.ToUpper() == field.ToUpper())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Compares the combined key sourceTable#field in upper case, so "t_emp" and "FName" give
        /// "T_EMP#FNAME". Null parts concatenate as empty strings, so unlike the overloads above,
        /// this one does not throw on null properties.
        /// </summary>
        public bool ContainsEx(ProjectData projectData)
        {
            foreach (object obj in this.List)
            {
                ProjectData projectDataOld = (ProjectData)obj;
                if ( (projectData.sourceTable + "#" + projectData.field).ToUpper() == (projectDataOld.sourceTable + "#" + projectDataOld.field ).ToUpper())
                {
                    return true;
                }
            }

            return false;
        }



        /// <summary>
        /// Matches by reference and returns -1 when the item is absent.
        /// </summary>
        public int IndexOf(ProjectData projectData)
        {
            return this.List.IndexOf(projectData);
        }

        /// <summary>
        /// Returns the index of the first item whose fieldName matches ignoring case, or -1 when
        /// none does.
        /// </summary>
        public int IndexOf(string strFieldName)
        {
            for (int i = 0; i < this.List.Count; i++)
            {
                ProjectData projectData = (ProjectData)List[i];
                if (projectData.fieldName.ToUpper() == strFieldName.ToUpper())
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Works like the lookup above, but matches on field instead of fieldName.
        /// </summary>
        public int IndexOfEx(string field)
        {
            for (int i = 0; i < this.List.Count; i++)
            {
                ProjectData projectData = (ProjectData)List[i];
                if ( projectData.field.ToUpper() == field.ToUpper())
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the first item whose fieldName matches, or null when none does, so callers must
        /// check the result before using it.
        /// </summary>
        public ProjectData GetProjectData(string strFieldName)
        {
            for (int i = 0; i < this.List.Count; i++)
            {
                ProjectData projectData = (ProjectData)List[i];
                if (projectData.fieldName.ToUpper() == strFieldName.ToUpper())
                {
                    return projectData;
                }
            }
            return null;
        }

        /// <summary>
        /// Works like GetProjectData, but matches on field. The first match wins when several
        /// tables share a field.
        /// </summary>
        public ProjectData GetProjectDataEx(string field)
        {
            for (int i = 0; i < this.List.Count; i++)
            {
                ProjectData projectData = (ProjectData)List[i];
                if (projectData.field.ToUpper() == field.ToUpper())
                {
                    return projectData;
                }
            }
            return null;
        }

        /// <summary>
        /// Later items shift up by one, so indexes obtained earlier through IndexOf become stale.
        /// </summary>
        public void Insert(int index, ProjectData projectData)
        {
            this.List.Insert(index, projectData);
        }

        public void Remove(ProjectData projectData)
        {
            this.List.Remove(projectData);
        }

        /// <summary>
        /// Removes only the first item whose fieldName matches ignoring case, then stops. With no
        /// match, the list is left unchanged.
        /// </summary>
        public void Remove(string strFieldName)
        {
            for (int i = 0; i < this.List.Count; i++)
            {
                ProjectData projectData = (ProjectData)List[i];
                if (projectData.fieldName.ToUpper() == strFieldName.ToUpper())
                {
                    Remove(projectData);
                    return;
                }
            }
        }
    }
}
