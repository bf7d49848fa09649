/*
 * Collects the metadata for a named report: the fields it uses, with their table details, and the
 * distinct tables involved. The constructor runs both queries once, and the results are exposed
 * read-only. When BaseInfo.IsNeedCheckEmployeeDataRight is set, tables that the current web user's
 * employee has no TableRight for are dropped from the table list. CurrentEmployee maps the
 * logged-in account to an employee record.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReportSystem
{
	/// <summary>
	/// ReportRefData·â×°ÁË×Ô¶¨Òå±¨±íµÄÊý¾Ý
	/// </summary>
	public class ReportRefData
	{
		/// <summary>
		/// One row per report field, joined with its field and table metadata; it is never filtered
		/// by rights.
		/// </summary>
		private DataTable _fieldList;
		private DataTable _multiTableInfo;

		/// <summary>
		/// ÍÆ¼ö¸ù¾ÝµÇÂ¼ÓÃ»§ºÍ½éÖÊÀ´½øÐÐ³õÊ¼»¯£¬ÕâÑù¿ÉÒÔ¸ù¾ÝÓÃ»§ÊÇ·ñ¾ßÓÐÏàÓ¦±í¸ñ¶ÁÈ¡È¨ÏÞ½øÐÐ¹ýÂË
		/// </summary>
		public ReportRefData(string reportName)
		{
			// Both tables are fixed from here on; later changes to the report's members are not
			// seen by this instance.
			_fieldList = GetFieldList(reportName);
			if (BaseSystem.BaseInfo.IsNeedCheckEmployeeDataRight) 
			{  
				_multiTableInfo = GetMultiTableInfoByEmployeeRight(reportName);
			}
			else
			{
				_multiTableInfo = GetMultiTableInfo(reportName);
			}
		}


		/// <summary>
		/// µ¥±í²éÑ¯Êý¾Ý
		/// </summary>
		public DataTable FieldList
		{
			get {return _fieldList;}
		}

		/// <summary>
		/// ¶à±í²éÑ¯Êý¾Ý
		/// </summary>
		
		public DataTable MultiTableInfo
		{
			get {return _multiTableInfo;}
		}

		/// <summary>
		/// »ñÈ¡µ¥±í²éÑ¯Êý¾Ý
		/// </summary>
		private DataTable GetFieldList(string reportName)
		{
            // Inner joins leave out any report member whose field or table row is missing.
            const string sql = @"
						SELECT A.ReportName, B.ID AS FieldID, B.Name AS FieldName, B.Name_En AS FieldEnName, B.Name_CHT AS FieldChtName,
							B.sys_field_name_ AS FieldSysName, B.DataType AS FieldDataType, B.RefFieldID, B.RefShowFieldID, 
							B.Status, B.TableID, C.Name AS TableName, C.Name_En AS TableEnName, C.Name_CHT AS TableChtName,
							C.sys_table_name AS TableSysName, C.Category, C.IsView
						FROM PUB_ReportFieldMembers A
							JOIN HRMS_Fields B ON A.FieldID = B.ID
							JOIN HRMS_Tables C ON C.ID = B.TableID
						WHERE A.ReportName = ?
					";
            string strSql = sql;
			DataTable dt;
			DbUtils.RunSelectCommand(strSql, out dt, DbUtils.MakeNVarCharInParam("@ReportName", reportName, 50));
			return dt;
		}

		/// <summary>
		/// Runs a query on every get, keyed by HttpContext.Current.User.Identity.Name, so it needs
		/// an active HTTP request.
		/// </summary>
		public static Employee CurrentEmployee 
		{ 
			get
			{
				string username = System.Web.HttpContext.Current.User.Identity.Name;
                const string sql = @"SELECT B.*,A.ID AS Userid
									FROM HRMS_Users A
									Inner Join HM_Employees B On A.FEmpID = B.EM_ID
									Where A.Account = ?";
                DataTable dt;
                string strSql = sql;
                DbUtils.RunSelectCommand(strSql, out dt, DbUtils.MakeNVarCharInParam("Account", username, 50));
				
				// When no account matches, an Employee built from Guid.Empty is returned instead
				// of null.
				if (dt.Rows.Count > 0)
					return new Employee(dt.Rows[0]);
				else
					return new Employee(Guid.Empty);
			}
		}

		/// <summary>
		/// »ñÈ¡¶à±í²éÑ¯Êý¾Ý
		/// </summary>
		private DataTable GetMultiTableInfoByEmployeeRight(string reportName)
		{
			DataTable dt = GetMultiTableInfo(reportName);

			foreach (DataRow dr in dt.Rows)
			{
				// A TableRight is built for each row, and each build reads CurrentEmployee again,
				// which runs the account query again.
				TableRight tableRight = new TableRight(CurrentEmployee.ID);
				//check the table right
				if (!tableRight.HasRight(new Guid(dr["TableID"].ToString())))
				{
					dr.Delete();
				}
			}
			// Commits the deletions marked in the loop, so those rows no longer appear in the
			// returned table.
			dt.AcceptChanges();

			return dt;
		}

		/// <summary>
		/// »ñÈ¡¶à±í²éÑ¯Êý¾Ý
		/// </summary>

		private DataTable GetMultiTableInfo(string reportName)
		{
            // DISTINCT collapses the many fields of one table into a single row; only tables with
            // TableType '2' outside the listed categories qualify, ordered by category ShowOrder
            // and then table FSequence.
            const string sql = @"
						SELECT DISTINCT A.ReportName, C.ID AS TableID, C.Name AS TableName, C.Name_En AS TableEnName, 
							C.Name_CHT AS TableChtName, E.ShowOrder, C.FSequence
						FROM PUB_ReportFieldMembers A
								JOIN HRMS_Fields B ON A.FieldID = B.ID
								JOIN HRMS_Tables C ON C.ID = B.TableID
								JOIN HRMS_TableCategoryMembers D ON C.ID = D.TableID
								JOIN HRMS_TableCategories E ON D.CategoryID = E.ID
						WHERE C.TableType = '2' AND A.ReportName = ? AND E.ID NOT IN 
							('3D8926E5-AF3E-4F51-82F8-8665FAA2488D', 'A0BD2295-E955-488E-AE6B-974918722F77', 
							'D2EE586D-21F0-4E39-9DA0-02F5C42F244C', '68A8EC06-2B7A-4CDC-A134-64CBBF38302B',
							'170598E4-BC69-42EB-BF4E-13DD181CFD1B', 'AB30ECF8-B830-4C59-A98E-45AE970E1897',
							'E6D27B7D-9AD9-46BC-850C-6EF8DD2CCAB2', '78F3BF2A-E49E-417F-9483-7C7039D3707A',
							'12488A44-4600-4988-AB12-A6951D7259A9', 'A0C56FAB-27B8-432D-B204-B785AF99F553',
							'FA7012BF-4666-4067-B891-CA73AB11721B', 'E9309364-50A4-4B67-A8D1-CB5EFE07293C',
							'46D07146-9712-43E1-B1B3-D2A189C975F2','7E3E6B30-4064-45D7-BD2A-A644D01E4781')
						ORDER BY E.ShowOrder, C.FSequence

					";
            string strSql = sql;
			DataTable dt;
			// The parameter is named @ReportName, but the SQL binds it through the positional ?
			// placeholder.
			DbUtils.RunSelectCommand(strSql, out dt, DbUtils.MakeNVarCharInParam("@ReportName", reportName, 50));
			return dt;
		}

	}

}
