/*
 * Holds the metadata of one HR table as plain fields behind properties, plus a Hashtable for its
 * field list. An empty instance sets TableMetaType to BuildIn and creates an empty field list. The
 * DataRow constructor does the same and then fills only seven values from the row: id, isview,
 * name, tabletype, viewstatus, sys_table_name and primaryKeyID. Every other field keeps its
 * default until a caller sets it. The class is marked Serializable, so anything stored in the
 * field list must also be serializable for the object to serialize.
 */
using System;
using System.Data;
using System.Collections;

namespace Kingdee.ERP.HRMS.Common
{
    [Serializable]
    public class HrTableMetaData
    {
        #region - Fields -

        /// <summary>
        /// A public field rather than a property. Both constructors set it to BuildIn, and CopyRow
        /// never changes it.
        /// </summary>
        public TableMetaDataType TableMetaType;
        /// <summary>
        /// Starts empty in the constructor. Keys and values are untyped, so callers decide what
        /// goes in.
        /// </summary>
        private Hashtable _fieldList;
        private Guid iD;
        private string name;
        private string sys_table_name;
        private string description;
        private bool built_in;
        private string category;
        private Guid primaryKeyID;
        private Guid foreignKeyID;
        private Guid defaultSingletonValueFieldID;
        private bool isView;
        private int fSequence;
        private bool isAllowAddNew;
        private bool isAllowEditField;
        private bool isEditOption;
        private int viewStatus;
        private int tableType;
        private bool isLocked;
        private string name_Cht;
        private string name_En;
        private bool fIsSameStruct;
        private bool fIsFormulaUpdate;
        private Guid fOperator;
        private string fOperatorIP;
        private DateTime fOperateTime;
        private string fOperatorHost;
        #endregion - Fields -

        #region - Construction -
        public HrTableMetaData()
        {
            TableMetaType = TableMetaDataType.BuildIn;
            _fieldList = new Hashtable();
        }
        /// <summary>
        /// Chains to the parameterless constructor first, so TableMetaType and the Hashtable exist
        /// before the row is copied.
        /// </summary>
        public HrTableMetaData(DataRow dr)
            : this()
        {
            CopyRow(dr);

        }

        /// <summary>
        /// Columns are read by name, so a row that lacks any of them throws from the DataRow
        /// indexer. DBNull in name or sys_table_name becomes an empty string rather than null.
        /// </summary>
        private void CopyRow(DataRow dr)
        {
            // new Guid(string) accepts only the standard Guid text forms; anything else, including
            // DBNull, throws FormatException.
            iD = new Guid(dr["id"].ToString());
            // bool.Parse accepts only "True" or "False" (case-insensitive), so a column holding
            // 0/1 numbers makes this throw.
            isView = bool.Parse(dr["isview"].ToString());
            name = dr["name"].ToString();
            // Any text that is not an integer, including a null column, throws here and below for
            // viewstatus.
            tableType = int.Parse(dr["tabletype"].ToString());
            viewStatus = int.Parse(dr["viewstatus"].ToString());
            sys_table_name = dr["sys_table_name"].ToString();
            // The only column with a null check: DBNull maps to Guid.Empty, so callers test for a
            // missing key by comparing with Guid.Empty.
            primaryKeyID = dr["primaryKeyID"] == System.DBNull.Value ? Guid.Empty : new Guid(dr["primaryKeyID"].ToString());
        }
        #endregion - Construction -

        #region - Properties -
        /// <summary>
        /// The setter stores the caller's Hashtable reference, not a copy, so later changes made by
        /// the caller are visible here. Assigning null leaves this property returning null.
        /// </summary>
        public Hashtable HtFieldList
        {
            get { return _fieldList; }
            set { _fieldList = value; }
        }

        /// <summary>
        /// Like most setters here, it assigns only when the value differs. Nothing else runs on
        /// set, so the result is the same as a plain assignment and no change is reported.
        /// </summary>
        public Guid ID
        {
            get { return iD; }
            set
            {
                if (iD != value)
                {
                    iD = value;
                }
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                if (name != value)
                {
                    name = value;
                }
            }
        }

        /// <summary>
        /// Filled from the sys_table_name column, separately from Name, which comes from the name
        /// column.
        /// </summary>
        public string Sys_table_name
        {
            get { return sys_table_name; }
            set
            {
                if (sys_table_name != value)
                {
                    sys_table_name = value;
                }
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                if (description != value)
                {
                    description = value;
                }
            }
        }

        public bool Built_in
        {
            get { return built_in; }
            set
            {
                if (built_in != value)
                {
                    built_in = value;
                }
            }
        }

        public string Category
        {
            get { return category; }
            set
            {
                if (category != value)
                {
                    category = value;
                }
            }
        }

        public Guid PrimaryKeyID
        {
            get { return primaryKeyID; }
            set
            {
                if (primaryKeyID != value)
                {
                    primaryKeyID = value;
                }
            }
        }

        public Guid ForeignKeyID
        {
            get { return foreignKeyID; }
            set
            {
                if (foreignKeyID != value)
                {
                    foreignKeyID = value;
                }
            }
        }

        /// <summary>
        /// Unlike the other setters, this one assigns without comparing. CopyRow never fills it, so
        /// it stays Guid.Empty until set.
        /// </summary>
        public Guid DefaultSingletonValueFieldID
        {
            get { return defaultSingletonValueFieldID; }
            set { defaultSingletonValueFieldID = value; }
        }

        public bool IsView
        {
            get { return isView; }
            set
            {
                if (isView != value)
                {
                    isView = value;
                }
            }
        }

        public int FSequence
        {
            get { return fSequence; }
            set
            {
                if (fSequence != value)
                {
                    fSequence = value;
                }
            }
        }

        public bool IsAllowAddNew
        {
            get { return isAllowAddNew; }
            set
            {
                if (isAllowAddNew != value)
                {
                    isAllowAddNew = value;
                }
            }
        }

        public bool IsAllowEditField
        {
            get { return isAllowEditField; }
            set
            {
                if (isAllowEditField != value)
                {
                    isAllowEditField = value;
                }
            }
        }

        public bool IsEditOption
        {
            get { return isEditOption; }
            set
            {
                if (isEditOption != value)
                {
                    isEditOption = value;
                }
            }
        }

        /// <summary>
        /// Raw integer from the viewstatus column; no range is checked here or in TableType.
        /// </summary>
        public int ViewStatus
        {
            get { return viewStatus; }
            set
            {
                if (viewStatus != value)
                {
                    viewStatus = value;
                }
            }
        }

        public int TableType
        {
            get { return tableType; }
            set
            {
                if (tableType != value)
                {
                    tableType = value;
                }
            }
        }

        public bool IsLocked
        {
            get { return isLocked; }
            set
            {
                if (isLocked != value)
                {
                    isLocked = value;
                }
            }
        }

        public string Name_Cht
        {
            get { return name_Cht; }
            set
            {
                if (name_Cht != value)
                {
                    name_Cht = value;
                }
            }
        }

        public string Name_En
        {
            get { return name_En; }
            set
            {
                if (name_En != value)
                {
                    name_En = value;
                }
            }
        }

        public bool FIsSameStruct
        {
            get { return fIsSameStruct; }
            set
            {
                if (fIsSameStruct != value)
                {
                    fIsSameStruct = value;
                }
            }
        }

        public bool FIsFormulaUpdate
        {
            get { return fIsFormulaUpdate; }
            set
            {
                if (fIsFormulaUpdate != value)
                {
                    fIsFormulaUpdate = value;
                }
            }
        }

        /// <summary>
        /// CopyRow fills none of the FOperator fields. FOperator stays Guid.Empty and FOperateTime
        /// stays DateTime.MinValue until assigned.
        /// </summary>
        public Guid FOperator
        {
            get { return fOperator; }
            set
            {
                if (fOperator != value)
                {
                    fOperator = value;
                }
            }
        }

        public string FOperatorIP
        {
            get { return fOperatorIP; }
            set
            {
                if (fOperatorIP != value)
                {
                    fOperatorIP = value;
                }
            }
        }

        public DateTime FOperateTime
        {
            get { return fOperateTime; }
            set
            {
                if (fOperateTime != value)
                {
                    fOperateTime = value;
                }
            }
        }

        public string FOperatorHost
        {
            get { return fOperatorHost; }
            set
            {
                if (fOperatorHost != value)
                {
                    fOperatorHost = value;
                }
            }
        }
        #endregion - Properties -
    }
}
