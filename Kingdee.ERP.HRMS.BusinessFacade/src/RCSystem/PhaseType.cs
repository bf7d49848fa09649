/*
 * Read-only wrapper over one phase type row: the instance keeps the DataRow, and each property
 * converts its column on every read. GetPhaseType loads one row by integer ID and returns null
 * when none matches. GetPhaseTypeList loads all rows sorted by index_ and wraps each one.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.Configuration;
using Kingdee.ERP.HRMS.BusinessRules.Interface;
using Kingdee.ERP.HRMS.SystemFrameworks.RuleGroupHandle;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
    public class PhaseType
    {
        #region - Fields -

        protected DataRow _rowCache;

        #endregion


        #region - Constructors -

        /// <summary>

        /// 内部构造函数

        /// </summary>

        /// <param name="dataRow">DataRow</param>

        internal PhaseType(DataRow dataRow)
        {
            // Rejecting null lets every property getter assume a row. The constructor is internal,
            // so outside callers get instances only through the static methods.
            if (dataRow == null)
            {
                throw new ArgumentNullException();
            }

            this._rowCache = dataRow;
        }

        #endregion


        #region - Properties -

        /// <summary>
        /// 主键
        /// </summary>
        public int Id
        {
            get
            {
                return DbUtils.GetInt32Value(this._rowCache["ID"]);
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get
            {
                return DbUtils.GetStringValue(this._rowCache["Name"]);
            }
        }

        /// <summary>
        /// 序号
        /// </summary>
        public int Index
        {
            get
            {
                return DbUtils.GetInt32Value(this._rowCache["Index_"]);
            }
        }


        #endregion


        #region - Methods -

        /// <summary>
        /// 依ID取得阶段类型.
        /// </summary>
        public static PhaseType GetPhaseType(int id)
        {
            DataTable dataTable = GetPhaseTypeDB(id);
            if (dataTable.Rows.Count > 0)
                return new PhaseType(dataTable.Rows[0]);
            else
                return null;
        }

        /// <summary>
        /// 依ID取得阶段类型
        /// </summary>
        private static DataTable GetPhaseTypeDB(int id)
        {
            // The int ID is appended to the SQL text, so the query receives a whole number; Select
            // * brings back the ID, Name and Index_ columns the properties read.
            string strSql = @"Select * From REC_TRM_PhaseType 
							Where ID=" + id;

            DataTable dtable;
            DbUtils.RunSelectCommand(strSql, out dtable);
            return dtable;
        }


        /// <summary>
        /// 取得所有的阶段类型
        /// </summary>
        public static System.Collections.ArrayList GetPhaseTypeList()
        {
            string strSql;
            DataTable dtable;
            System.Collections.ArrayList phaseTypeList = new System.Collections.ArrayList();

            // Sorting by index_ makes the list order follow the same column the Index property
            // reads.
            strSql = "Select * From REC_TRM_PhaseType Order By index_";
            DbUtils.RunSelectCommand(strSql, out dtable);

            foreach (DataRow drow in dtable.Rows)
            {
                phaseTypeList.Add(new PhaseType(drow));
            }

            return phaseTypeList;
        }

        #endregion
    }
}
