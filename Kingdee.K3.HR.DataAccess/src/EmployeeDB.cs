/*
 * Employee data access over DbUtils: each method builds SQL, binds parameters and returns a
 * scalar, row, table, entity or nothing, keeping no state between calls. Creating or enrolling an
 * employee turns an empty passport number (and on creation an empty ID card number) into null,
 * writes the employee rows, then hashes the password and has UserDB link or create the user. New
 * rows take an item id from icmaxnum and a level and parent from the dotted K3Number. DropEmployee
 * clears dependent rows, then catalogued per-employee tables, then attendance data.
 * GetEmployeeUsedStatus checks pending workflow documents before scanning the tables that
 * reference employee items.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common.Resource;
using Kingdee.K3.HR.Common.Security;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// 职员数据库访问操作类
    /// </summary>  
    public class EmployeeDB
    {
        #region Public_Method
        #region 公共方法

        /// <summary>
        /// 构造员工数据库访问操作对象
        /// </summary>
        public EmployeeDB()
        {
        }

        /// <summary>
        /// 获得职员姓名
        /// </summary>
        /// <param name="empID">职员ID</param>
        /// <returns>职员姓名</returns>
        public string GetEmpName(Guid empID)
        {
            string strSql = @"Select Name 
                           From v_HR_ATS_Employee 
                           Where EM_ID = @EM_ID";
            DbUtils.DebugSql(strSql);

            // Row 0 of the first table is read without a count check, so an id with no row in
            // v_HR_ATS_Employee throws instead of returning a value; a NULL Name becomes an empty
            // string through Convert.ToString.
            return Convert.ToString(DbUtils.ExecuteDataSet(strSql, DbUtils.MakeGuidInParam("@EM_ID", empID)).Tables[0].Rows[0]["Name"]);
        }

        /// <summary>
        /// 根据组织机构名称、职员编码、姓名(用于导入员工岗位计划)
        /// </summary>
        /// <param name="unitFullName">组织机构全称</param>
        /// <param name="employeeCode">职员编码</param>
        /// <param name="employeeName">姓名</param>
        /// <returns>员工的ID</returns>
        public static List<Guid> GetEmployeeID(String unitFullName, String employeeCode, String employeeName)
        {
            // The name filter is always applied. The code and unit filters join the WHERE clause
            // only when their arguments are non-empty, and each adds its parameter to parpList at
            // the same time. For example, a null code and a unit name "Sales" produce WHERE Name =
            // @Name AND ORG_Unit.FullName = @UnitFullName with two parameters.
            List<IDbDataParameter> parpList = new List<IDbDataParameter>();
            // The IsPrimary, IsDelete and StatusID conditions sit in the join clauses, so they
            // limit which position and unit are attached rather than which employees are returned;
            // an employee with no qualifying primary position still appears when only name and
            // code are filtered, with NULL unit columns.
            string sqlText = @"
                    SELECT EM_ID
                    FROM HM_Employees  
                    Left Join ORG_Position_Employee   ON ORG_Position_Employee.EmID = HM_Employees.EM_ID  
			                    AND ORG_Position_Employee.IsPrimary = '1' 
                    Left Join ORG_Position ON ORG_Position_Employee.PositionID = ORG_Position.ID   
			                    AND ORG_Position.IsDelete = '0'  
                    Left Join ORG_Unit ON ORG_Unit.ID = ORG_Position.UnitID 
			                    AND ORG_Unit.StatusID = '1' 
                    WHERE HM_Employees.Name = @Name ";

            StringBuilder strSql = new StringBuilder(sqlText);

            parpList.Add(DbUtils.MakeNVarCharInParam("@Name", employeeName, 50));
            if(employeeCode != null && employeeCode != "")
            {
                // AppendLine writes the clause and then a line break; the leading spaces keep the
                // clause apart from the @Name that sqlText ends with, since sqlText has no
                // trailing newline.
                strSql.AppendLine("  AND HM_Employees.Code = @Code ");
                parpList.Add(DbUtils.MakeNVarCharInParam("@Code", employeeCode, 80));
            }
            if (unitFullName != null && unitFullName != "")
            {
                // Because ORG_Unit is left joined, an employee without an attached unit has a NULL
                // FullName, and this equality never matches NULL, so adding the unit filter drops
                // such employees.
                strSql.AppendLine(" AND ORG_Unit.FullName = @UnitFullName ");
                parpList.Add(DbUtils.MakeNVarCharInParam("@UnitFullName", unitFullName, 1600));
            }
            DbUtils.DebugSql(strSql.ToString());
            List<Guid> empIDList = new List<Guid>();
            IDataReader reader = null;
            // Any exception from executing or reading lands in the empty catch, so the caller gets
            // the ids read before the failure, possibly an empty list.
            try
            {
                reader = DbUtils.ExecuteReader(strSql.ToString(), parpList.ToArray());
                while (reader.Read())
                {
                    // GetGuid(0) expects EM_ID to be a uniqueidentifier column; ids are added in
                    // reader order without de-duplication, so several matching join rows for one
                    // employee yield repeated ids.
                    empIDList.Add(reader.GetGuid(0));
                }
            }
            catch{}
            finally
            {
                reader.Close();
            }
            return empIDList;
        }

        /// <summary>
        /// 获得操作者姓名
        /// </summary>
        /// <param name="operateID">操作者ID</param>
        /// <returns>操作者姓名</returns>
        public string GetOperatorName(Guid operateID)
        {
            string strSql = @"Select Account 
                           From HRMS_Users 
                           Where ID = @ID";
            DbUtils.DebugSql(strSql);

            // Returns the Account column of HRMS_Users for a user id, not an employee name; like
            // GetEmpName it throws when no row matches, because Rows[0] is read unchecked.
            return Convert.ToString(DbUtils.ExecuteDataSet(strSql, DbUtils.MakeGuidInParam("@ID", operateID)).Tables[0].Rows[0]["Account"]);
        }

        /// <summary>
        /// 保存职员照片
        /// </summary>
        /// <param name="empId">职员标识id</param>
        /// <param name="bytes">照片文件内容</param>
        /// <param name="fileName">文件名称</param>
        public void SavePhoto(Guid empId, Byte[] bytes, String fileName)
        {
            // The DELETE and INSERT run as one batch, so each call replaces any earlier photo rows
            // of the employee with a single new row under a fresh Guid. ContentType is written as
            // the literal 'image/pjpeg' whatever the file name or bytes are, and the three photo
            // getters below read from this table.
            string strSql = @"DELETE FROM hm_em_photos WHERE EM_ID=@empid" 
                    + " INSERT INTO hm_em_photos(id, em_id, content, filename,ContentType) " 
                    + @"VALUES(@id, @empid, @content, @filename,'image/pjpeg') ";
            DbUtils.DebugSql(strSql);
            DbUtils.ExecuteNonQuery(strSql, DbUtils.MakeGuidInParam("@id", Guid.NewGuid()),
                DbUtils.MakeGuidInParam("empid", empId),
                DbUtils.MakeVarBinaryInParam("@content", bytes),
                DbUtils.MakeNVarCharInParam("@filename", fileName, 50)
                );
        }

        /// <summary>
        /// 获得职员照片文件名称
        /// </summary>
        /// <param name="empId">职员标识id</param>
        /// <returns>照片文件名称</returns>
        public String GetEmpPhotoFileName(Guid empId)
        {
            String sqlText = @"SELECT FileName
						FROM HM_EM_Photos where EM_ID= @FEmpID";
            DbUtils.DebugSql(sqlText);
            // ExecuteScalar yields the first column of the first row. When the employee has no
            // photo row the result is null, and null is passed through rather than an empty
            // string.
            Object result = DbUtils.ExecuteScalar(sqlText,
                  DbUtils.MakeGuidInParam("@FEmpID", empId));

            if(result != null)
            {
                return result.ToString();
            }

            return null;
        }

        /// <summary>
        /// 获得职员照片二进制内容
        /// </summary>
        /// <param name="empId">职员标识id</param>
        /// <returns>照片二进制内容</returns>
        public byte[] GetEmpPhotoContent(Guid empId)
        {
            String sqlText = @"SELECT Content
						FROM HM_EM_Photos where EM_ID= @FEmpID ";
            DbUtils.DebugSql(sqlText);
            Object result = DbUtils.ExecuteScalar(sqlText,
                  DbUtils.MakeGuidInParam("@FEmpID", empId));

            // The as cast returns null instead of throwing when there is no row or the value is
            // not a byte array, so callers must handle a null result.
            byte[] bytes = result as byte[];
            return bytes;
        }

        /// <summary>
        /// 获得职员照片内容类型
        /// </summary>
        /// <param name="empId">职员标识id</param>
        /// <returns>照片内容类型</returns>
        public string GetEmpPhotoContentType(Guid empId)
        {
            string sqlText = @"SELECT ContentType
						FROM HM_EM_Photos where EM_ID= @FEmpID";
            DbUtils.DebugSql(sqlText);
            // Rows written by SavePhoto always carry 'image/pjpeg' here; null comes back when the
            // employee has no photo row.
            Object result = DbUtils.ExecuteScalar(sqlText,
                  DbUtils.MakeGuidInParam("@FEmpID", empId));

            if (result != null)
            {
                return result.ToString();
            }

            return null;
        }

        /// <summary>
        /// 判断两个数组是否相等
        /// </summary>
        /// <param name="t1">数组1</param>
        /// <param name="t2">数组2</param>
        /// <returns>是否相等</returns>
        private bool IsEqual<T>(T[] t1, T[] t2)
        {
            // Arrays differ as soon as their lengths differ. Otherwise elements are compared by
            // their ToString text, so elements whose text matches count as equal, and every
            // element must be non-null for ToString to be called. Example: {1, 2} against {1, 2}
            // gives true after two comparisons, while {1, 2} against {1} gives false at once.
            if (t1.Length != t2.Length)
            {
                return false;
            }
            for (int i = 0; i < t1.Length; i++)
            {
                if (t1[i].ToString() != t2[i].ToString())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Looks up a login user by account name. top 1 limits the result to at most one row,
        /// Account is exposed under the column name Name, and an unknown account gives an empty
        /// table; the account is bound as varchar of length 100.
        /// </summary>
        public DataTable GetLoginUserInfo(string account)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"
                SELECT top 1 ID, Account AS Name, Description
                FROM HRMS_Users
                WHERE Account = @Account
                ");

            return DbUtils.ExecuteDataTable(strSql.ToString(), DbUtils.MakeVarCharInParam("@Account", account, 100));
        }

        /// <summary>
        /// Same columns and single-row limit as the account overload, keyed by the HRMS_Users id
        /// instead.
        /// </summary>
        public DataTable GetLoginUserInfo(Guid id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"
                SELECT top 1 ID, Account AS Name, Description
                FROM HRMS_Users
                WHERE ID = @ID
                ");
            return DbUtils.ExecuteDataTable(strSql.ToString(), DbUtils.MakeGuidInParam("@ID", id));
        }

        /// <summary>
        /// 根据职员ID获取职员信息
        /// </summary>
        /// <param name="empID">职员ID</param>
        /// <returns>求职者基本详细信息</returns>
        public DataRow GetPositionPlan(Guid empID)
        {
            // The inner join keeps only pool entries that also have an HM_Employees row, while the
            // outer joins let the position and unit columns come back NULL when the pool entry has
            // no position or the position has no unit. Only the first row is returned, or null
            // when nothing matches.
            string sqlText = @"Select A.EM_ID AS EmployeeID, B.Name AS EmployeeName, A.PositionID, C.Name AS PositionName,
							D.ID AS UnitID, D.Name AS UnitName 
						From HM_EmployeePool A INNER JOIN HM_Employees B ON A.EM_ID = B.EM_ID
						Left OUTER JOIN ORG_Position C ON A.PositionID = C.ID
						Left OUTER JOIN ORG_Unit D ON C.UnitID = D.ID
						Where A.EM_ID = @empID
						";
            DbUtils.DebugSql(sqlText);

            DataTable dt = DbUtils.ExecuteDataTable(sqlText, DbUtils.MakeGuidInParam("@empID", empID));

            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0];
            }
            return null;
        }

        /// <summary>
        /// 获取职员唯一性信息
        /// </summary>
        /// <param name="employeeId"></param>
        /// <returns></returns>
        public DataRow GetUniqueInfo(Guid employeeId)
        {
            // The CASE returns the certificate that UniqueCertificateClass marks as unique: class
            // 1 yields IDCARDID and any other value, for example 2, yields PASTPORTNUM, both under
            // the column name uniqueCertificate. A row is returned only when exactly one row
            // matches; zero or several rows give null.
            string strtext =
                @"SELECT EM_ID,CASE WHEN UniqueCertificateClass=1 THEN IDCARDID ELSE PASTPORTNUM END 
                        AS [uniqueCertificate],NAME
                        FROM HM_EMPLOYEES 
                        WHERE EM_ID=@employeeID";
            DataTable dt = DbUtils.ExecuteDataTable(strtext, DbUtils.MakeGuidInParam("@employeeID", employeeId));

            if (dt != null && dt.Rows.Count == 1)
            {
                return dt.Rows[0];
            }
            return null;
        }

        /// <summary>
        /// 获取入职异动情况表信息
        /// </summary>
        /// <param name="empID"></param>
        /// <returns></returns>
        public DataTable GetEmpInPositionInfo(Guid empID)
        {
            // Returns every column of every in-position record for the employee, possibly an empty
            // table.
            string strSql = @"SELECT * FROM Wf_biz_InPositionInfo WHERE EM_ID = @empID";

            DataTable dt = DbUtils.ExecuteDataTable(strSql, DbUtils.MakeGuidInParam("@empID", empID));
            return dt;
        }

        /// <summary>
        /// 获取性别类型
        /// </summary>
        /// <returns></returns>
        public DataTable GetSex()
        {
            string strSql = @"SELECT ID, SexType FROM HM_EM_Sex_Code";

            DataTable dt = DbUtils.ExecuteDataTable(strSql);
            return dt;
        }

        /// <summary>
        /// 获取异动类型
        /// </summary>
        /// <returns></returns>
        public DataTable GetInPositionType()
        {
            // The display-name column depends on the current language. For "chs", compared
            // case-insensitively, the base column fname is used; for any other language the code
            // is appended, so "en" selects fname_en.
            string strChar = "fname";
            if (!ResourceProxy.Language.Equals("chs", StringComparison.OrdinalIgnoreCase))
            {
                strChar += "_" + ResourceProxy.Language;
            }

            // The column name is inserted with string.Format, so the braces in the REPLACE calls
            // are doubled: after formatting they become single { and } characters, which are
            // stripped from FrefID so it can be compared with FID converted to nvarchar. Rows are
            // limited to one public-code category and ordered by FINDEX.
            string strSql =
                  @" SELECT HR_Base_PublicCode.FID , hr_base_publiccode.{0} AS [NAME], 
                        hr_base_item.fname AS [ItemName], hr_base_publiccode.fnumber AS [Number], hr_base_publiccode.fremark AS [Description]
 	                    From HR_Base_PublicCode   
                            LEFT JOIN HR_Base_ItemRef on convert (nvarchar(200),HR_Base_PublicCode.FID)=replace(replace(HR_Base_ItemRef.FrefID,'{{',''),'}}','') 
                            LEFT JOIN HR_Base_Item    on HR_Base_ItemRef.FItemID=HR_Base_Item.FItemid 
                            WHERE HR_Base_PublicCode.FCategoryTypeID = '359dd625-cd41-4ccd-8d8c-3140b8bff1b4' 
                            ORDER BY FINDEX ";
            DataTable dt = DbUtils.ExecuteDataTable(string.Format(strSql, strChar));
            return dt;
        }

        public string GetEmployeeUnitCode(Guid empID)
        {
            // Only an active employee (STATUS 1) in a non-deleted primary position yields a unit
            // code. The inner joins mean a missing position, unit or primary flag returns no row,
            // and that case becomes an empty string rather than null.
            string strSql = @"SELECT D.CODE FROM HM_EMPLOYEES A
                        INNER JOIN ORG_POSITION_EMPLOYEE B ON A.EM_ID=B.EMID
                        INNER JOIN ORG_POSITION C ON B.POSITIONID=C.ID
                        INNER JOIN ORG_UNIT D ON C.UNITID=D.ID
                        WHERE A.STATUS =1 AND C.ISDELETE=0  AND B.IsPrimary = 1 
                        AND A.EM_ID = @empID";
            DbUtils.DebugSql(strSql);
            object unitCode = DbUtils.ExecuteScalar(strSql, DbUtils.MakeGuidInParam("@empID", empID));
            if (unitCode == null)
                return string.Empty;
            else
                return unitCode.ToString();
        }

        public DataTable GetEmployeeUnitCode(List<Guid> empIDList)
        {
            // An empty list returns null without querying, and null is also returned when nothing
            // matches, so callers get either null or a non-empty table.
            if (empIDList.Count == 0)
            {
                return null;
            }

            // Each Guid is quoted and followed by a comma, then the final comma is cut off, so ids
            // g1 and g2 give 'g1','g2' for the IN list. The list is known to be non-empty here, so
            // Substring always has a character to remove.
            string empList = "";
            foreach (Guid id in empIDList)
            {
                empList += "'" + id.ToString() + "',";
            }
            empList = empList.Substring(0, empList.Length - 1);

            // Same filters as the single-id overload, with EM_ID returned beside CODE so callers
            // can pair codes with ids; an id without an active primary position is simply absent
            // from the result.
            string strSql = @"SELECT A.EM_ID,D.CODE FROM HM_EMPLOYEES A
                        INNER JOIN ORG_POSITION_EMPLOYEE B ON A.EM_ID=B.EMID
                        INNER JOIN ORG_POSITION C ON B.POSITIONID=C.ID
                        INNER JOIN ORG_UNIT D ON C.UNITID=D.ID
                        WHERE A.STATUS =1 AND C.ISDELETE=0  AND B.IsPrimary = 1 
                        AND A.EM_ID IN (" + empList + ") ";
            DbUtils.DebugSql(strSql);
            DataTable dt = DbUtils.ExecuteDataTable(strSql);
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }

            return dt;
        }

        /// <summary>
        /// 根据不同的职员操作类型,获取HRMS系统中的参数配置 自动同步信息,职员加入工资档案 ||  职员变动工资档案 || 职员从工资档案删除
        /// </summary>
        /// <param name="employeeOperationType"></param>
        /// <returns></returns>
        public bool IsAutoSyncSalary(EmployeeOperationType employeeOperationType)
        {
            // The profile key is chosen from the operation type and appended as a literal; any
            // value other than Add, Update or Delete falls back to the Add key.
            string strSql = @"Select FValue From t_SystemProfile 
                        Where FCategory = 'HRMS' and Fkey = ";

            switch (employeeOperationType)
            {
                case EmployeeOperationType.Add:
                    strSql = strSql + " 'SynchronizeEmployeeAddToPay' ";
                    break;
                case EmployeeOperationType.Update:
                    strSql = strSql + " 'SynchronizeEmployeeModifyToPay' ";
                    break;
                case EmployeeOperationType.Delete:
                    strSql = strSql + " 'SynchronizeEmployeeDeleteToPay' ";
                    break;
                default:
                    strSql = strSql + " 'SynchronizeEmployeeAddToPay' ";
                    break;
            }

            
            bool isAutoSync = false;
            DataTable dt = DbUtils.ExecuteDataTable(strSql);
        
            // Only a single matching profile row whose FValue text is exactly "1" turns
            // synchronization on. A missing row, several rows, or another value such as "0" or
            // "true" leaves the result false.
            if (dt != null && dt.Rows.Count == 1)
            {
                if (dt.Rows[0]["FValue"].ToString() == "1")
                {
                    isAutoSync = true;
                }
                else
                {
                    isAutoSync = false;
                }
            }
            return isAutoSync;
        }

        /// <summary>
        /// 检测身份证/护照是否已经存在
        /// </summary>
        /// <param name="idCard">身份证</param>
        /// <param name="empID">职员编码</param>
        /// <param name="uniqueCertificateClass">职员唯一性选择 1-身份证 2-护照</param>
        /// <param name="name">职员姓名，用于匹配是否属于离职员工</param>
        /// <returns>沟通结果0-唯一性存在,1-身份证唯一,且不存在姓名相同情况，2-身份证唯一性存在且存在姓名相同，3-护照存在, 4-护照唯一性存在且不存在姓名相同情况，5-护照唯一性存在且存在姓名相同，6-正常邮件直接保存</returns>
        public CheckUnique CheckIDCardExist(String idCard, Guid empID, int uniqueCertificateClass, string name)
        {
            #region SQL

            // Searches other employees for the same ID card number, excluding empID itself, so
            // checking a record that is being edited never matches its own row.
            string sqlText = @"SELECT EM_ID,NAME,STATUS 
			       FROM HR_Base_Emp
			          WHERE IDCardID=@idCard AND EM_ID <> @empID";

            DbUtils.DebugSql(sqlText);
            #endregion
            DataTable dt = DbUtils.ExecuteDataTable(sqlText,
                DbUtils.MakeNVarCharInParam("@idCard", idCard, 50),
                DbUtils.MakeGuidInParam("@empID", empID)
            );

            // Only the first match is inspected when several employees share the number. With
            // uniqueCertificateClass 1 a same-name match whose status is not 1 gives
            // IDCARDIsUniqueAndHasSameName and any other match gives IDCARDIsUniqueAndNoSameName;
            // with any other class a match gives IDCARDEXIST. No match gives Normal.
            if (dt.Rows.Count > 0)
            {
                if (uniqueCertificateClass == 1)
                {
                    //此处增强需要检测是否为同一人，但存在离职未反删，采用身份证检测，相同进入复职
                    string empName = dt.Rows[0]["NAME"].ToString();
                    // A NULL STATUS is read as 1, so such a match never takes the same-name
                    // branch, and a non-numeric status makes Int32.Parse throw. Example: requested
                    // name "A", stored name "A" with STATUS 2 returns value 2; the same row with
                    // STATUS NULL returns value 1.
                    int status = dt.Rows[0]["STATUS"] == DBNull.Value ? 1 : Int32.Parse(dt.Rows[0]["STATUS"].ToString());
                    if (empName == name && status != 1)
                    {
                        return CheckUnique.IDCARDIsUniqueAndHasSameName;
                    }
                    else
                    {
                        return CheckUnique.IDCARDIsUniqueAndNoSameName;
                    }
                }
                else
                {
                    return CheckUnique.IDCARDEXIST;
                }
            }

            return CheckUnique.Normal;
        }

        /// <summary>
        /// 检查护照是否存在
        /// </summary>
        /// <param name="passportNum">护照号</param>
        /// <param name="empID">职员编号</param>
        /// <param name="uniqueCertificateClass">职员唯一性选择 1-身份证 2-护照</param>
        /// <returns>沟通结果0-唯一性存在,1-身份证唯一,且不存在姓名相同情况，2-身份证唯一性存在且存在姓名相同，3-护照存在, 4-护照唯一性存在且不存在姓名相同情况，5-护照唯一性存在且存在姓名相同，6-正常邮件直接保存</returns>
        public CheckUnique CheckPassportNumExist(String passportNum, Guid empID, int uniqueCertificateClass,string name)
        {
            #region SQL
            // Mirrors CheckIDCardExist on PastportNum, with class 2 marking the passport as
            // unique: a same-name match with status other than 1 gives
            // PassportIsUniqueAndHasSameName (5), other matches give PassportIsUniqueAndNoSameName
            // (4), a match under any other class gives PassportExist (3), and no match gives
            // Normal (6).
            string sqlText = @"SELECT EM_ID,NAME,STATUS 
				       FROM HR_Base_Emp
				          WHERE PastportNum=@passportNum AND EM_ID <> @empID";
            #endregion

            DbUtils.DebugSql(sqlText);
            DataTable dt = DbUtils.ExecuteDataTable(sqlText,
                DbUtils.MakeNVarCharInParam("@passportNum", passportNum, 50),
                DbUtils.MakeGuidInParam("@empID", empID)
            );

            if (dt.Rows.Count > 0)
            {
                if (uniqueCertificateClass == 2)
                {
                    //此处增强需要检测是否为同一人，但存在离职未反删，采用护照检测，相同进入复职
                    string empName = dt.Rows[0]["NAME"].ToString();
                    // A NULL STATUS is treated as 1 here as well, which routes the match to the
                    // no-same-name result.
                    int status = dt.Rows[0]["STATUS"] == DBNull.Value ? 1 : Int32.Parse(dt.Rows[0]["STATUS"].ToString());
                    if (empName == name && status != 1)
                    {
                        return CheckUnique.PassportIsUniqueAndHasSameName;
                    }
                    else
                    {
                        return CheckUnique.PassportIsUniqueAndNoSameName;
                    }                   
                }
                else
                {
                    return CheckUnique.PassportExist;
                }
            }

            return CheckUnique.Normal;
        }

        /// <summary>
        /// 取得K/3职员编码状态
        /// </summary>
        /// <param name="code">编码</param>
        /// <returns>正常:0 编码已存在:1  父级编码已经不存在:2</returns>
        public K3CodeStatus GetK3CodeStatus(String code)
        {
            // An existing number in item class 3 is reported as Exist. Otherwise a number without
            // a dot is top level and Normal, while a dotted number is cut at its last dot and is
            // Normal only when that parent exists as a non-detail item. Example: "01.02.007" not
            // found checks "01.02"; present with FDetail other than 1 gives Normal, otherwise
            // Notexist. code must be non-null because IndexOf is called on it.
            string sqlText = "select 1 from t_item where FNumber =@FNumber AND FItemClassID=3";
            DataTable dt = DbUtils.ExecuteDataTable(sqlText,
                DbUtils.MakeNVarCharInParam("@FNumber", code, 80)
            );
            //存在
            if (dt != null && dt.Rows.Count > 0)
            {
                return K3CodeStatus.Exist;
            }
            else
            {
                if (code.IndexOf(".") == -1)
                {
                    //职员编码直接放在和职员编码同一维度下
                    return K3CodeStatus.Normal;
                }
                //分解编码
                int index = code.LastIndexOf(".");
                code = code.Substring(0, index);

                dt = GetParentK3code(code);
                //存在,但不是明细
                if (dt != null && dt.Rows.Count > 0)
                {
                    return K3CodeStatus.Normal;
                }
                else
                {
                    return K3CodeStatus.Notexist;
                }
            }
        }

        /// <summary>
        /// Only items of class 3 whose FDetail is not 1 count as a parent; an empty table means no
        /// such non-detail parent exists.
        /// </summary>
        private DataTable GetParentK3code(String parentcode)
        {
            string sqlText = @"select 1 from t_item 
                            where FNumber =@FNumber and FDetail<>1 AND FItemClassID=3";
            DataTable dt = DbUtils.ExecuteDataTable(sqlText,
                DbUtils.MakeVarCharInParam("@FNumber", parentcode, 80)
            );

            return dt;
        }

        /// <summary>
        /// 判断职员编码是否存在
        /// </summary>
        /// <param name="empCode">职员编码</param>
        /// <param name="empID">职员id</param>
        /// <returns>是否存在</returns>
        public bool IsEmployeeCodeExist(string empCode, Guid empID)
        {
            // Excluding the given EM_ID lets an employee keep its own code when saved without
            // reporting a conflict; any other employee holding the same code makes the result
            // true.
            string sqlText = @"SELECT code FROM HM_Employees 
                    WHERE code=@empCode and EM_ID <> @empID";

            DbUtils.DebugSql(sqlText);
            DataTable dt = DbUtils.ExecuteDataTable(sqlText,
                DbUtils.MakeNVarCharInParam("@empCode", empCode, 100),DbUtils.MakeGuidInParam("@empID",empID)
            );

            if (dt.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获得目前员工数量
        /// </summary>
        /// <returns>员工数量</returns>
        public int GetEmployeeCount()
        {
            // The count stays 0 when the table is null, has other than one row, or the value fails
            // to parse.
            String strSql = "Select Count(1) AS [FEmpCount] From HM_Employees";
            int result = 0;
            DataTable dt = DbUtils.ExecuteDataTable(strSql);
            if (dt != null && dt.Rows.Count == 1)
            {
                try
                {
                    result = Int32.Parse(dt.Rows[0]["FEmpCount"].ToString());
                }
                catch
                {
                    return result;
                }
            }
            return result;
        }

        /// <summary>
        /// Result codes are "0" for not used, "1" to "9" for the type of a pending workflow
        /// document, and "-1" for referenced elsewhere. Pending documents take precedence, so
        /// IsEmployeeUsed, which can run many queries, is reached only when none exist; onlyHR is
        /// passed through to narrow that scan.
        /// </summary>
        public string GetEmployeeUsedStatus(Guid empid, bool onlyHR)
        {
            string type = "0";//未使用
            
            DataTable dt = GetStatusOfWorkflowByEmpId(empid);
            if (dt != null && dt.Rows.Count > 0)
            {
                // The union has no ORDER BY, so when several kinds of pending documents exist,
                // which type is read from the first row is not fixed.
                type = dt.Rows[0]["Type"].ToString();
            }
            else if (IsEmployeeUsed(empid, onlyHR))
            {
                //将已使用的状态类型设置为负数
                type = "-1";//已使用
            }

            return type;
        }

        /// <summary>
        /// 按员工id获取尚未生效的离职/辞退/调动/退休/调入/调出/职级变动等单据对应的类型
        /// </summary>
        /// <param name="empId">员工id</param>
        /// <returns>单据类型</returns>
        public static DataTable GetStatusOfWorkflowByEmpId(Guid empId)
        {
            // Each branch selects only pending rows (IsValidStatus 0) from one document table and
            // tags them with a constant type from 1 to 9. UNION removes duplicate rows and each
            // branch's values are constant, so every type appears at most once; three pending
            // redeploy rows collapse to a single row with Type '4'. The rank-change table's
            // FIsValidStatus is aliased to keep the column name uniform.
            string strSql = @"select IsValidStatus,'1' As Type
									from Wf_biz_DimissionInfo where EM_ID = @empID And IsValidStatus = 0
								union
								select IsValidStatus ,'2' As Type
									from Wf_biz_FireInfo where EM_ID = @empID And IsValidStatus = 0
								union
								select IsValidStatus,'3' As Type 
									from Wf_biz_InUnActivatedServiceInfo where EM_ID = @empID And IsValidStatus = 0
								union
								select IsValidStatus,'4' As Type 
									from Wf_biz_RedployInfo where EM_ID = @empID And IsValidStatus = 0
								union
								select IsValidStatus ,'5' As Type
									from Wf_biz_RetireInfo where EM_ID = @empID And IsValidStatus = 0
								union
								select IsValidStatus ,'6' As Type
									from Wf_biz_TransferInInfo where EM_ID = @empID And IsValidStatus = 0
							    union
								select IsValidStatus ,'7' As Type
									from Wf_biz_TransferOutInfo where EM_ID = @empID And IsValidStatus = 0
                                union
								select FIsValidStatus AS IsValidStatus ,'8' As Type
									from HR_Wf_biz_RankChangeInfo where EM_ID = @empID And FIsValidStatus = 0
								union
								select IsValidStatus ,'9' As Type
									from Wf_biz_InActiveServiceInfo where EM_ID = @empID And IsValidStatus = 0						
						";

            DataTable dt = DbUtils.ExecuteDataTable(strSql, DbUtils.MakeGuidInParam("@empID", empId));

            return dt;
        }

        /// <summary>
        /// 职员ID是否被使用
        /// </summary>
        /// <param name="empid">职员ID</param>
        /// <returns></returns>
        private bool IsEmployeeUsed(Guid empid, bool onlyHR)
        {
            bool isUsed = false;

            // Collects (FTable, FColumn) pairs naming where employee items may be referenced.
            // onlyHR keeps only FSystemType 1 entries; otherwise a UNION adds item property
            // columns with FSearch 3 whose table exists in sysobjects.
            string strSql = @"select FColumn,FTable 
                    from t_base_objectinused 
                    where FObjectType=3 and (FItemClassID=3 or FItemClassID=-1)";
            if (onlyHR)
            {
                strSql += " and FSystemType=1 ";
            }
            else
            {
                strSql += " union select t1.FSQLColumnName as FColumn,t2.FSQLTableName as FTable"
                + @"
                    from t_ItemPropDesc t1
                    inner join t_ItemClass t2 on t1.FItemClassID = t2.FItemClassID and t1.FSearch =3
                    inner join sysobjects t3 on t2.FSQLTableName=t3.name";
            }
            DataTable dt = DbUtils.ExecuteDataTable(strSql);

            // GetK3ItemID returns 0, not -1, when the employee has no HR_Base_Emp row, so this
            // exception is raised only for a stored FItemID of -1.
            int k3ItemID = GetK3ItemID(empid);
            if (k3ItemID == -1)
                throw new Exception("Error in upgrading the data of employees!");
            DataTable dtUsed = null;

            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Each listed table gets its own query built from the stored table and column
                    // names and the integer item id; FTable X, FColumn Y and id 120 give SELECT 1
                    // FROM X WHERE Y =120. The loop stops at the first table that returns a row.
                    string sql = "SELECT 1 FROM " + dr["FTable"].ToString() + " WHERE " + dr["FColumn"].ToString() + " =" + k3ItemID ;
                    dtUsed = DbUtils.ExecuteDataTable(sql);
                    if (dtUsed != null && dtUsed.Rows.Count > 0)
                    {
                        isUsed = true;
                        break;
                    }
                }
            }
            return isUsed;
        }

        /// <summary>
        /// Reads the employee's item id from HR_Base_Emp; 0 is returned when there is no row, and a
        /// NULL FItemID makes Int32.Parse throw on the empty text.
        /// </summary>
        public int GetK3ItemID(Guid empid)
        {
            int k3ItemID = 0;

            string strSql = "SELECT FItemID from HR_Base_Emp WHERE EM_ID = @empID";
            DataTable dt = DbUtils.ExecuteDataTable(strSql, DbUtils.MakeGuidInParam("@empID", empid));
            if (dt != null && dt.Rows.Count > 0)
            {
                k3ItemID = Int32.Parse(dt.Rows[0]["FItemID"].ToString());
            }
            return k3ItemID;
        }

        /// <summary>
        /// 获取职员信息实体
        /// </summary>
        /// <param name="empID">职员标示</param>
        /// <returns>职员信息实体</returns>
        public Employee GetEmployee(Guid empID)
        {
            // Although the joins are LEFT, the WHERE conditions on IsPrimary and B.IsDelete
            // require a matched, non-deleted primary position, so an employee without one yields
            // null. Several linked HRMS_USERS rows would produce several rows, of which only the
            // first is mapped.
            string strSql = @" SELECT  
 	                    A.[EM_ID],A.Name As [EmpName],A.CODE,A.ProcessStatus,
	                    A.IDCARDID,A.PastportNum,A.UniqueCertificateClass,
                        A.Sex,A.Birthday,A.EMail,
	                    B.NAME AS POSITIONNAME,B.ID AS POSITIONID,
	                    C.FullName,C.Name AS UNITNAME,C.ID AS UNITID,
                        D.ID AS USERID,D.Account  
                     FROM 
                      HM_Employees AS A 
                      LEFT JOIN ORG_Position_Employee E ON E.EmID = A.EM_ID 
                      LEFT JOIN [ORG_Position] AS B ON B.ID=E.PositionID 
                      LEFT JOIN [ORG_Unit] AS C ON C.ID=B.UnitID  
                      LEFT JOIN [HRMS_USERS] AS D ON D.FEmpID = A.EM_ID 
                      WHERE IsPrimary=1 AND B.IsDelete=0 AND A.EM_ID = @empID";

            DbUtils.DebugSql(strSql);
            DataTable dt = DbUtils.ExecuteDataTable(strSql, DbUtils.MakeGuidInParam("@empID", empID));
            if (dt != null && dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];

                Employee emp = new Employee();
                emp.EM_ID = empID;
                emp.Name = row["EmpName"] == DBNull.Value ? "" : row["EmpName"].ToString();
                emp.Code = row["CODE"] == DBNull.Value ? "" : row["CODE"].ToString();
                emp.IDCardID = row["IDCARDID"] == DBNull.Value ? "" : row["IDCARDID"].ToString();
                emp.PassportNum = row["PastportNum"] == DBNull.Value ? "" : row["PastportNum"].ToString();
                // UniqueCertificateClass and POSITIONID are parsed without a DBNull check.
                // POSITIONID is always present because the WHERE clause requires a position row,
                // while a NULL certificate class makes Int32.Parse throw.
                emp.UniqueCertificateClass = Int32.Parse(row["UniqueCertificateClass"].ToString());
                emp.PositionID = new Guid(row["POSITIONID"].ToString());
                emp.PositionName = row["POSITIONNAME"].ToString();
                emp.FullUnitName = row["FullName"] == DBNull.Value ? "" : row["FullName"].ToString();
                emp.UnitName = row["UNITNAME"].ToString();
                emp.UnitID = row["UNITID"] == DBNull.Value ? Guid.Empty : new Guid(row["UNITID"].ToString());
                emp.HRUserID = row["USERID"] == DBNull.Value ? Guid.Empty : new Guid(row["USERID"].ToString());
                emp.UserAccount = row["Account"] == DBNull.Value ? "" : row["Account"].ToString();
                // Missing values get sentinels: ProcessStatus -1, Gender 9, Birthday
                // DateTime.MinValue and Email null. The writers below turn a MinValue birthday
                // back into null before binding, so reading and then saving an employee keeps an
                // unknown birthday unknown.
                emp.ProcessStatus = row["ProcessStatus"] == DBNull.Value ? -1 : Int32.Parse(row["ProcessStatus"].ToString());
                emp.Gender = (SexCode)(row["Sex"] == DBNull.Value ? 9 : Int32.Parse(row["Sex"].ToString()));
                emp.Birthday = row["Birthday"] == DBNull.Value ? DateTime.MinValue : DateTime.Parse(row["Birthday"].ToString());
                emp.Email = row["EMail"] == DBNull.Value ? null : row["EMail"].ToString();
                return emp;
            }
            return null;
        }

        /// <summary>
        /// 创建职员信息
        /// </summary>
        /// <param name="empInfo">职员信息实体</param>
        public void CreateEmployee(Employee empInfo)
        {
            // Empty certificate numbers become null so the column receives NULL rather than an
            // empty string; both properties must be non-null on entry because Length is read. The
            // employee rows are written first, and the user step then receives the same EM_ID.
            if (empInfo.PassportNum.Length == 0)
            {
                empInfo.PassportNum = null;
            }
            if (empInfo.IDCardID.Length == 0)
            {
                empInfo.IDCardID = null;
            }
            CreateEmployeeBaseInfo(empInfo);
            // The password is hashed through Cryptography before CreateOrUpdateUserInfo; when an
            // existing user is only linked, the hash is not used.
            byte[] passWord = Cryptography.GetMD5HashValueByByte(empInfo.PassWord);
            CreateOrUpdateUserInfo(empInfo.UserAccount, passWord, empInfo.EM_ID, empInfo.IsUserRelatedEmpIsNull);
        }

        /// <summary>
        /// 设置HR职员信息 (职员已存在的设置)
        /// </summary>
        /// <param name="empInfo">职员信息实体</param>
        public void SetK3EmployeeHR(Employee empInfo)
        {
            // Only PassportNum is normalized here; IDCardID is passed through unchanged.
            if (empInfo.PassportNum.Length == 0)
            {
                empInfo.PassportNum = null;
            }
            UpdateEmployeeByK3(empInfo);
            byte[] passWord = Cryptography.GetMD5HashValueByByte(empInfo.PassWord);
            CreateOrUpdateUserInfo(empInfo.UserAccount, passWord, empInfo.EM_ID, empInfo.IsUserRelatedEmpIsNull);
        }

        /// <summary>
        /// 更改HR职员信息(职员已存在的情况下设置为为HR职员)
        /// </summary>
        /// <param name="empInfo">职员信息实体</param>
        private void UpdateEmployeeByK3(Employee empInfo)
        {
            // DateTime.MinValue is the in-memory marker for an unknown birthday and is replaced by
            // null before binding.
            DateTime? date = empInfo.Birthday;
            if (date == DateTime.MinValue)
            {
                date = null;
            }
            // The batch first flags the HR_Base_Emp row with FIsHREmp 1, then updates the personal
            // columns in hm_employees for the same id. Email is included only when non-empty, so a
            // blank email leaves the stored address untouched; the two parameter lists below
            // differ only by @email to match the two SQL shapes.
            string strSql = @"UPDATE HR_Base_Emp set FIsHREmp=1 WHERE em_id=@empID " 
                + @" UPDATE hm_employees SET Name=@name,IDCardID=@idCardID, PastportNum=@passportNum,UniqueCertificateClass=@uniqueCertificateClass,Sex=@sex, Birthday=@birthday ";
            if (empInfo.Email != null && empInfo.Email.Length > 0)
            {
                strSql += ",Email=@email ";
            }
            strSql += " WHERE EM_ID=@empID ";

            DbUtils.DebugSql(strSql);
            if (empInfo.Email == null || empInfo.Email.Length == 0)
            {
                DbUtils.ExecuteScalar(strSql, DbUtils.MakeGuidInParam("@empID", empInfo.EM_ID),
                DbUtils.MakeNVarCharInParam("@name", empInfo.Name, 80),
                DbUtils.MakeNVarCharInParam("@idCardID", empInfo.IDCardID, 50),
                DbUtils.MakeNVarCharInParam("@passportNum", empInfo.PassportNum, 100),
                DbUtils.MakeInt32InParam("@uniqueCertificateClass", empInfo.UniqueCertificateClass),
                DbUtils.MakeInt32InParam("@sex", (int)empInfo.Gender),
                DbUtils.MakeDateTimeInParam("@birthday", date));
            }
            else
            {
                DbUtils.ExecuteScalar(strSql, DbUtils.MakeGuidInParam("@empID", empInfo.EM_ID),
                DbUtils.MakeNVarCharInParam("@name", empInfo.Name, 80),
                DbUtils.MakeNVarCharInParam("@idCardID", empInfo.IDCardID, 50),
                DbUtils.MakeNVarCharInParam("@passportNum", empInfo.PassportNum, 100),
                DbUtils.MakeInt32InParam("@uniqueCertificateClass", empInfo.UniqueCertificateClass),
                DbUtils.MakeInt32InParam("@sex", (int)empInfo.Gender),
                DbUtils.MakeDateTimeInParam("@birthday", date),
                DbUtils.MakeNVarCharInParam("@email", empInfo.Email, 50));
            }
        }

        /// <summary>
        /// 为核心生成职员
        /// </summary>
        /// <param name="empInfo">职员信息</param>
        private void CreateEmployeeBaseInfo(Employee empInfo)
        {
            // The item id is FMaxNum plus one from icmaxnum, and level and parent are derived from
            // the K3Number, both before any insert, so the new row is placed under its dotted
            // parent in the item hierarchy.
            int itemID = GetNewK3FItemID();
            int parentID;
            int level;
            GetLevelParentID(empInfo.K3Number, out level, out parentID);
            DateTime? date = empInfo.Birthday;
            if (date == DateTime.MinValue)
            {
                date = null;
            }

            string strSql = "";
            //假如职员编码设置为自动生成模式,在创建职员的时候先将编码置空
            EmployeeCodingDB employeeCodingDB = new EmployeeCodingDB();
            int codingSetting = employeeCodingDB.GetCodingSetting();
            // Any non-zero coding setting clears Code before the insert, so a code supplied by the
            // caller is discarded in that mode.
            if (codingSetting != 0) 
            {
                empInfo.Code = null;
            }

            // With an interview id, the interview status is set to 11 and the employee is built
            // from recruitment data. The SELECT uses applicantID as both EM_ID and ApplicantID and
            // filters on @empID, so empInfo.EM_ID must equal the applicant id or no row is
            // inserted. SexType 0 maps to 1, 1 to 2, anything else to 9; a NULL marital code
            // becomes 1. The speciality is copied only when OriginCPTitle is set, and every
            // education row is copied with a fresh id.
            if (empInfo.InterViewID != Guid.Empty)
            {
                //更新面试人员信息表面试状态(入职处理已完成)
                InterViewDB interViewDB = new InterViewDB();
                interViewDB.UpdateStatus(empInfo.InterViewID, 11);
                
                //添加职员
                strSql = @"INSERT INTO HM_Employees(EM_ID,Name,IDCardID,PastportNum,UniqueCertificateClass,CODE,ApplicantID,Birthday,Sex,
							Height,Weight,BloodType,Mobile,Address,Telphone,MarriedStatus,Health,Postalcode,Email,BirthPlace,Nationality,
							PoliticsStatus,StartWordTime,ContinueWorkTime,FItemID,FParentID,FLevel,FIsHREmp,FNumber)
						select applicantID,@name,@idCardID,@passportNum,@uniqueCertificateClass,@CODE,applicantID,Birthday,
                            Case when SexType=0 THEN 1 WHEN SexType=1 THEN 2 ELSE 9 END AS SexType,
                            FStature,FWeight,b.Name,Mobile,ContactAddress,HomeTel,
							case when MarriedStatusCode is null then 1 else MarriedStatusCode end,
                            HealthStatusCode,PostalCode,Email,BirthPlace,Nation,PoliticsStatusCode,
                            AttendWorkDate,ContinueWorkTime,
                            @itemID,@parentID,@level,1,@k3Number
						from REC_BaseInfo a 
							left join HM_EM_BloodType b on a.BloodType=b.ID
						where applicantID=@empID
						Insert into HM_EM_Speciality_Employee(EM_ID,SpecialityID,AwardDate)
						select applicantID,OriginCPTitle,FGetCPTime
						from REC_BaseInfo
						where applicantID=@empID and OriginCPTitle is not null
						insert into HM_EM_Diploma_Degree(ID,Em_ID,GraduateTime,DegreeTime,GradauteSchool,Diploma,IsDefaultSingletonValue)
						select newid(),ApplicantID,EndDate,EndDate,GraduateSchool,DiplomaCode,IsDefaultSingletonValue
						from REC_App_EduCourse
						where applicantID=@empID 
                        ";

                // When an ID card number is given, birthday and sex from empInfo overwrite the
                // values copied from the applicant; without one the applicant's values stay. The
                // @birthday and @sex parameters are bound either way.
                if (empInfo.IDCardID != null && empInfo.IDCardID.Length > 0)
                {
                    strSql += " UPDATE HM_Employees SET Birthday=@birthday,Sex=@sex WHERE EM_ID=@empID ";
                }
                DbUtils.DebugSql(strSql);
                DbUtils.ExecuteScalar(strSql, DbUtils.MakeGuidInParam("@empID", empInfo.EM_ID),
                    DbUtils.MakeVarCharInParam("@k3Number", empInfo.K3Number, 80),
                    DbUtils.MakeNVarCharInParam("@name", empInfo.Name, 80),
                    DbUtils.MakeNVarCharInParam("@idCardID", empInfo.IDCardID, 50),
                    DbUtils.MakeNVarCharInParam("@passportNum", empInfo.PassportNum, 100),
                    DbUtils.MakeInt32InParam("@uniqueCertificateClass", empInfo.UniqueCertificateClass),
                    DbUtils.MakeNVarCharInParam("@CODE", empInfo.Code, 100),
                    DbUtils.MakeInt32InParam("@itemID", itemID),
                    DbUtils.MakeInt32InParam("@parentID", parentID),
                    DbUtils.MakeInt32InParam("@level", level),
                    DbUtils.MakeDateTimeInParam("@birthday", date),
                    DbUtils.MakeInt32InParam("@sex", (int)empInfo.Gender)
                    );
            }
            else
            {
                // Without an interview every column comes from empInfo, Email included, and
                // FIsHREmp is set to 1 as in the applicant path.
                strSql = @"INSERT INTO HM_Employees(EM_ID,FNumber,
                        Name,IDCardID,PastportNum,UniqueCertificateClass,
                        Sex,Birthday,EMail,CODE,
                        FItemID,FParentID,FLevel,FIsHREmp) 
                        VALUES(@empID,@k3Number,@name,@idCardID,@passportNum,
                        @uniqueCertificateClass,@sex,@birthday,@email,@CODE,@itemID,@parentID,@level,1)";


                //添加职员
                DbUtils.DebugSql(strSql);
                DbUtils.ExecuteScalar(strSql, DbUtils.MakeGuidInParam("@empID", empInfo.EM_ID),
                    DbUtils.MakeVarCharInParam("@k3Number", empInfo.K3Number, 80),
                    DbUtils.MakeNVarCharInParam("@name", empInfo.Name, 80),
                    DbUtils.MakeNVarCharInParam("@idCardID", empInfo.IDCardID, 50),
                    DbUtils.MakeNVarCharInParam("@passportNum", empInfo.PassportNum, 100),
                    DbUtils.MakeInt32InParam("@uniqueCertificateClass", empInfo.UniqueCertificateClass),
                    DbUtils.MakeInt32InParam("@sex", (int)empInfo.Gender),
                    DbUtils.MakeDateTimeInParam("@birthday", date),
                    DbUtils.MakeNVarCharInParam("@email", empInfo.Email, 50),
                    DbUtils.MakeNVarCharInParam("@CODE", empInfo.Code, 100),
                    DbUtils.MakeInt32InParam("@itemID", itemID),
                    DbUtils.MakeInt32InParam("@parentID", parentID),
                    DbUtils.MakeInt32InParam("@level", level)
                    );
            }
        }

        /// <summary>
        /// 更新职员信息
        /// </summary>
        /// <param name="empInfo"></param>
        public void UpdateEmployeeBaseInfo(Employee empInfo)
        {
            // Unlike UpdateEmployeeByK3, every listed column is written unconditionally, so a null
            // or empty Email or Code replaces the stored value, and FNumber is overwritten from
            // K3Number without recomputing level or parent.
            DateTime? date = empInfo.Birthday;
            if (date == DateTime.MinValue)
            {
                date = null;
            }
            string strSql = @"UPDATE HM_Employees SET Name=@name,FNumber=@k3Number,IDCardID=@idCardID,
                        PastportNum=@passportNum,UniqueCertificateClass=@uniqueCertificateClass,Sex=@sex,
                        Birthday=@birthday,Email=@email,Code=@code  
                            WHERE EM_ID=@empID 
                            ";
            DbUtils.DebugSql(strSql);
            DbUtils.ExecuteScalar(strSql, DbUtils.MakeGuidInParam("@empID", empInfo.EM_ID),
                DbUtils.MakeVarCharInParam("@k3Number", empInfo.K3Number, 80),
                DbUtils.MakeNVarCharInParam("@name", empInfo.Name, 80),
                DbUtils.MakeNVarCharInParam("@idCardID", empInfo.IDCardID, 50),
                DbUtils.MakeNVarCharInParam("@passportNum", empInfo.PassportNum, 100),
                DbUtils.MakeInt32InParam("@uniqueCertificateClass", empInfo.UniqueCertificateClass),
                DbUtils.MakeInt32InParam("@sex", (int)empInfo.Gender),
                DbUtils.MakeDateTimeInParam("@birthday", date),
                DbUtils.MakeNVarCharInParam("@email", empInfo.Email, 50),
                DbUtils.MakeNVarCharInParam("@code", empInfo.Code, 100));
        }

        /// <summary>
        /// 创建或修改职员中的用户信息
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="password">密码</param>
        /// <param name="empID">职员ID</param>
        /// <param name="isUserRelatedEmpIsNull">HRMS中是否存在绑定职员为Null的用户</param>
        private void CreateOrUpdateUserInfo(string userName, byte[] password, Guid empID, bool isUserRelatedEmpIsNull)
        {
            // isUserRelatedEmpIsNull chooses between linking the existing user named userName to
            // empID and creating a new user with the hashed password; the password is ignored in
            // the linking branch.
            UserDB userDB = new UserDB();
            if (isUserRelatedEmpIsNull)
            {
                userDB.SetUserLinkEmp(userName, empID);
            }
            else
            {
                userDB.CreateUser(userName, password, empID);
            }
        }

        /// <summary>
        /// 删除职员信息
        /// </summary>
        /// <param name="empID">职员ID</param>
        public void DropEmployee(Guid empID)
        {
            // The batch first deletes rows owned by the HRMS users linked to this employee, then
            // clears FEmpID on those users instead of deleting them. That order is required: the
            // subqueries find users through FEmpID, so running the Update earlier would leave them
            // matching nothing. Rows keyed directly by the employee id follow, with hm_employees
            // deleted near the end.
            string strSql = @"DELETE HM_EM_Speciality_Employee Where EM_ID = @empID 
                        Delete HRMS_SysManage where UserID in (select ID from HRMS_Users where FEmpID=@empID)  
                        Delete HRMS_UserDefaultRanges where UserID in (select ID from HRMS_Users where FEmpID=@empID)  
                        Delete HRMS_UserGroup_Members where UserID in (select ID from HRMS_Users where FEmpID=@empID)  
                        Delete MG_GroupMember where UserID in (select ID from HRMS_Users where FEmpID=@empID)  
                        Delete MS_Previse_Recipients where UserID in (select ID from HRMS_Users where FEmpID=@empID)  
                        Delete ORG_HistoryData where Operator in (select ID from HRMS_Users where FEmpID=@empID)  
                        Delete Org_HistoryLogin where UserID in (select ID from HRMS_Users where FEmpID=@empID)  
                        Delete ORG_Record_Info where Operator in (select ID from HRMS_Users where FEmpID=@empID)  
                        Delete PUB_MyK3_FunctionsInfo_Child where FUserID in (select ID from HRMS_Users where FEmpID=@empID)  
                        Update HRMS_Users SET FEmpID=NULL where FEmpID=@empID  

                        Delete AP_Survey_EmpCheckMain where CheckerID=@empID  
                        Delete AP_Survey_EmpMain where EmpID=@empID  
                        Delete AP_SurveyAssigner where EmpID=@empID  
                        Delete Wf_biz_ConfirmVacationInfo where EM_ID = @empID 
                        Delete Wf_biz_DimissionInfo where EM_ID = @empID 
                        Delete Wf_biz_EmployeeIndueInfo where EM_ID = @empID 
                        Delete Wf_biz_FireInfo where EM_ID = @empID
                        Delete Wf_biz_RedployInfo where EM_ID = @empID
                        Delete Wf_biz_RetireInfo where EM_ID = @empID
                        Delete HM_Em_Relation_Targets where TargetEmID=@empID 
                        Delete HM_EM_Speciality_Employee where EM_ID=@empID 
                        Delete HM_Em_WorkInfo where EM_ID=@empID 
                        Delete ORG_BusinessGroup where PrincipalID=@empID 
                        Delete ORG_Company where PrincipalID=@empID 
                        Delete ORG_Department where PrincipalID=@empID 
                        Delete ORG_Position_Employee where EmID=@empID 
                        Delete TR_PersonalApply where Applicant=@empID 
                        Delete hm_employees where em_id=@empID 
                        Delete Wf_biz_VacationInfo where EM_ID = @empID 
                        Delete Wf_biz_InPositionInfo where EM_ID = @empID ";
            DbUtils.ExecuteScalar(strSql, DbUtils.MakeGuidInParam("@empID", empID));
            // Catalogued per-employee tables are cleared after the main batch, one DELETE
            // statement per table.
            DropEmployeeMutitableInfo(empID);

            //更新职位管理信息(允许填入的个数，实际填入的个数，已退回的个数)
            InterViewDB interViewDB = new InterViewDB();
            interViewDB.UpdateStatus(empID);
            
            //更新考勤

            strSql = @"
						Delete HR_ATS_OriginalityCard Where FCardID IN
						  (Select FCardID From HR_ATS_BaseInfo Where FEmpID=@empID)						
						Delete HR_ATS_BaseInfo Where FEmpID=@empID
						Delete HR_ATS_CapacityShift Where FEmpID=@empID
						Delete HR_ATS_DownTimeDetail Where FDownTimeID IN
						  (Select FDownTimeID From HR_ATS_DownTime Where FEmpID=@empID )
						Delete HR_ATS_DownTime Where FEmpID=@empID
						Delete HR_ATS_EmpAttendTotal Where FEmpID=@empID
						Delete HR_ATS_EmpCalcAttend Where FEmpID=@empID
						Delete HR_ATS_EmpEditAttend Where FEmpID=@empID
						Delete HR_ATS_EmpOriginalAttend Where FEmpID=@empID
						Delete HR_ATS_EmpRoster Where FEmpID=@empID
						Delete HR_ATS_HolidayDetail Where  FHolidayID IN
						  (Select FHolidayID From HR_ATS_Holiday Where FEmpID=@empID )
						Delete HR_ATS_Holiday Where FEmpID=@empID
						Delete HR_ATS_HolidayLimit Where FEmpID=@empID
						Delete HR_ATS_OverTimeInfo Where FEmpID=@empID
						Delete HR_ATS_GalrovoDetail Where FGalrovoID IN
						  (Select FGalrovoID From HR_ATS_Galrovo Where FEmpID=@empID )
						Delete HR_ATS_Galrovo Where FEmpID=@empID
						Delete  HR_ATS_TripDetail Where FTripID IN
						  (Select FTripID From HR_ATS_Trip Where FEmpID=@empID )
						Delete HR_ATS_Trip where  FempID=@empID
						";
            DbUtils.ExecuteScalar(strSql, DbUtils.MakeGuidInParam("@empID", empID));
        }

        /// <summary>
        /// 删除职员相关其他多表信息
        /// </summary>
        /// <param name="empID">职员ID</param>
        private void DropEmployeeMutitableInfo(Guid empID)
        {
            //获取申明职员列，且不为隐藏的普通多表
            string sqlText = @"SELECT DISTINCT ht.sys_table_name As SysTableName
					FROM  HRMS_Tables ht 
					INNER JOIN HRMS_TableCategoryMembers htcm ON htcm.TableID = ht.ID
					WHERE (ht.TableType = 2 OR ht.TableType=1) 
						AND htcm.categoryID = '6E1D1B8A-127D-4F92-AD56-3646A8CF0215'
                        AND ht.IsView = 0
					";

            DbUtils.DebugSql(sqlText);
            // The query lists the distinct physical table names of type 1 or 2 in one fixed table
            // category, excluding views; DISTINCT keeps a table that appears in several membership
            // rows from being deleted twice.
            DataTable dt = DbUtils.ExecuteDataTable(sqlText);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i] != null && dt.Rows[i].ToString() != "" && dt.Rows[i].ToString() != String.Empty)
                {
                    // Each table name from HRMS_Tables is concatenated into a DELETE keyed by
                    // EM_ID, so every listed table needs an EM_ID column or the statement fails.
                    sqlText = @"Delete " + dt.Rows[i]["SysTableName"].ToString() + " where EM_ID=@empID ";

                    DbUtils.DebugSql(sqlText);
                    DbUtils.ExecuteScalar(sqlText, DbUtils.MakeGuidInParam("@empID", empID));
                }
            }
        }

        /// <summary>
        /// 获取新的K/3InterID
        /// </summary>
        /// <returns>新的K/3InterID</returns>
        private int GetNewK3FItemID()
        {
            String strSql = @"Select FMaxNum From icmaxnum 
						Where FTableName = 't_Item'";

            // Reads the t_Item counter with the Isolation.Default overload and an empty parameter
            // array. A counter of 1500 yields 1501; this method does not change the counter, a
            // NULL value raises the localized exception, and a missing row makes Rows[0] throw.
            DataTable dt = DbUtils.ExecuteDataTable(strSql, Isolation.Default, new IDbDataParameter[0]);

            if (dt.Rows[0]["FMaxNum"] != DBNull.Value)
            {
                return Int32.Parse(dt.Rows[0]["FMaxNum"].ToString()) + 1;
            }

            throw new Exception(ResManager.LoadKDString("无法生成K/3职员ID！", "005035014981",
                               ResourceProxy.Language, SubSystemType.HR));
        }

        /// <summary>
        /// 获取职员要保存的Level,parentid
        /// </summary>
        /// <param name="k3Number">K3编码</param>
        /// <param name="level">级别</param>
        /// <param name="parentID">父类ID</param>
        private void GetLevelParentID(string k3Number, out int level, out int parentID)
        {
            // Defaults are level 1 and parent 0, kept for a number without a dot or whose parent
            // is not found. Otherwise the part before the last dot is looked up in item class 3:
            // for "01.02.007", parent "01.02" with FLevel 2 and FItemID 37 gives level 3 and
            // parentID 37. A NULL FLevel or FItemID keeps the matching default.
            int index = k3Number.LastIndexOf(".");
            parentID = 0;
            level = 1;
            if (index == -1)
            {
                //职员编码直接放在和职员编码同一维度下
                return;
            }
            k3Number = k3Number.Substring(0, index);

            string strSql = @"SELECT FItemID,FLevel FROM t_item WHERE FNumber=@FNumber AND FItemClassID=3";
            DataTable dt = DbUtils.ExecuteDataTable(strSql,
                DbUtils.MakeNVarCharInParam("@FNumber", k3Number, 80)
            );
            if (dt != null && dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["FLevel"] != DBNull.Value)
                {
                    level = Int32.Parse(dt.Rows[0]["FLevel"].ToString()) + 1;
                }
                if (dt.Rows[0]["FItemID"] != DBNull.Value)
                {
                    parentID = Int32.Parse(dt.Rows[0]["FItemID"].ToString());
                }
            }
        }

        /// <summary>
        /// 获取K3非Hr职员信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetK3EmployeeList()
        {
            // Lists employees not flagged as HR employees whose item is not deleted; the inner
            // join requires an item row. Birthday uses CONVERT style 120 cut to ten characters,
            // giving yyyy-mm-dd text. The position join has no IsPrimary filter, so an employee
            // with several positions appears once per position, ordered by Code.
            string strSql = @"SELECT u.Account,
	                            a.EM_ID,
	                            a.Sex,
	                            CONVERT(varchar(10),a.Birthday,120) AS Birthday,
	                            a.EMail,
	                            a.Mobile,
	                            a.Name AS EmpName,
	                            a.IDCardID,
	                            a.Code AS EmpCode,
	                            c.id AS PositionID,
	                            c.code AS PositionCode,
	                            c.Name AS PositionName,
	                            t.FFullName AS FullName,
	                            t.FNumber 
                            FROM HR_Base_Emp a
	                            LEFT join hr_base_user u ON u.fempid = a.em_id
	                            LEFT JOIN ORG_Position_Employee b ON b.EmID = a.EM_ID 
	                            LEFT JOIN ORG_Position c ON b.PositionID = c.ID 
	                            INNER JOIN t_item t ON t.FItemID = a.FItemID
                            WHERE  a.FIsHREmp = 0 
	                            AND t.FDeleted<>1 
                            ORDER BY a.Code";

            DataTable dt = DbUtils.ExecuteDataTable(strSql);
            return dt;
        }

        /// <summary>
        /// 获取确认录用待入职的员工列表
        /// </summary>
        /// <param name="unitCodeSql"></param>
        /// <returns></returns>
        public DataTable GetEntryingEmployeeList(string unitCodeSql)
        {
            // Candidates are interviews with Status 10 and identity type 0 whose applicant is not
            // yet an employee; CreateEmployeeBaseInfo sets the interview to 11 and inserts the
            // applicant id as EM_ID, so a processed applicant leaves this list. Sex uses the same
            // 0 to 1, 1 to 2, else 9 mapping as that insert. CompanyName takes the company's full
            // name when CategoryID is '4', otherwise the unit's own. Age counts year boundaries,
            // so it can exceed completed years by one.
            string strSql = @" SELECT a.PositionID,
                                b.PassportID,
	                            b.ApplicantName,                                
                                b.IDCardID,
                                b.Birthday,    
                                b.IdentityTypeCode,
	                            case b.SexType when 0 then 1 /*与性别表中一致,男性*/ when 1 then 2 /*'女性'*/ else 9 /*'未说明'*/ end as Sex, 
                                c.Name as PositionName,
	                            Org_Unit.FullName as UnitName,
                                a.ID,
	                            a.ApplicantID,
                                b.Email,
	                            DATEDIFF(year,b.Birthday,getdate()) as Age, 
	                            b.IdentityTypeCode as SourceType,
	                            c.UnitID,
	                            b.PersonalCategory, 
	                            case Org_Unit.CategoryID when '4' then f.FullName else Org_Unit.FullName end as CompanyName,
                                j.Name as jobName,
	                            Org_Unit.Name as OrgName,
                                b.Mobile 
                            FROM REC_InterView a 
                                INNER JOIN REC_BaseInfo b on a.ApplicantID=b.ApplicantID 
                                INNER JOIN Org_Position c on a.PositionID=c.ID 
                                INNER JOIN Org_Unit  on c.UnitID=Org_Unit.ID 
                                LEFT JOIN Org_Department e on Org_Unit.ID = e.UnitID 
                                LEFT JOIN Org_Unit f on e.CompanyID = f.ID
                                LEFT JOIN ORG_Job j on c.jobID=j.id 
                            WHERE a.Status=10 
	                            AND b.IdentityTypeCode=0 
	                            AND b.ApplicantID NOT IN (SELECT HM_Employees.EM_ID FROM HM_Employees)
                        " + unitCodeSql;
            // unitCodeSql is appended verbatim after the WHERE clause, so it must start with a
            // connective such as AND to form valid SQL; an empty string leaves the filter
            // unchanged.
            DataTable dt = DbUtils.ExecuteDataTable(strSql);

            return dt;
        }
        #endregion
        #endregion

        /// <summary>
        /// 唯一性检测结果
        /// </summary>
        public enum CheckUnique : int
        {
            /// <summary>
            /// Values 0 to 6 are what the two check methods return: 0 and 3 when the matched
            /// certificate is not the unique one, 1 and 4 for a match with another name or a status
            /// of 1 or NULL, 2 and 5 for a same-name match with another status, and 6 when nothing
            /// matches. The later names are aliases with the same numbers, so InActive equals 2 and
            /// comparisons by either name behave alike.
            /// </summary>
            IDCARDEXIST = 0,
            IDCARDIsUniqueAndNoSameName = 1,
            IDCARDIsUniqueAndHasSameName = 2,
            PassportExist = 3,
            PassportIsUniqueAndNoSameName = 4,
            PassportIsUniqueAndHasSameName = 5,
            Normal = 6,
            // EmployeeProvider（014）按以下名称判断，取值由其提示文字对应上面的结果：
            /// <summary>身份证号码已存在（非唯一标识）</summary>
            Active = IDCARDEXIST,
            /// <summary>身份证号码为唯一标识且已存在</summary>
            IdentityActive = IDCARDIsUniqueAndNoSameName,
            /// <summary>与离职的同名职员身份证号码相同</summary>
            InActive = IDCARDIsUniqueAndHasSameName,
            /// <summary>护照号码已存在（非唯一标识）</summary>
            IdentityInActive = PassportExist,
            /// <summary>护照号码为唯一标识且已存在</summary>
            IdentityAndNameInActiveDimission = PassportIsUniqueAndNoSameName,
            /// <summary>与离职的同名职员护照号码相同</summary>
            OtherIdCardIdentityInActiveDimission = PassportIsUniqueAndHasSameName,
            /// <summary>不重复</summary>
            Non = Normal,
            /// <summary>离职再入职（推断：两个检查都不返回它）</summary>
            DimissionToAdmission = 7,
        }
    }
}
