/*
 * Lightweight report-category object built from a PUB_SchemeCategory row, with static helpers that
 * list categories by type and check whether a named report may be assigned. GetSchemaListByUser
 * finds a user's analysis schemes by the report's name.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.DataAccess.ReportSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
	/// <summary>
	/// 报表Schema
	/// </summary>
	public class Report
	{

		#region Constructor

		

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="row"></param>
        public Report(DataRow row)
        {
            // ToString turns a DBNull name or code into an empty string. ID is not read from the
            // row and stays Guid.Empty unless it is set later.
            _name = row["Name"].ToString();
            _code = row["Code"].ToString();
            _parentID = DbUtils.GetGuidValue( row["ParentID"] );
        }

		#endregion

        #region Properties

        private Guid _id;
        private string _name;
        private string _code;
        private Guid _parentID;

        /// <summary>
        /// 报表名称
        /// </summary>
        public String Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// 报表代码
        /// </summary>
        public String Code
        {
            get
            {
                return _code;
            }
            set
            {
                _code = value;
            }
        }

        /// <summary>
        /// 父类ID
        /// </summary>
        public Guid ParentID
        {
            get
            {
                return _parentID;
            }
            set
            {
                _parentID = value;
            }
        }

        /// <summary>
        /// ID
        /// </summary>
        public Guid ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }


        #endregion
        #region method

        /// <summary>
        /// 返回ReportRefData对象
        /// </summary>
        /// <returns></returns>
        public ReportRefData GetReportRefData()
        {
            return new ReportRefData(Name);
        }

        public static ArrayList GetReportList()
        {
            DataTable Dt;
            // Type 0 categories, one Report per row, in Code order.
            string sql = "SELECT * FROM PUB_SchemeCategory where type = 0  Order by Code";
            DbUtils.RunSelectCommand(sql, out Dt);
            ArrayList alCategory = new ArrayList();
            for (int i = 0; i < Dt.Rows.Count; i++)
            {
                alCategory.Add(new Report(Dt.Rows[i]));

            }
            return alCategory;
        }

        /// <summary>
        /// 获取用户收藏的报表
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public static ArrayList GetFavoriteReportList(Guid userid)
        {
            DataTable Dt;
            // Categories of type 1 or 2, one Report per row, in Code order.
            string sql = "SELECT * FROM PUB_SchemeCategory where type =1 or type = 2 Order by Code";
            DbUtils.RunSelectCommand(sql, out Dt );
            ArrayList alCategory = new ArrayList();
            for (int i = 0; i < Dt.Rows.Count; i++)
            {
                alCategory.Add(new Report(Dt.Rows[i]));

            }
            return alCategory;
        }

        /// <summary>
        /// 指定报表是否允许分配
        /// </summary>
        /// <param name="reportname"></param>
        /// <returns></returns>
         public static bool IsAllowAssign(string reportname)
        {
            DataTable dt;
            string sql = "SELECT AllowAssign FROM PUB_Report WHERE AllowAssign = 1 AND Name = ?";
            // The report name is bound as a varchar parameter of at most 50 characters; any
            // matching row with AllowAssign = 1 makes the result true.
            DbUtils.RunSelectCommand(sql, out dt, new IDbDataParameter[] { DbUtils.MakeVarCharInParam("@Name", reportname , 50) });
            if (dt.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 取得当前用户的所有的分析方案
        /// </summary>
        /// <param name="creatorId"></param>
        /// <returns></returns>
        public ArrayList GetSchemaListByUser(Guid creatorId)
        {
            // FilterSchema receives the report name, not the ID, to identify the report together
            // with the creator.
            return FilterSchema.ListByUser(creatorId, _name);
        }

		#endregion
	}
}
